/*
 * Limits handshake traffic with one token bucket per source: one for each IPv4 address, one for
 * each 64-bit key derived from an IPv6 address, and one for each public key. Every bucket holds
 * time in nanoseconds. It refills one unit per elapsed nanosecond, and each allowed packet spends
 * a fixed cost. A new source starts with a full bucket, so it can send a short burst and is then
 * held to the steady rate. An optional timer removes buckets that have not been used for a while.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Rate limits incoming handshake initiation packets by source to mitigate DoS attacks
/// </summary>
public class RateLimiter
{
    /// <summary>
    /// The steady rate is 20 packets a second, so one packet costs 50,000,000 ns. The cap is five
    /// packets, or 250,000,000 ns, and an empty bucket refills completely in 250 ms.
    /// </summary>
    private const int PacketsPerSecond = 20;
    private const int PacketsBurstable = 5;
    private const long NsecPerSecond = 1_000_000_000;
    private const long PacketCost = NsecPerSecond / PacketsPerSecond;
    private const long TokenMax = PacketCost * PacketsBurstable;

    /// <summary>
    /// Buckets are never shared between the three tables, so limiting by address and limiting by
    /// public key act independently.
    /// </summary>
    private readonly ConcurrentDictionary<ulong, RateLimiterEntry> _ipv4Table = new();
    private readonly ConcurrentDictionary<ulong, RateLimiterEntry> _ipv6Table = new();
    private readonly ConcurrentDictionary<string, RateLimiterEntry> _publicKeyTable = new(StringComparer.Ordinal);
    private static readonly TimeSpan CleanupInterval = TimeSpan.FromMinutes(5);
    private static readonly TimeSpan EntryExpiry = TimeSpan.FromMinutes(10);
    private Timer? _cleanupTimer;

    /// <summary>
    /// Check if a request from the given address is allowed to proceed
    /// </summary>
    public bool Allow(IPAddress address)
    {
        if (address.AddressFamily == AddressFamily.InterNetwork)
        {
            return AllowIPv4(address);
        }
        else if (address.AddressFamily == AddressFamily.InterNetworkV6)
        {
            return AllowIPv6(address);
        }

        // Any address family other than IPv4 or IPv6 is always denied.
        return false;
    }

    private bool AllowIPv4(IPAddress address)
    {
        var bytes = address.GetAddressBytes();
        // All four bytes go into the key, so each IPv4 address gets its own bucket.
        var addressInt = BitConverter.ToUInt32(bytes, 0);

        var entry = _ipv4Table.GetOrAdd(addressInt, _ => new RateLimiterEntry
        {
            LastTimeNs = GetCurrentTimeNs(),
            Tokens = TokenMax,
            LastAccessTimeTicks = DateTime.UtcNow.Ticks
        });

        return CheckTokens(entry);
    }

    private bool AllowIPv6(IPAddress address)
    {
        var bytes = address.GetAddressBytes();
        // The 128-bit address is folded into 64 bits, so two addresses that produce the same key
        // share one bucket.
        var key = GenerateIPv6Key(bytes);

        var entry = _ipv6Table.GetOrAdd(key, _ => new RateLimiterEntry
        {
            LastTimeNs = GetCurrentTimeNs(),
            Tokens = TokenMax,
            LastAccessTimeTicks = DateTime.UtcNow.Ticks
        });

        return CheckTokens(entry);
    }

    /// <summary>
    /// Reads the address as four little-endian 32-bit words and XORs the first two into the high
    /// half and the last two into the low half. It then rotates both halves, mixes them into each
    /// other, and multiplies each by a fixed constant.
    /// </summary>
    private static ulong GenerateIPv6Key(byte[] addressBytes)
    {
        // Mix the full 128-bit address into a 64-bit key
        var high = (uint)(addressBytes[0] | (addressBytes[1] << 8) | (addressBytes[2] << 16) | (addressBytes[3] << 24));
        high ^= (uint)(addressBytes[4] | (addressBytes[5] << 8) | (addressBytes[6] << 16) | (addressBytes[7] << 24));
        
        var low = (uint)(addressBytes[8] | (addressBytes[9] << 8) | (addressBytes[10] << 16) | (addressBytes[11] << 24));
        low ^= (uint)(addressBytes[12] | (addressBytes[13] << 8) | (addressBytes[14] << 16) | (addressBytes[15] << 24));
        
        high = (high << 13) | (high >> 19);
        low = (low << 7) | (low >> 25);
        high ^= low;
        low ^= high;
        high *= 0x5bd1e995;
        low *= 0x5bd1e995;

        return ((ulong)high << 32) | low;
    }

    /// <summary>
    /// Adds the elapsed nanoseconds to the stored tokens, capped at the maximum, and allows the
    /// packet if at least one packet cost is left. For example, 30,000,000 tokens plus 25 ms
    /// elapsed gives 55,000,000, which passes and leaves 5,000,000. Ownership of the update is
    /// claimed by a compare-exchange on LastTimeNs, and the loop retries if another thread changed
    /// it first.
    /// </summary>
    private bool CheckTokens(RateLimiterEntry entry)
    {
        var now = GetCurrentTimeNs();
        Interlocked.Exchange(ref entry.LastAccessTimeTicks, DateTime.UtcNow.Ticks);

        long lastTime, newTokens;
        do
        {
            lastTime = Interlocked.Read(ref entry.LastTimeNs);

            // Calculate tokens to add based on elapsed time
            newTokens = Math.Min(
                TokenMax, Interlocked.Read(ref entry.Tokens) + (now - lastTime)
            );

            // Check if we have enough tokens
            if (newTokens < PacketCost)
            {
                // Not enough tokens available
                if (Interlocked.CompareExchange(ref entry.LastTimeNs, now, lastTime) != lastTime)
                {
                    continue;
                }
                // A denied packet still stores the refilled amount and moves the clock forward, so
                // the time already earned is kept for the next request.
                Interlocked.Exchange(ref entry.Tokens, newTokens);
                return false;
            }

            var resultTokens = newTokens - PacketCost;
            // Only the thread that moves LastTimeNs from the value it read may write the reduced
            // token count.
            if (Interlocked.CompareExchange(ref entry.LastTimeNs, now, lastTime) == lastTime)
            {
                // Successfully claimed the token bucket
                Interlocked.Exchange(ref entry.Tokens, resultTokens);
                break;
            }
        } while (true);

        return true;
    }

    /// <summary>
    /// Check if a handshake from the given public key is allowed
    /// </summary>
    public bool AllowPublicKey(byte[] publicKey)
    {
        var key = Convert.ToBase64String(publicKey);

        var entry = _publicKeyTable.GetOrAdd(key, _ => new RateLimiterEntry
        {
            LastTimeNs = GetCurrentTimeNs(),
            Tokens = TokenMax,
            LastAccessTimeTicks = DateTime.UtcNow.Ticks
        });

        return CheckTokens(entry);
    }

    /// <summary>
    /// Check if a packet from the given IP address is allowed
    /// </summary>
    public bool AllowPacket(byte[] packet)
    {
        // Anything shorter than a minimal IPv4 header is denied before the version nibble is read.
        if (packet.Length < 20) // Minimum IP header size
            return false;

        // Extract source IP from packet
        var version = (packet[0] >> 4) & 0x0F;

        if (version == 4) // IPv4
        {
            if (packet.Length < 20)
                return false;

            // In the IPv4 header, the source address is the four bytes starting at offset 12.
            var srcIP = new IPAddress(packet.Skip(12).Take(4).ToArray());
            return Allow(srcIP);
        }
        else if (version == 6) // IPv6
        {
            if (packet.Length < 40)
                return false;

            // In the 40-byte IPv6 header, the source address is the sixteen bytes starting at
            // offset 8.
            var srcIP = new IPAddress(packet.Skip(8).Take(16).ToArray());
            return Allow(srcIP);
        }

        return false;
    }

    /// <summary>
    /// Uses the UTC wall clock, converting 100-ns ticks to nanoseconds.
    /// </summary>
    private long GetCurrentTimeNs()
    {
        return DateTime.UtcNow.Ticks * 100L; // 1 tick = 100 nanoseconds
    }

    /// <summary>
    /// Clear all rate limiter entries
    /// </summary>
    public void Clear()
    {
        _ipv4Table.Clear();
        _ipv6Table.Clear();
        _publicKeyTable.Clear();
    }

    /// <summary>
    /// Start periodic cleanup of expired entries
    /// </summary>
    public void StartCleanup()
    {
        if (_cleanupTimer == null)
        {
            // A second call does nothing while a timer exists, and the first sweep runs after one
            // full interval.
            _cleanupTimer = new Timer(CleanupExpiredEntries, null, CleanupInterval, CleanupInterval);
        }
    }

    /// <summary>
    /// Stop periodic cleanup of expired entries
    /// </summary>
    public void StopCleanup()
    {
        _cleanupTimer?.Dispose();
        _cleanupTimer = null;
    }

    private void CleanupExpiredEntries(object? state)
    {
        // Entries last touched more than ten minutes ago are removed, and a returning source then
        // starts again with a full bucket.
        var cutoffTicks = DateTime.UtcNow.Ticks - EntryExpiry.Ticks;
        
        // Clean up IPv4 entries
        var expiredIPv4Keys = _ipv4Table.Where(kvp => Interlocked.Read(ref kvp.Value.LastAccessTimeTicks) < cutoffTicks)
            .Select(kvp => kvp.Key).ToList();
        foreach (var key in expiredIPv4Keys)
        {
            _ipv4Table.TryRemove(key, out _);
        }

        // Clean up IPv6 entries
        var expiredIPv6Keys = _ipv6Table.Where(kvp => Interlocked.Read(ref kvp.Value.LastAccessTimeTicks) < cutoffTicks)
            .Select(kvp => kvp.Key).ToList();
        foreach (var key in expiredIPv6Keys)
        {
            _ipv6Table.TryRemove(key, out _);
        }

        // Clean up public key entries
        var expiredPubKeys = _publicKeyTable.Where(kvp => Interlocked.Read(ref kvp.Value.LastAccessTimeTicks) < cutoffTicks)
            .Select(kvp => kvp.Key).ToList();
        foreach (var key in expiredPubKeys)
        {
            _publicKeyTable.TryRemove(key, out _);
        }
    }

    private class RateLimiterEntry
    {
        /// <summary>
        /// These are fields rather than properties so that Interlocked calls can take references to
        /// them.
        /// </summary>
        public long LastTimeNs;
        public long Tokens;
        public long LastAccessTimeTicks; // For expiration tracking
    }
}
