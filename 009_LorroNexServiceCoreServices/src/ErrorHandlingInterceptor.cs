using Grpc.Core;
using Grpc.Core.Interceptors;
using Serilog;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Logs an exception a gRPC method lets out and answers the call with status Internal and the
/// exception's message. An RpcException passes unchanged.
/// </summary>
public class ErrorHandlingInterceptor : Interceptor
{
    public override async Task<TResponse> UnaryServerHandler<TRequest, TResponse>(
        TRequest request,
        ServerCallContext context,
        UnaryServerMethod<TRequest, TResponse> continuation)
    {
        try
        {
            return await continuation(request, context);
        }
        catch (RpcException)
        {
            throw;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "gRPC call {Method} failed", context.Method);
            throw new RpcException(new Status(StatusCode.Internal, ex.Message));
        }
    }
}
