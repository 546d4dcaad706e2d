// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): tuples, sent and read as
// MessagePack arrays.
namespace ProGaudi.Tarantool.Client.Model
{
    /// <summary>
    /// This stub offers only one- and six-field tuples, while the library's TarantoolTuple also has
    /// Create overloads and tuple classes for other field counts, such as two.
    /// </summary>
    public class TarantoolTuple
    {
        public static TarantoolTuple<T1> Create<T1>(T1 item1)
            => new TarantoolTuple<T1>(item1);

        public static TarantoolTuple<T1, T2, T3, T4, T5, T6> Create<T1, T2, T3, T4, T5, T6>(
            T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6)
            => new TarantoolTuple<T1, T2, T3, T4, T5, T6>(item1, item2, item3, item4, item5, item6);
    }

    public class TarantoolTuple<T1> : TarantoolTuple
    {
        public TarantoolTuple(T1 item1)
        {
            Item1 = item1;
        }

        public T1 Item1 { get; }
    }

    public class TarantoolTuple<T1, T2, T3, T4, T5, T6> : TarantoolTuple
    {
        public TarantoolTuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
            Item6 = item6;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }

        public T3 Item3 { get; }

        public T4 Item4 { get; }

        public T5 Item5 { get; }

        public T6 Item6 { get; }
    }
}
