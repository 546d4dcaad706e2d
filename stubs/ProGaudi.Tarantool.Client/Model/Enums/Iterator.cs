// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): IPROTO iterator types.
namespace ProGaudi.Tarantool.Client.Model.Enums
{
    public enum Iterator : uint
    {
        Eq = 0,
        All = 2
    }
}
