/*
 * Event data pairing a remote node id with its hole punch result.
 */
namespace LorroNex.Client.Core.Services.NatTraversal;

public class HolePunchCompletedEventArgs : EventArgs
{
    public string RemoteNodeId { get; set; } = string.Empty;
    public HolePunchResult Result { get; set; } = new();
}
