// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): the client entry point.
using System;
using System.Threading.Tasks;
using MessagePack;
using ProGaudi.Tarantool.Client.Model;
using ProGaudi.Tarantool.Client.Model.Enums;
using ProGaudi.Tarantool.Client.Model.Responses;

namespace ProGaudi.Tarantool.Client
{
    public class Box : IDisposable
    {
        private readonly Connection _connection;
        private readonly Schema _schema;

        private Box(Connection connection)
        {
            _connection = connection;
            _schema = new Schema(this);
        }

        /// <summary>Connects, authenticates when the options name a user, and loads the schema.</summary>
        public static async Task<Box> Connect(ClientOptions options)
        {
            var box = new Box(await Connection.Open(options).ConfigureAwait(false));
            try
            {
                await box._schema.Reload().ConfigureAwait(false);
                return box;
            }
            catch
            {
                box.Dispose();
                throw;
            }
        }

        public ISchema GetSchema() => _schema;

        /// <summary>Calls a stored (Lua) function with the tuple's fields as arguments.</summary>
        public async Task Call<TTuple>(string functionName, TTuple parameters)
        {
            await _connection.Send(CommandCode.Call, (ref MessagePackWriter writer) =>
            {
                writer.WriteMapHeader(2);
                writer.Write(Keys.FunctionName);
                writer.Write(functionName);
                writer.Write(Keys.Tuple);
                MessagePackSerializer.Serialize(ref writer, parameters, TarantoolResolver.Options);
            }).ConfigureAwait(false);
        }

        public void Dispose() => _connection.Dispose();

        /// <summary>Evaluates a Lua chunk (arguments in '...') and returns its results.</summary>
        internal async Task<T[]> Eval<T>(string expression, params object[] args)
        {
            var data = await _connection.Send(CommandCode.Eval, (ref MessagePackWriter writer) =>
            {
                writer.WriteMapHeader(2);
                writer.Write(Keys.Expression);
                writer.Write(expression);
                writer.Write(Keys.Tuple);
                MessagePackSerializer.Serialize(ref writer, args, TarantoolResolver.Options);
            }).ConfigureAwait(false);
            return Deserialize<T[]>(data);
        }

        internal async Task<DataResponse<TTuple[]>> Select<TKey, TTuple>(uint spaceId, uint indexId, TKey key, Iterator iterator)
        {
            var data = await _connection.Send(CommandCode.Select, (ref MessagePackWriter writer) =>
            {
                writer.WriteMapHeader(6);
                writer.Write(Keys.SpaceId);
                writer.Write(spaceId);
                writer.Write(Keys.IndexId);
                writer.Write(indexId);
                // The limit and offset are fixed here, so every select returns all matching tuples
                // from the first; in the library the caller's select options set both.
                writer.Write(Keys.Limit);
                writer.Write(uint.MaxValue);
                writer.Write(Keys.Offset);
                writer.Write(0u);
                writer.Write(Keys.Iterator);
                writer.Write((uint)iterator);
                writer.Write(Keys.Key);
                MessagePackSerializer.Serialize(ref writer, key, TarantoolResolver.Options);
            }).ConfigureAwait(false);
            return new DataResponse<TTuple[]>(Deserialize<TTuple[]>(data));
        }

        /// <summary>Insert or replace: body {space, tuple}.</summary>
        internal async Task<DataResponse<TTuple[]>> Store<TTuple>(CommandCode code, uint spaceId, TTuple tuple)
        {
            var data = await _connection.Send(code, (ref MessagePackWriter writer) =>
            {
                writer.WriteMapHeader(2);
                writer.Write(Keys.SpaceId);
                writer.Write(spaceId);
                writer.Write(Keys.Tuple);
                MessagePackSerializer.Serialize(ref writer, tuple, TarantoolResolver.Options);
            }).ConfigureAwait(false);
            return new DataResponse<TTuple[]>(Deserialize<TTuple[]>(data));
        }

        /// <summary>Update (with operations) or delete (operations null) by key on an index.</summary>
        internal async Task<DataResponse<TTuple[]>> Modify<TKey, TTuple>(CommandCode code, uint spaceId, uint indexId, TKey key, object operations)
        {
            var data = await _connection.Send(code, (ref MessagePackWriter writer) =>
            {
                writer.WriteMapHeader(operations == null ? 3 : 4);
                writer.Write(Keys.SpaceId);
                writer.Write(spaceId);
                writer.Write(Keys.IndexId);
                writer.Write(indexId);
                writer.Write(Keys.Key);
                MessagePackSerializer.Serialize(ref writer, key, TarantoolResolver.Options);
                if (operations != null)
                {
                    writer.Write(Keys.Tuple);
                    MessagePackSerializer.Serialize(operations.GetType(), ref writer, operations, TarantoolResolver.Options);
                }
            }).ConfigureAwait(false);
            return new DataResponse<TTuple[]>(Deserialize<TTuple[]>(data));
        }

        private static T Deserialize<T>(ReadOnlyMemory<byte> data)
            => data.IsEmpty ? default : MessagePackSerializer.Deserialize<T>(data, TarantoolResolver.Options);
    }
}
