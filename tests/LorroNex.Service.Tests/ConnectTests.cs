/*
 * Service-level tests that drive the local API with raw JSON. WithServiceAsync creates a network
 * namespace joined to the host by a veth pair. It starts the coordination server on the host side
 * with two networks, "open" and "approval", the second needing an admin's approval, plus an admin
 * user. It then starts the service inside the namespace and hands the test an HttpClient for it.
 * The tests are skipped unless the host is Linux, the user is root and /dev/net/tun exists. The
 * namespace, link and processes are removed in finally whatever the outcome.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Text.Json;
using LorroNex.Shared.Models;
using Xunit.Abstractions;

namespace LorroNex.Service.Tests;

/// <summary>
/// Register, connect and status through the local API against the coordination stand-in, with
/// userspace WireGuard on a real TUN device. The service runs in a network namespace of its own
/// (joined to the host by a veth pair, the stand-in listens on the host side), so its interface and
/// routes touch nothing else; its local API listens on the namespace's veth address.
/// </summary>
public class ConnectTests
{
    private const string HostIp = "10.233.0.1";
    private const string NsIp = "10.233.0.2";

    private readonly ITestOutputHelper _output;

    public ConnectTests(ITestOutputHelper output) => _output = output;

    [SkippableFact]
    public Task RegisterConnectStatus_AgainstCoordinationStandIn() => WithServiceAsync(async (client, serverUrl) =>
    {
        // The response body is parsed as loose JSON; passing its text as the message shows the
        // service's answer when success is false.
        var registered = await client.PostAsJsonAsync(LocalApiRoutes.Register, new { serverUrl, networkCode = "open" });
        var registration = await registered.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(registration.GetProperty("success").GetBoolean(), registration.ToString());

        // An empty body: the connect relies on the registration made just before.
        var connected = await client.PostAsJsonAsync(LocalApiRoutes.Connect, new { });
        var connect = await connected.Content.ReadFromJsonAsync<JsonElement>();
        Assert.True(connect.GetProperty("success").GetBoolean(), connect.ToString());

        var status = await WaitForStateAsync(client, "connected");
        Assert.Equal("connected", status.GetProperty("state").GetString());
        Assert.StartsWith("100.64.0.", status.GetProperty("virtualIp").GetString());
        Assert.Equal("Authorized", status.GetProperty("registrationStatus").GetString());
    });

    [SkippableFact]
    public Task ConnectAfterUnregister_BringsTheTunnelUp() => WithServiceAsync(async (client, serverUrl) =>
    {
        // These setup calls go unchecked; only the status after Unregister is asserted.
        await client.PostAsJsonAsync(LocalApiRoutes.Connect, new { serverUrl, networkCode = "open" });
        await client.PostAsJsonAsync(LocalApiRoutes.Disconnect, new { });
        await client.PostAsJsonAsync(LocalApiRoutes.Unregister, new { });
        var unregistered = await client.GetFromJsonAsync<JsonElement>(LocalApiRoutes.Status);
        Assert.Equal("NotRegistered", unregistered.GetProperty("registrationStatus").GetString());

        // This time only the network code is sent, with no serverUrl.
        await client.PostAsJsonAsync(LocalApiRoutes.Connect, new { networkCode = "open" });
        Assert.Equal("connected", (await WaitForStateAsync(client, "connected")).GetProperty("state").GetString());
    });

    /// <summary>
    /// The route answers with the pending state at once; once the stand-in's admin approves, the
    /// service connects by itself.
    /// </summary>
    [SkippableFact]
    public Task ConnectOnApprovalNetwork_AnswersPendingThenConnectsOnApproval() => WithServiceAsync(async (client, serverUrl) =>
    {
        // The approval network answers at once with a "pending" snapshot instead of connecting.
        var connected = await client.PostAsJsonAsync(LocalApiRoutes.Connect, new { serverUrl, networkCode = "approval" });
        var connect = await connected.Content.ReadFromJsonAsync<JsonElement>();
        Assert.Equal("pending", connect.GetProperty("snapshot").GetProperty("state").GetString());

        // The client config supplies the network id and the node id under which the server knows
        // this node, both needed for the approve route.
        var config = await client.GetFromJsonAsync<JsonElement>(LocalApiRoutes.ClientConfig);
        // The admin client talks to the coordination server directly from the host side, with no
        // proxy.
        using var admin = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { BaseAddress = new Uri(serverUrl) };
        // Logs in as the admin user set up in StartServer, whose network list includes the
        // approval network.
        var login = await (await admin.PostAsJsonAsync("/api/v1/auth/login", new { email = "admin@example.com", password = "admin" }))
            .Content.ReadFromJsonAsync<JsonElement>();
        admin.DefaultRequestHeaders.Authorization = new("Bearer", login.GetProperty("token").GetString());
        var networkId = config.GetProperty("network").GetProperty("networkId").GetString();
        var serverNodeId = config.GetProperty("node").GetProperty("serverNodeId").GetString();
        (await admin.PostAsync($"/api/v1/networks/{networkId}/nodes/{serverNodeId}/approve", null)).EnsureSuccessStatusCode();

        // No further call to the service: it must notice the approval and connect by polling on
        // its own.
        Assert.Equal("connected", (await WaitForStateAsync(client, "connected")).GetProperty("state").GetString());
    });

    /// <summary>
    /// Runs <paramref name="test"/> against a service in a network namespace of its own and the
    /// stand-in on the host side of the veth pair.
    /// </summary>
    private async Task WithServiceAsync(Func<HttpClient, string, Task> test)
    {
        // Skip.IfNot reports the test as skipped rather than passed.
        Skip.IfNot(OperatingSystem.IsLinux() && Environment.UserName == "root" && File.Exists("/dev/net/tun"),
            "needs root and /dev/net/tun (userspace WireGuard in a network namespace)");

        // Names carry the process id, so test runs side by side do not collide on the namespace or
        // the link names.
        var ns = "lnxsvc" + Environment.ProcessId;
        var hostVeth = "lsh" + Environment.ProcessId;
        // Created before try: if this step fails there is nothing to remove, and if any later step
        // fails finally deletes the namespace.
        Ip("netns", "add", ns);
        Process? server = null;
        ServiceProcess? service = null;
        try
        {
            // Creates the veth pair and moves its peer end into the namespace.
            Ip("link", "add", hostVeth, "type", "veth", "peer", "name", "lsn" + Environment.ProcessId, "netns", ns);
            Ip("addr", "add", HostIp + "/24", "dev", hostVeth);
            Ip("link", "set", hostVeth, "up");
            Ip("-n", ns, "addr", "add", NsIp + "/24", "dev", "lsn" + Environment.ProcessId);
            Ip("-n", ns, "link", "set", "lsn" + Environment.ProcessId, "up");
            // A new namespace starts with its loopback interface down.
            Ip("-n", ns, "link", "set", "lo", "up");

            // FreePort probes a loopback port; the server then binds that port on the host veth
            // address.
            var serverUrl = $"http://{HostIp}:{FreePort()}";
            server = StartServer(serverUrl);
            // LORRONEX_LOCAL_API_BIND makes the local API listen on the namespace's veth address,
            // so it can be reached from the host.
            service = new ServiceProcess(ns, new Dictionary<string, string> { ["LORRONEX_LOCAL_API_BIND"] = NsIp });
            using var client = await service.ConnectAsync(NsIp);
            await test(client, serverUrl);
        }
        finally
        {
            // The service log goes to the test output on every run, passed or failed.
            if (service != null) _output.WriteLine(service.Output);
            service?.Dispose();
            if (server is { HasExited: false }) server.Kill();
            server?.Dispose();
            // Uses Run rather than Ip, so a failing cleanup step does not throw and hide the
            // test's own exception; deleting the host end of a veth pair also removes its peer.
            Run("ip", "link", "del", hostVeth);
            Run("ip", "netns", "del", ns);
        }
    }

    /// <summary>The status once it reaches <paramref name="state"/>, or the last one after 60 s.</summary>
    private async Task<JsonElement> WaitForStateAsync(HttpClient client, string state)
    {
        // The loop runs at least once, so status is always read; after 60 s the last status is
        // returned rather than throwing, and callers assert its state.
        JsonElement status = default;
        for (var deadline = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < deadline; await Task.Delay(500))
        {
            status = await client.GetFromJsonAsync<JsonElement>(LocalApiRoutes.Status);
            if (status.GetProperty("state").GetString() == state) break;
        }

        _output.WriteLine(status.ToString());
        return status;
    }

    private static Process StartServer(string url)
    {
        // The server is run as a DLL under the dotnet host, preferring the path in
        // DOTNET_HOST_PATH.
        var psi = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        // Network 0 ("open") admits nodes directly; network 1 ("approval") needs approval from the
        // admin user, who is given that network.
        foreach (var arg in new[] { ServiceProcess.Dll("ServerDll"), "--urls", url, "--Networks:0:JoinCode=open", "--Networks:0:Cidr=100.64.0.0/24",
                     "--Networks:1:JoinCode=approval", "--Networks:1:Cidr=100.64.1.0/24", "--Networks:1:NeedsApproval=true",
                     "--Users:0:Email=admin@example.com", "--Users:0:Password=admin", "--Users:0:Role=admin", "--Users:0:Networks:0=approval" })
        {
            psi.ArgumentList.Add(arg);
        }
        var process = Process.Start(psi)!;
        // The output is read and thrown away so the redirected pipes cannot fill and stall the
        // server.
        process.OutputDataReceived += (_, _) => { };
        process.ErrorDataReceived += (_, _) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();

        var uri = new Uri(url);
        // Readiness means a TCP connection succeeds, retried every 200 ms; once 30 s have passed
        // or the process has exited, the filter lets the SocketException escape.
        for (var deadline = DateTime.UtcNow.AddSeconds(30); ; Thread.Sleep(200))
        {
            try
            {
                using var tcp = new TcpClient();
                tcp.Connect(uri.Host, uri.Port);
                return process;
            }
            catch (SocketException) when (DateTime.UtcNow < deadline && !process.HasExited)
            {
            }
        }
    }

    /// <summary>
    /// Port 0 lets the OS choose a free port; it is released at once, so another process could take
    /// it before it is used.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static void Ip(params string[] args)
    {
        var (code, output) = Run("ip", args);
        if (code != 0) throw new InvalidOperationException($"ip {string.Join(' ', args)}: {output}");
    }

    /// <summary>
    /// Returns the exit code with stdout and stderr joined; Ip turns a nonzero code into an
    /// exception.
    /// </summary>
    private static (int Code, string Output) Run(string file, params string[] args)
    {
        var psi = new ProcessStartInfo(file) { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in args) psi.ArgumentList.Add(arg);
        using var process = Process.Start(psi)!;
        // stdout is read asynchronously while stderr is read synchronously, so that a full pipe on
        // either stream cannot block the child and this method against each other.
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, stdout.Result + stderr);
    }
}
