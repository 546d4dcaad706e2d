// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): MessagePack formatters for tuples,
// update operations and schema rows; everything else goes to MessagePack's standard resolver.
using System;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using ProGaudi.Tarantool.Client.Model;
using ProGaudi.Tarantool.Client.Model.UpdateOperations;

namespace ProGaudi.Tarantool.Client
{
    internal sealed class TarantoolResolver : IFormatterResolver
    {
        public static readonly MessagePackSerializerOptions Options = MessagePackSerializerOptions.Standard
            .WithResolver(CompositeResolver.Create(new TarantoolResolver(), StandardResolver.Instance));

        public IMessagePackFormatter<T> GetFormatter<T>() => Cache<T>.Formatter;

        private static class Cache<T>
        {
            public static readonly IMessagePackFormatter<T> Formatter = (IMessagePackFormatter<T>)Create(typeof(T));
        }

        private static object Create(Type type)
        {
            if (type == typeof(UpdateOperation))
                return new UpdateOperationFormatter();
            if (type == typeof(SchemaRow))
                return new SchemaRowFormatter();
            if (!type.IsGenericType)
                return null;
            var definition = type.GetGenericTypeDefinition();
            if (definition == typeof(TarantoolTuple<>))
                return Activator.CreateInstance(typeof(TupleFormatter<>).MakeGenericType(type.GetGenericArguments()));
            if (definition == typeof(TarantoolTuple<,,,,,>))
                return Activator.CreateInstance(typeof(TupleFormatter<,,,,,>).MakeGenericType(type.GetGenericArguments()));
            return null;
        }

        // Reads the item at position index of a tuple of count fields; a missing field is default.
        internal static T Read<T>(ref MessagePackReader reader, MessagePackSerializerOptions options, int index, int count)
            => index < count ? options.Resolver.GetFormatterWithVerify<T>().Deserialize(ref reader, options) : default;

        internal static void SkipRest(ref MessagePackReader reader, int read, int count)
        {
            for (var i = read; i < count; i++)
                reader.Skip();
        }
    }

    internal sealed class TupleFormatter<T1> : IMessagePackFormatter<TarantoolTuple<T1>>
    {
        public void Serialize(ref MessagePackWriter writer, TarantoolTuple<T1> value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            writer.WriteArrayHeader(1);
            options.Resolver.GetFormatterWithVerify<T1>().Serialize(ref writer, value.Item1, options);
        }

        public TarantoolTuple<T1> Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
                return null;
            var count = reader.ReadArrayHeader();
            var item1 = TarantoolResolver.Read<T1>(ref reader, options, 0, count);
            TarantoolResolver.SkipRest(ref reader, 1, count);
            return new TarantoolTuple<T1>(item1);
        }
    }

    internal sealed class TupleFormatter<T1, T2, T3, T4, T5, T6> : IMessagePackFormatter<TarantoolTuple<T1, T2, T3, T4, T5, T6>>
    {
        public void Serialize(ref MessagePackWriter writer, TarantoolTuple<T1, T2, T3, T4, T5, T6> value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            var resolver = options.Resolver;
            writer.WriteArrayHeader(6);
            resolver.GetFormatterWithVerify<T1>().Serialize(ref writer, value.Item1, options);
            resolver.GetFormatterWithVerify<T2>().Serialize(ref writer, value.Item2, options);
            resolver.GetFormatterWithVerify<T3>().Serialize(ref writer, value.Item3, options);
            resolver.GetFormatterWithVerify<T4>().Serialize(ref writer, value.Item4, options);
            resolver.GetFormatterWithVerify<T5>().Serialize(ref writer, value.Item5, options);
            resolver.GetFormatterWithVerify<T6>().Serialize(ref writer, value.Item6, options);
        }

        public TarantoolTuple<T1, T2, T3, T4, T5, T6> Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
                return null;
            var count = reader.ReadArrayHeader();
            var item1 = TarantoolResolver.Read<T1>(ref reader, options, 0, count);
            var item2 = TarantoolResolver.Read<T2>(ref reader, options, 1, count);
            var item3 = TarantoolResolver.Read<T3>(ref reader, options, 2, count);
            var item4 = TarantoolResolver.Read<T4>(ref reader, options, 3, count);
            var item5 = TarantoolResolver.Read<T5>(ref reader, options, 4, count);
            var item6 = TarantoolResolver.Read<T6>(ref reader, options, 5, count);
            TarantoolResolver.SkipRest(ref reader, 6, count);
            return new TarantoolTuple<T1, T2, T3, T4, T5, T6>(item1, item2, item3, item4, item5, item6);
        }
    }

    internal sealed class UpdateOperationFormatter : IMessagePackFormatter<UpdateOperation>
    {
        public void Serialize(ref MessagePackWriter writer, UpdateOperation value, MessagePackSerializerOptions options)
        {
            writer.WriteArrayHeader(3);
            writer.Write(value.OperationType);
            writer.Write(value.FieldNumber);
            MessagePackSerializer.Serialize(value.Argument?.GetType() ?? typeof(object), ref writer, value.Argument, options);
        }

        public UpdateOperation Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
            => throw new NotSupportedException("Update operations are only sent.");
    }

    /// <summary>The leading fields of a _vspace or _vindex row: [id, owner or index id, name, ...].</summary>
    internal sealed class SchemaRow
    {
        public uint Id { get; set; }

        public string Name { get; set; }
    }

    internal sealed class SchemaRowFormatter : IMessagePackFormatter<SchemaRow>
    {
        public void Serialize(ref MessagePackWriter writer, SchemaRow value, MessagePackSerializerOptions options)
            => throw new NotSupportedException("Schema rows are only read.");

        public SchemaRow Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            var count = reader.ReadArrayHeader();
            var id = reader.ReadUInt32();
            reader.Skip();
            var row = new SchemaRow { Id = id, Name = reader.ReadString() };
            TarantoolResolver.SkipRest(ref reader, 3, count);
            return row;
        }
    }
}
