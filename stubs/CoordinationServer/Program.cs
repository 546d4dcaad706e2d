// A plain stand-in for the LorroNex coordination server (the control plane that registers the
// nodes of a network and tells them about each other), which is not part of this code base.
// It serves the gRPC services of 023_LorroNexShared/coordination.proto over h2c and the few
// HTTP/1.1 routes the client, service and GUI call, on the same base URL, with its state in
// memory. Start: dotnet run --project stubs/CoordinationServer -- --urls http://127.0.0.1:5080
//   [--settings settings.example.json] [--Networks:0:JoinCode=demo ...]
// (dotnet run takes the project folder as working directory, so the settings path is relative to it)
using System.Buffers;
using System.IO.Pipelines;
using System.Net;
using System.Net.Sockets;
using LorroNex.CoordinationServer;
using Microsoft.AspNetCore.Server.Kestrel.Core;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["settings"] is { Length: > 0 } settingsFile)
{
    builder.Configuration.AddJsonFile(Path.GetFullPath(settingsFile), optional: false);
    builder.Configuration.AddCommandLine(args);
}
var settings = builder.Configuration.Get<ServerSettings>() ?? new ServerSettings();

// The client (GrpcChannelFactory) speaks gRPC to an http:// URL as HTTP/2 with prior knowledge,
// and its plain HttpClients speak HTTP/1.1 to the same URL. Kestrel picks HTTP/2 on a cleartext
// endpoint only when the endpoint is HTTP/2-only, so each URL is an HTTP/2 endpoint, and a
// connection that does not open with the HTTP/2 preface is passed through to an HTTP/1.1
// endpoint on a loopback port of its own.
var urls = (builder.Configuration["urls"] ?? "http://127.0.0.1:5080").Split(';', StringSplitOptions.RemoveEmptyEntries);
builder.WebHost.ConfigureKestrel(kestrel =>
{
    ListenOptions? http1 = null;
    kestrel.Listen(IPAddress.Loopback, 0, o =>
    {
        o.Protocols = HttpProtocols.Http1;
        http1 = o;
    });
    foreach (var url in urls)
    {
        var uri = new Uri(url.Replace("://*", "://0.0.0.0").Replace("://+", "://0.0.0.0"));
        var address = uri.IsLoopback ? IPAddress.Loopback : IPAddress.Parse(uri.Host);
        kestrel.Listen(address, uri.Port, o =>
        {
            o.Protocols = HttpProtocols.Http2;
            o.Use(next => async connection =>
            {
                if (await StartsWithHttp2PrefaceAsync(connection.Transport.Input))
                    await next(connection);
                else
                    await PassThroughAsync(connection.Transport, (IPEndPoint)http1!.EndPoint);
            });
        });
    }
});

builder.Services.AddSingleton(settings);
builder.Services.AddSingleton<CoordinationState>();
builder.Services.AddGrpc();

var app = builder.Build();
app.MapGrpcService<CoordinationGrpcService>();
app.MapGrpcService<AuthGrpcService>();
app.MapGrpcService<OfflineMessageGrpcService>();
app.MapGrpcService<DiagnosticGrpcService>();
app.MapRestApi();

var state = app.Services.GetRequiredService<CoordinationState>();
foreach (var network in state.Networks)
{
    app.Logger.LogInformation("Network {Id} \"{Name}\" join code {JoinCode}, CIDR {Cidr}{Approval}",
        network.Id, network.Name, network.Settings.JoinCode, network.Settings.Cidr,
        network.Settings.NeedsApproval ? ", needs approval" : string.Empty);
}
app.Run();

// Looks at the first bytes without consuming them.
static async Task<bool> StartsWithHttp2PrefaceAsync(PipeReader input)
{
    var preface = "PRI * HTTP/2.0\r\n\r\nSM\r\n\r\n"u8.ToArray();
    while (true)
    {
        var result = await input.ReadAsync();
        var length = (int)Math.Min(result.Buffer.Length, preface.Length);
        var matches = result.Buffer.Slice(0, length).ToArray().AsSpan().SequenceEqual(preface.AsSpan(0, length));
        if (!matches || length == preface.Length || result.IsCompleted)
        {
            input.AdvanceTo(result.Buffer.Start);
            return matches && length == preface.Length;
        }
        input.AdvanceTo(result.Buffer.Start, result.Buffer.End);
    }
}

static async Task PassThroughAsync(IDuplexPipe client, IPEndPoint target)
{
    using var upstream = new TcpClient();
    await upstream.ConnectAsync(target);
    var stream = upstream.GetStream();
    var toServer = Task.Run(async () =>
    {
        try { await client.Input.CopyToAsync(stream); } catch (Exception) { }
        try { upstream.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
    });
    try { await stream.CopyToAsync(client.Output); } catch (Exception) { }
    await Task.WhenAny(toServer, Task.Delay(TimeSpan.FromSeconds(1)));
}
