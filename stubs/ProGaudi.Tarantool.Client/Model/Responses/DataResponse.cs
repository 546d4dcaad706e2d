// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): the data of a server answer.
namespace ProGaudi.Tarantool.Client.Model.Responses
{
    public class DataResponse<T>
    {
        public DataResponse(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
