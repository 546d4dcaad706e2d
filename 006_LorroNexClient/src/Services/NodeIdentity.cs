/*
 * Carries a node's ID, public key and private key as strings, serialized to JSON under snake_case
 * names, each defaulting to an empty string.
 */
using System.Text.Json.Serialization;

namespace LorroNex.Client.Services;

/// <summary>
/// Represents a node's cryptographic identity.
/// </summary>
public class NodeIdentity
{
    [JsonPropertyName("node_id")]
    public string NodeId { get; set; } = string.Empty;

    [JsonPropertyName("public_key")]
    public string PublicKey { get; set; } = string.Empty;

    [JsonPropertyName("private_key")]
    public string PrivateKey { get; set; } = string.Empty;
}
