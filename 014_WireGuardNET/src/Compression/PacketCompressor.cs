/*
 * Wraps packets in a one-byte-flagged Deflate format and reverses it. Compress only emits a packet
 * when compression pays off, and returns null otherwise so the caller sends the original bytes.
 * Decompress reads the leading flag and either inflates the rest or strips the flag. The three
 * counters are updated with Interlocked, so they can be read while other threads compress.
 */
using System.IO.Compression;

namespace WireGuard.NET.Compression;

public class PacketCompressor : IPacketCompressor
{
    public bool IsEnabled { get; set; } = true;
    /// <summary>
    /// Packets of 256 bytes or fewer are never compressed; a 256-byte packet returns null, while a
    /// 257-byte one is tried.
    /// </summary>
    public const int CompressionThreshold = 256;
    public const byte FlagUncompressed = 0x00;
    public const byte FlagCompressed = 0x01;
    public const int MaxDecompressedSize = 65536;

    /// <summary>
    /// Updated only through Interlocked and read through Interlocked.Read, so the statistics stay
    /// consistent across threads.
    /// </summary>
    private long _totalPackets;
    private long _compressedPackets;
    private long _bytesSaved;

    public long TotalPackets => Interlocked.Read(ref _totalPackets);
    public long CompressedPackets => Interlocked.Read(ref _compressedPackets);
    public long BytesSaved => Interlocked.Read(ref _bytesSaved);

    public byte[]? Compress(byte[] data)
    {
        if (!IsEnabled || data == null || data.Length == 0)
            return null;

        if (data.Length <= CompressionThreshold)
            return null;

        // Counts only packets that passed the size checks, so skipped small packets are not in
        // TotalPackets.
        Interlocked.Increment(ref _totalPackets);

        byte[] compressed;
        try
        {
            compressed = Deflate(data, CompressionLevel.Fastest);
        }
        catch (Exception)
        {
            return null;
        }

        // The flag byte counts toward the size. Example: a 1000-byte packet deflating to 999 bytes
        // gives 1000 >= 1000, so it returns null. Deflating to 400 bytes yields a 401-byte result
        // and adds 599 to BytesSaved.
        if (compressed.Length + 1 >= data.Length)
            return null;

        Interlocked.Increment(ref _compressedPackets);
        Interlocked.Add(ref _bytesSaved, data.Length - (compressed.Length + 1));

        var result = new byte[1 + compressed.Length];
        result[0] = FlagCompressed;
        Buffer.BlockCopy(compressed, 0, result, 1, compressed.Length);
        return result;
    }

    public byte[]? Decompress(byte[] data)
    {
        if (data == null || data.Length == 0)
            return null;

        byte flag = data[0];

        // An unknown flag value falls through and returns null, as does a corrupt Deflate stream.
        if (flag == FlagCompressed)
        {
            try
            {
                var compressedBytes = new byte[data.Length - 1];
                Buffer.BlockCopy(data, 1, compressedBytes, 0, compressedBytes.Length);
                return Inflate(compressedBytes);
            }
            catch (Exception)
            {
                return null;
            }
        }
        else if (flag == FlagUncompressed)
        {
            var result = new byte[data.Length - 1];
            Buffer.BlockCopy(data, 1, result, 0, result.Length);
            return result;
        }

        return null;
    }

    private static byte[] Deflate(byte[] data, CompressionLevel level)
    {
        using var output = new MemoryStream(capacity: data.Length);
        // The DeflateStream must be disposed before ToArray so its final block is flushed;
        // leaveOpen keeps output readable afterward.
        using (var compressor = new DeflateStream(output, level, leaveOpen: true))
        {
            compressor.Write(data, 0, data.Length);
        }
        return output.ToArray();
    }

    private static byte[]? Inflate(byte[] data)
    {
        using var input = new MemoryStream(data);
        using var inflator = new DeflateStream(input, CompressionMode.Decompress);
        using var output = new MemoryStream(capacity: Math.Min(data.Length * 2, MaxDecompressedSize));

        var buffer = new byte[8192];
        int totalRead = 0;
        int bytesRead;

        while ((bytesRead = inflator.Read(buffer, 0, buffer.Length)) > 0)
        {
            totalRead += bytesRead;
            // Stops as soon as the running total passes 65536 bytes and returns null, so an
            // oversized expansion is never fully buffered.
            if (totalRead > MaxDecompressedSize)
                return null;

            output.Write(buffer, 0, bytesRead);
        }

        return output.ToArray();
    }
}
