// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): the client's diagnostic output.
namespace ProGaudi.Tarantool.Client
{
    public interface ILog
    {
        void WriteLine(string message);
    }
}
