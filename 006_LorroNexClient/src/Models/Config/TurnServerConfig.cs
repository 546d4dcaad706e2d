namespace LorroNex.Client.Models.Config;

/// <summary>
/// 一台 TURN 服务器（nat_traversal.turn_servers）。
/// </summary>
public class TurnServerConfig
{
    /// <summary>turn://host:port 形式的地址。</summary>
    public string Server { get; set; } = string.Empty;
    public string Username { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
}
