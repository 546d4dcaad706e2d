namespace LorroNex.Client.Models.Auth;

/// <summary>A network the signed-in account belongs to (GET /api/v1/auth/my-networks).</summary>
public sealed class MyNetworkInfo
{
    public string NetworkId { get; set; } = string.Empty;

    public string Name { get; set; } = string.Empty;

    /// <summary>The account's role in this network.</summary>
    public string Role { get; set; } = string.Empty;
}
