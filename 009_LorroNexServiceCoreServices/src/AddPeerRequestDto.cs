/*
 * Request body carrying a peer's public key, an optional endpoint and its allowed IPs.
 */
using System.Collections.Generic;

namespace LorroNex.Service.Core.Services;

public class AddPeerRequestDto
{
    public string PublicKey { get; set; } = string.Empty;
    public string? Endpoint { get; set; }
    public List<string>? AllowedIps { get; set; }
}
