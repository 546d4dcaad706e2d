/*
 * Snapshot of the DERP connection: whether it is connected, the current server's id and hostname,
 * the connection start time, byte counters, active relays and per-server metrics; both lists start
 * empty.
 */
namespace LorroNex.Client.Models;

public class DerpConnectionStatus
{
    public bool IsConnected { get; set; }

    public string? CurrentServerId { get; set; }

    public string? CurrentServerHostname { get; set; }

    public DateTime? ConnectedSince { get; set; }

    public long BytesSent { get; set; }

    public long BytesReceived { get; set; }

    public List<string> ActiveRelays { get; set; } = new();

    public List<DerpServerMetrics> ServerMetrics { get; set; } = new();
}
