/*
 * WireGuard interface settings: private key, address, listen port 51820, MTU 1420, DNS servers and
 * the peer list.
 */
namespace LorroNex.Client.Models;

public class WireGuardInterfaceConfig
{
    public string PrivateKey { get; set; } = string.Empty;

    public string Address { get; set; } = string.Empty;

    public int ListenPort { get; set; } = 51820;

    public int Mtu { get; set; } = 1420;

    public List<string> Dns { get; set; } = new();

    public List<WireGuardPeer> Peers { get; set; } = new();
}
