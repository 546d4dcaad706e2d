using System.Net.NetworkInformation;
using WireGuard.NET.Config;

namespace WireGuard.NET.Tests;

/// <summary>
/// Entry point of the test assembly. "wg-peer &lt;config file&gt; &lt;tun name&gt; [ping target]" runs one
/// WireGuardDevice on a real TUN device (LinuxNetnsTests starts it inside a network namespace).
/// With a ping target it pings through the tunnel and exits 0 on the first reply, 1 if none
/// comes; without one it runs until its standard input closes.
/// </summary>
public static class Program
{
    public static async Task<int> Main(string[] args)
    {
        if (args.Length < 3 || args[0] != "wg-peer") return 2;

        var config = WireGuardConfigParser.Parse(await File.ReadAllTextAsync(args[1]));
        using var device = new WireGuardDevice(config);
        device.CreateTunDevice(args[2]);
        await device.StartAsync();
        Console.WriteLine($"started {device.TunInterfaceName}");

        if (args.Length < 4)
        {
            await Console.In.ReadToEndAsync();
            return 0;
        }

        using var ping = new Ping();
        for (var attempt = 0; attempt < 40; attempt++)
        {
            var reply = await ping.SendPingAsync(args[3], 500);
            if (reply.Status == IPStatus.Success)
            {
                Console.WriteLine($"handshake {device.GetStatus().Peers.Single().LastHandshake:O}");
                Console.WriteLine("ping ok");
                return 0;
            }
        }
        return 1;
    }
}
