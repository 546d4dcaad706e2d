using System.Runtime.CompilerServices;

namespace WireGuard.NET.Protocol;

/// <summary>
/// Protects against replay attacks using a sliding window algorithm
/// </summary>
public class ReplayProtector
{
    // Sliding window parameters
    private const int BlockBitLog = 6;                      // 1 << 6 == 64 bits
    private const int BlockBits = 1 << BlockBitLog;         // 64 bits
    private const int RingBlocks = 1 << 7;                  // 128 long
    /// <summary>
    /// One of the 128 blocks is kept out of the window, so the window covers 127 * 64 = 8128
    /// counters behind the newest.
    /// </summary>
    private const int WindowSize = (RingBlocks - 1) * BlockBits; // 8128 bits
    private const int BlockMask = RingBlocks - 1;           // 127
    private const int BitMask = BlockBits - 1;              // 63

    private readonly object _lock = new();
    private ulong _last;                     // Last counter received
    private readonly long[] _ring;           // Sliding window bitmap

    /// <summary>
    /// Initializes a new ReplayProtector instance
    /// </summary>
    public ReplayProtector()
    {
        _last = 0;
        _ring = new long[RingBlocks];
    }

    /// <summary>
    /// Gets the last counter value that was received
    /// </summary>
    public ulong LastCounter => Volatile.Read(ref _last);

    /// <summary>
    /// Validates a data counter against the sliding window
    /// </summary>
    /// <param name="counter">Counter to validate</param>
    /// <returns>True if counter is valid (not a replay), false if it's a replay</returns>
    public bool ValidateCounter(ulong counter)
    {
        // Any counter at or above the default limit is rejected.
        return ValidateCounter(counter, 0xFFFFFFFFFFFFE000UL);
    }

    /// <summary>
    /// Validates a data counter against the sliding window with custom limit
    /// </summary>
    /// <param name="counter">Counter to validate</param>
    /// <param name="limit">Maximum allowed counter value</param>
    /// <returns>True if counter is valid (not a replay), false if it's a replay</returns>
    public bool ValidateCounter(ulong counter, ulong limit)
    {
        // Check if counter is within limit
        if (counter >= limit)
        {
            return false;
        }

        lock (_lock)
        {
            ulong last = _last;
            ulong indexBlock = counter >> BlockBitLog;

            // A counter equal to the last one falls through to the bit check. On a fresh instance
            // counter 0 is accepted once, then rejected as seen.
            if (counter > last)
            {
                ulong current = last >> BlockBitLog;
                ulong diff = indexBlock - current;

                // A jump of more than the ring size makes every block stale, and the cap keeps the
                // clearing loop to at most 128 blocks.
                if (diff > RingBlocks)
                {
                    diff = RingBlocks;
                }

                // Clear blocks for window movement
                for (ulong i = current + 1; i <= current + diff; i++)
                {
                    // The skipped-into blocks still hold bits from counters one full ring earlier,
                    // so they are zeroed before reuse.
                    _ring[i & BlockMask] = 0;
                }

                _last = counter;
            }
            else if (last - counter > WindowSize)
            {
                // If behind last by more than window size, reject it
                return false;
            }

            // Check and set bit in block
            int ringBlock = (int)(indexBlock & BlockMask);
            int bitLocation = (int)(counter & BitMask);
            long mask = 1L << bitLocation;

            long backupNum = _ring[ringBlock];

            // Already seen?
            if ((backupNum & mask) != 0)
            {
                return false;
            }

            // A bit is set only when the counter is accepted.
            _ring[ringBlock] = backupNum | mask;
            return true;
        }
    }

    /// <summary>
    /// Resets the replay protection state
    /// </summary>
    public void Reset()
    {
        lock (_lock)
        {
            // After a reset, counter 0 is accepted again.
            _last = 0;
            Array.Clear(_ring, 0, _ring.Length);
        }
    }
}
