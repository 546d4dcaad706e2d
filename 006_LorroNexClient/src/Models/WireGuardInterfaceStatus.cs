/*
 * Reported state of a WireGuard interface along with each peer's statistics; ListenPort is stored
 * as a string, not a number.
 */
namespace LorroNex.Client.Models;

public class WireGuardInterfaceStatus
{
    public string Name { get; set; } = string.Empty;

    public bool IsUp { get; set; }

    public string ListenPort { get; set; } = string.Empty;

    public string PublicKey { get; set; } = string.Empty;

    public List<WireGuardPeerStats> Peers { get; set; } = new();
}
