/*
 * Keeps a per-peer choice between IPv4 and IPv6 and the history that drives it. SelectBestFamily
 * takes the only family usable on both candidate lists, or IPv4 when neither is, and scores
 * recorded results when both are. RecordConnectionResult feeds those scores and counts consecutive
 * failures per peer and family, switching away from the current family after three in a row. Every
 * change goes through SetFamily, which raises FamilyChanged only when the family really differs,
 * and NotifyNetworkChange wipes all learned state.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using LorroNex.Shared.Models;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Chooses IPv4 or IPv6 per peer. When both sides have usable candidates of both families,
/// IPv6 is preferred (RFC 8305 style) unless the recorded results for a peer favour IPv4;
/// repeated failures on the current family switch the peer to the other one.
/// </summary>
public class AddressFamilySelector : IAddressFamilySelector
{
    /// <summary>
    /// Consecutive failures on the family in use that force a switch; failures on the other family
    /// keep counting until a success but never cause a switch.
    /// </summary>
    private const int FailuresBeforeSwitch = 3;
    /// <summary>
    /// Weight of the newest latency sample: an average of 100 ms and a sample of 200 ms give 100 +
    /// 0.3 × 100 = 130 ms.
    /// </summary>
    private const double LatencySmoothing = 0.3;

    private readonly ConcurrentDictionary<string, AddressFamilyState> _states = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Keyed by "peerId|family", so each family's failure streak for a peer is counted separately.
    /// </summary>
    private readonly ConcurrentDictionary<string, int> _consecutiveFailures = new(StringComparer.OrdinalIgnoreCase);

    public event EventHandler<AddressFamilySwitchEventArgs>? FamilyChanged;

    public AddressFamily SelectBestFamily(string peerId, List<IceCandidate> localCandidates, List<IceCandidate> remoteCandidates)
    {
        var state = _states.GetOrAdd(peerId, id => new AddressFamilyState { PeerId = id });
        var v4 = HasUsable(localCandidates, AddressFamily.InterNetwork) && HasUsable(remoteCandidates, AddressFamily.InterNetwork);
        var v6 = HasUsable(localCandidates, AddressFamily.InterNetworkV6) && HasUsable(remoteCandidates, AddressFamily.InterNetworkV6);

        AddressFamily chosen;
        string reason;
        if (v4 && !v6) { chosen = AddressFamily.InterNetwork; reason = "only IPv4 candidates on both sides"; }
        else if (v6 && !v4) { chosen = AddressFamily.InterNetworkV6; reason = "only IPv6 candidates on both sides"; }
        else if (!v4 && !v6) { chosen = AddressFamily.InterNetwork; reason = "no common family, defaulting to IPv4"; }
        else
        {
            // Untested families both score 1.0, so the tie below goes to IPv6. With 8 IPv6
            // successes, 2 failures and 200 ms the score is 0.8 − 0.1 = 0.7; 10 IPv4 successes at
            // 40 ms give 1.0 − 0.02 = 0.98, so IPv4 wins.
            var s6 = Score(state.Ipv6Successes, state.Ipv6Failures, state.Ipv6AverageLatencyMs);
            var s4 = Score(state.Ipv4Successes, state.Ipv4Failures, state.Ipv4AverageLatencyMs);
            chosen = s6 >= s4 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork;
            reason = $"dual-stack score v6={s6:F2} v4={s4:F2}";
        }

        SetFamily(state, chosen, reason);
        return chosen;
    }

    public AddressFamily GetCurrentFamily(string peerId)
        => _states.TryGetValue(peerId, out var s) ? s.CurrentFamily : AddressFamily.InterNetwork;

    public void RecordConnectionResult(string peerId, AddressFamily family, bool success, double latencyMs, double packetLoss = 0)
    {
        // A state first created here starts on the reported family rather than on IPv4.
        var state = _states.GetOrAdd(peerId, id => new AddressFamilyState { PeerId = id, CurrentFamily = family });
        // Counters are updated under the state's own lock, the same one SetFamily takes.
        lock (state)
        {
            var v6 = family == AddressFamily.InterNetworkV6;
            if (success)
            {
                if (v6)
                {
                    state.Ipv6Successes++;
                    // Smooth sees the count after the increment, so the first success sets the
                    // average to its own sample.
                    state.Ipv6AverageLatencyMs = Smooth(state.Ipv6AverageLatencyMs, latencyMs, state.Ipv6Successes);
                }
                else
                {
                    state.Ipv4Successes++;
                    state.Ipv4AverageLatencyMs = Smooth(state.Ipv4AverageLatencyMs, latencyMs, state.Ipv4Successes);
                }
            }
            else if (v6) state.Ipv6Failures++;
            else state.Ipv4Failures++;
        }

        var key = $"{peerId}|{family}";
        if (success)
        {
            _consecutiveFailures.TryRemove(key, out _);
            return;
        }

        var failures = _consecutiveFailures.AddOrUpdate(key, 1, (_, v) => v + 1);
        // Only a streak on the family currently in use causes a switch; the counter is then
        // cleared, so switching back needs three fresh failures.
        if (failures >= FailuresBeforeSwitch && state.CurrentFamily == family)
        {
            _consecutiveFailures.TryRemove(key, out _);
            var other = family == AddressFamily.InterNetworkV6 ? AddressFamily.InterNetwork : AddressFamily.InterNetworkV6;
            SetFamily(state, other, $"{failures} consecutive failures on {family}");
        }
    }

    public void NotifyNetworkChange()
    {
        // Learned results belong to the old network; start over.
        _states.Clear();
        _consecutiveFailures.Clear();
        Log.Debug("Address family selector reset after network change");
    }

    /// <summary>
    /// Returns the stored live object for a known peer; an unknown peer gets a fresh object that is
    /// not stored.
    /// </summary>
    public AddressFamilyState GetState(string peerId)
        => _states.TryGetValue(peerId, out var s) ? s : new AddressFamilyState { PeerId = peerId };

    private void SetFamily(AddressFamilyState state, AddressFamily family, string reason)
    {
        AddressFamily old;
        lock (state)
        {
            old = state.CurrentFamily;
            // Re-selecting the same family changes nothing and raises no event, so LastSwitchAt
            // stays as it was.
            if (old == family) return;
            state.CurrentFamily = family;
            state.LastSwitchAt = DateTime.UtcNow;
        }

        Log.Debug("Address family for {PeerId}: {Old} -> {New} ({Reason})", state.PeerId, old, family, reason);
        // The event runs outside the lock, synchronously on the caller's thread, so a handler
        // exception reaches SelectBestFamily or RecordConnectionResult.
        FamilyChanged?.Invoke(this, new AddressFamilySwitchEventArgs
        {
            PeerId = state.PeerId,
            OldFamily = old,
            NewFamily = family,
            Reason = reason
        });
    }

    /// <summary>
    /// A null list, unparsable addresses, loopback addresses and IPv6 link-local addresses all
    /// count as unusable.
    /// </summary>
    private static bool HasUsable(List<IceCandidate>? candidates, AddressFamily family)
        => candidates != null && candidates.Any(c =>
            IPAddress.TryParse(c.Address, out var ip) && ip.AddressFamily == family &&
            !IPAddress.IsLoopback(ip) && !(ip.IsIPv6LinkLocal));

    /// <summary>Success rate (untested counts as 1.0) minus a small latency penalty.</summary>
    private static double Score(int successes, int failures, double avgLatencyMs)
    {
        var total = successes + failures;
        var rate = total == 0 ? 1.0 : (double)successes / total;
        // Latency is capped at 1000 ms, so the penalty never exceeds 0.5.
        return rate - Math.Min(avgLatencyMs, 1000) / 2000.0;
    }

    private static double Smooth(double average, double sample, int count)
        => count <= 1 ? sample : average + LatencySmoothing * (sample - average);
}
