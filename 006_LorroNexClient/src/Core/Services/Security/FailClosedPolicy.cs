namespace LorroNex.Client.Core.Services.Security;

/// <summary>
/// The fail-closed posture applies wherever state cannot be reconciled. The tunnel
/// may drop (connectivity failure is visible) but must never become permissive.
///
/// Deliberately free of platform dependencies so the invariants can be checked on
/// every platform.
/// </summary>
public static class FailClosedPolicy
{
    // The two /1 halves that together cover the full IPv4 address space.
    private static readonly string[] Ipv4DefaultHalves = { "0.0.0.0/1", "128.0.0.0/1" };

    /// <summary>
    /// These are the IPv6 counterparts, ::/1 and 8000::/1, which together cover the whole IPv6
    /// space.
    /// </summary>
    private static readonly string[] Ipv6DefaultHalves = { "::/1", "8000::/1" };

    /// <summary>
    /// True when the peer's allowed IPs contain both IPv4 default halves.
    /// Comparing the sets themselves, rather than matching the literal 0.0.0.0/0, is what
    /// keeps the check working when the two halves are listed in the other order.
    /// </summary>
    public static bool CarriesIpv4Default(IEnumerable<string>? allowedIps)
    {
        // A null list means the peer carries no routes, so it never counts as carrying the
        // default.
        if (allowedIps is null)
        {
            return false;
        }

        var held = new HashSet<string>(allowedIps, StringComparer.OrdinalIgnoreCase);
        // Both halves must be present, so one half alone, or an empty list, returns false.
        return Ipv4DefaultHalves.All(held.Contains);
    }

    /// <summary>True when the peer also carries the IPv6 default route.</summary>
    public static bool CarriesIpv6Default(IEnumerable<string>? allowedIps)
    {
        if (allowedIps is null)
        {
            return false;
        }

        var held = new HashSet<string>(allowedIps, StringComparer.OrdinalIgnoreCase);
        return Ipv6DefaultHalves.All(held.Contains);
    }

    /// <summary>
    /// True when the peer must be kept in the tunnel while outside access is blocked:
    /// a peer that carries the default route has nowhere else for its traffic to go,
    /// so dropping it would cut the user off the internet.
    /// </summary>
    public static bool MustRetainPeer(bool blockOutsideAccess, IEnumerable<string>? allowedIps)
        => blockOutsideAccess && CarriesIpv4Default(allowedIps);

    /// <summary>
    /// True when outside access is blocked and an exit node is in use.
    /// </summary>
    public static bool IsEffective(bool blockOutsideAccess, bool useExitNode)
        => blockOutsideAccess && useExitNode;
}
