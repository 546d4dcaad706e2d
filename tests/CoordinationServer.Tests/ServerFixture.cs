using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Grpc.Net.Client;
using LorroNex.Coordination.V1;

namespace CoordinationServer.Tests;

/// <summary>Starts the built stand-in as its own process on a free loopback port.</summary>
public sealed class ServerFixture : IDisposable
{
    public const string OpenNetworkId = "0b6f5a4e-3d2c-4b1a-9e8f-7d6c5b4a3f2e";
    private readonly Process _process;

    public ServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}";

        var dll = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(a => a.Key == "ServerDll").Value!;
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        foreach (var arg in new[]
        {
            dll, "--urls", Url,
            "--Networks:0:Id=" + OpenNetworkId, "--Networks:0:JoinCode=open", "--Networks:0:Cidr=100.64.0.0/24",
            "--Networks:1:JoinCode=closed", "--Networks:1:Cidr=100.64.1.0/24", "--Networks:1:NeedsApproval=true",
            "--Users:0:Email=admin@example.com", "--Users:0:Password=secret", "--Users:0:Role=admin", "--Users:0:Networks:0=closed"
        })
        {
            start.ArgumentList.Add(arg);
        }
        _process = Process.Start(start)!;
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();

        // As the client's GrpcChannelFactory does for http:// URLs: HTTP/2 with prior knowledge.
        Channel = GrpcChannel.ForAddress(Url, new GrpcChannelOptions
        {
            HttpClient = new HttpClient(new SocketsHttpHandler())
            {
                DefaultRequestVersion = HttpVersion.Version20,
                DefaultVersionPolicy = HttpVersionPolicy.RequestVersionExact
            }
        });
        var client = new CoordinationService.CoordinationServiceClient(Channel);
        for (var deadline = DateTime.UtcNow.AddSeconds(30); ; Thread.Sleep(200))
        {
            try
            {
                client.GetDerpServers(new GetDerpServersRequest(), deadline: DateTime.UtcNow.AddSeconds(2));
                break;
            }
            catch (Exception) when (DateTime.UtcNow < deadline && !_process.HasExited)
            {
            }
        }
    }

    public string Url { get; }
    public GrpcChannel Channel { get; }

    public void Dispose()
    {
        Channel.Dispose();
        if (!_process.HasExited)
            _process.Kill();
        _process.Dispose();
    }
}
