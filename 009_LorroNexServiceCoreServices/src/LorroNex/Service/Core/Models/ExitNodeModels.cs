namespace LorroNex.Service.Core.Models;

/// <summary>
/// An exit node as the coordination server's /api/v1/exit-nodes list returns it.
/// </summary>
public class ExitNodeModel
{
}

/// <summary>
/// One exit node with its details (/api/v1/exit-nodes/{id}).
/// </summary>
public class ExitNodeDetailsModel : ExitNodeModel
{
}

/// <summary>
/// The exit node the server recommends (/api/v1/exit-nodes/recommend).
/// </summary>
public class ExitNodeRecommendationModel
{
}

/// <summary>
/// Result of a full exit-node diagnostic (ping, TCP, DNS and speed tests).
/// </summary>
public class ExitNodeTestResultModel
{
    public Guid NodeId { get; set; }
    public string NodeName { get; set; } = string.Empty;
    public DateTime TestTime { get; set; }
    public bool IsReachable { get; set; }
    public PingTestResultModel? Ping { get; set; }
    public TcpTestResultModel? Tcp { get; set; }
    public DnsTestResultModel? Dns { get; set; }
    public SpeedTestResultModel? Speed { get; set; }
    public OverallScoreModel OverallScore { get; set; } = new();
    public string Recommendation { get; set; } = string.Empty;
}

public class PingTestResultModel
{
    public bool Success { get; set; }
    public double AvgLatencyMs { get; set; }
    public double MinLatencyMs { get; set; }
    public double MaxLatencyMs { get; set; }
    public double PacketLossPercent { get; set; }
}

public class TcpTestResultModel
{
    public bool Success { get; set; }
    public int Port { get; set; }
    public double LatencyMs { get; set; }
}

public class DnsTestResultModel
{
    public bool Success { get; set; }
    public string DnsServer { get; set; } = string.Empty;
    public double ResolutionTimeMs { get; set; }
}

public class SpeedTestResultModel
{
    public double DownloadSpeedMbps { get; set; }
    public double UploadSpeedMbps { get; set; }
    public double LatencyMs { get; set; }
}

public class OverallScoreModel
{
    public int Score { get; set; }
    public string Grade { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
}
