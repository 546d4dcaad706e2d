/*
 * Event data naming the previous and new relay server ids and why the switch happened.
 */
namespace LorroNex.Client.Core.Services.NatTraversal;

public class DerpServerSwitchEventArgs : EventArgs
{
    public string OldServerId { get; set; } = string.Empty;
    public string NewServerId { get; set; } = string.Empty;
    public string Reason { get; set; } = string.Empty;
}
