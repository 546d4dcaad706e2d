/*
 * Holds one node's name-to-address mapping: IPv4 and optional IPv6 address, hostname, network id
 * and suffix, with UpdatedAt defaulting to creation time (UTC).
 */
namespace LorroNex.Client.Core.Services.Network;

public class DnsRecord
{
  public string NodeId { get; set; } = string.Empty;
  public string IpAddress { get; set; } = string.Empty;
  public string? Ipv6Address { get; set; }  // IPv6 address for dual-stack
  public string Hostname { get; set; } = string.Empty;
  public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
  public string NetworkId { get; set; } = string.Empty; // Network isolation
  public string Suffix { get; set; } = string.Empty; // Network suffix
}
