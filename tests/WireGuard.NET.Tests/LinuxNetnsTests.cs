/*
 * Runs the real tunnel across two Linux network namespaces. The test is skipped unless the host is
 * Linux, it runs as root, /dev/net/tun exists and ip is found. It creates both namespaces and a
 * veth pair between them, writes one config per side, and starts this test assembly's wg-peer mode
 * in each namespace through ip netns exec. Peer A must print a started line first. Peer B then
 * pings A's tunnel address, and B's exit code and output decide the result. The finally block
 * kills the peers, deletes both namespaces and removes the temporary directory.
 */
using System.Diagnostics;
using Xunit.Abstractions;

namespace WireGuard.NET.Tests;

/// <summary>
/// Two WireGuard peers, each in its own network namespace on a real LinuxTunDevice, joined by a
/// veth pair (10.231.0.0/24); a ping through the tunnel (10.232.0.0/24) must be answered.
/// </summary>
public class LinuxNetnsTests
{
    private readonly ITestOutputHelper _output;

    public LinuxNetnsTests(ITestOutputHelper output) => _output = output;

    /// <summary>
    /// Runs a command to completion and returns its exit code, with stdout followed by stderr as
    /// one string.
    /// </summary>
    private static (int Code, string Output) Run(string file, params string[] args)
    {
        var psi = new ProcessStartInfo(file) { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in args) psi.ArgumentList.Add(arg);
        using var process = Process.Start(psi)!;
        // stdout is read asynchronously while stderr is read on this thread, so a child filling
        // either pipe cannot block the other read.
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, stdout.Result + stderr);
    }

    private static void Ip(params string[] args)
    {
        var (code, output) = Run("ip", args);
        // A failed setup command throws with its full command line and output, which stops the
        // test.
        if (code != 0) throw new InvalidOperationException($"ip {string.Join(' ', args)}: {output}");
    }

    private static Process StartPeer(string ns, string configPath, string tunName, string? pingTarget)
    {
        var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
        var psi = new ProcessStartInfo("ip")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        // Runs this test assembly itself with dotnet exec; the wg-peer argument selects the peer
        // mode.
        foreach (var arg in new[] { "netns", "exec", ns, dotnet, "exec", typeof(Program).Assembly.Location, "wg-peer", configPath, tunName })
            psi.ArgumentList.Add(arg);
        if (pingTarget != null) psi.ArgumentList.Add(pingTarget);
        return Process.Start(psi)!;
    }

    [SkippableFact]
    public async Task PingCrossesTunnelBetweenNamespaces()
    {
        Skip.IfNot(OperatingSystem.IsLinux(), "needs Linux");
        Skip.IfNot(Environment.IsPrivilegedProcess, "needs root (network namespaces, TUN)");
        Skip.IfNot(File.Exists("/dev/net/tun"), "needs /dev/net/tun");
        Skip.If(Run("sh", "-c", "command -v ip").Code != 0, "needs the ip command (iproute2)");

        // Deriving names from the process id keeps concurrent runs in different processes apart,
        // at five digits at most. For example, PID 1234567 gives 34567 and "wgt34567a". These
        // names are also the veth interface names, so they are kept short.
        var id = Environment.ProcessId % 100000;
        string nsA = $"wgt{id}a", nsB = $"wgt{id}b";
        var dir = Directory.CreateTempSubdirectory("wgnetns");
        Process? peerA = null, peerB = null;
        try
        {
            Ip("netns", "add", nsA);
            Ip("netns", "add", nsB);
            // One veth pair whose two ends carry the namespace names and are placed into those
            // namespaces.
            Ip("link", "add", nsA, "netns", nsA, "type", "veth", "peer", "name", nsB, "netns", nsB);
            Ip("-n", nsA, "address", "add", "10.231.0.1/24", "dev", nsA);
            Ip("-n", nsB, "address", "add", "10.231.0.2/24", "dev", nsB);
            Ip("-n", nsA, "link", "set", nsA, "up");
            Ip("-n", nsB, "link", "set", nsB, "up");

            using var keyA = Keys.KeyPair.Generate();
            using var keyB = Keys.KeyPair.Generate();
            // Both sides listen on 51820 without clashing, because each runs in its own namespace.
            // The endpoint is the other side's veth address, and AllowedIPs is the other side's
            // tunnel address.
            string Config(Keys.KeyPair own, string address, Keys.KeyPair peer, string peerAddress, string endpoint) => $"""
                [Interface]
                PrivateKey = {Convert.ToBase64String(own.PrivateKey)}
                ListenPort = 51820
                Address = {address}/24

                [Peer]
                PublicKey = {Convert.ToBase64String(peer.PublicKey)}
                AllowedIPs = {peerAddress}/32
                Endpoint = {endpoint}:51820
                """;
            var configA = Path.Combine(dir.FullName, "a.conf");
            var configB = Path.Combine(dir.FullName, "b.conf");
            File.WriteAllText(configA, Config(keyA, "10.232.0.1", keyB, "10.232.0.2", "10.231.0.2"));
            File.WriteAllText(configB, Config(keyB, "10.232.0.2", keyA, "10.232.0.1", "10.231.0.1"));

            // Both peers use the TUN name wgtest0, which is allowed because the names live in
            // separate namespaces.
            peerA = StartPeer(nsA, configA, "wgtest0", null);
            // Waits up to 30 seconds for the first line. A null line, from a closed stream, also
            // fails the != true check.
            var started = await peerA.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(30));
            if (started?.StartsWith("started") != true)
                Assert.Fail($"peer A did not start: {started} {await peerA.StandardError.ReadToEndAsync()}");

            peerB = StartPeer(nsB, configB, "wgtest0", "10.232.0.1");
            // Both streams are read while waiting for exit, so B cannot stall on a full pipe.
            var output = peerB.StandardOutput.ReadToEndAsync();
            var errors = peerB.StandardError.ReadToEndAsync();
            // WaitAsync throws after 60 seconds, and the finally block still cleans up. B itself
            // makes at most 40 ping attempts of 500 ms each.
            await peerB.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(60));
            _output.WriteLine(await output + await errors);

            Assert.Equal(0, peerB.ExitCode);
            Assert.Contains("ping ok", await output);
        }
        finally
        {
            foreach (var peer in new[] { peerA, peerB })
            {
                if (peer == null) continue;
                // The whole tree is killed so that dotnet, started under ip netns exec, is reached
                // too. An already exited peer is ignored.
                try { peer.Kill(entireProcessTree: true); peer.WaitForExit(5000); } catch (InvalidOperationException) { }
                peer.Dispose();
            }
            // Run is used instead of Ip so a failed delete does not throw from finally and hide
            // the test's own failure.
            Run("ip", "netns", "del", nsA);
            Run("ip", "netns", "del", nsB);
            dir.Delete(recursive: true);
        }
    }
}
