namespace LorroNex.Client.Core.Utilities;

/// <summary>
/// Address list snapshot of a local network interface: Name = local interface name, Addresses = its IPv4/IPv6 addresses.
/// </summary>
public sealed record InterfaceSnapshot(string Name, IReadOnlyList<string> Addresses);
