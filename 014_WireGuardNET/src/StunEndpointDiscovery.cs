using System.Net;
using System.Security.Cryptography;

namespace WireGuard.NET;

/// <summary>
/// STUN (RFC 5389) Binding request/response on the WireGuard UDP socket, used to learn the
/// public mapping of that socket.
/// </summary>
internal static class StunEndpointDiscovery
{
    private const uint MagicCookie = 0x2112A442;

    /// <summary>
    /// A STUN message starts with two zero bits and carries the magic cookie at bytes 4-7.
    /// </summary>
    public static bool LooksLikeStun(byte[] packet) =>
        packet.Length >= 20 && (packet[0] & 0xC0) == 0 &&
        ((uint)packet[4] << 24 | (uint)packet[5] << 16 | (uint)packet[6] << 8 | packet[7]) == MagicCookie;

    /// <summary>
    /// A header-only Binding Request with a fresh 12-byte transaction ID.
    /// </summary>
    public static byte[] BuildBindingRequest(out byte[] transactionId)
    {
        transactionId = new byte[12];
        RandomNumberGenerator.Fill(transactionId);
        var request = new byte[20];
        request[1] = 0x01;
        request[4] = 0x21; request[5] = 0x12; request[6] = 0xA4; request[7] = 0x42;
        Buffer.BlockCopy(transactionId, 0, request, 8, 12);
        return request;
    }

    /// <summary>
    /// Parses a Binding Success Response; the first XOR-MAPPED-ADDRESS or MAPPED-ADDRESS gives the
    /// endpoint.
    /// </summary>
    public static bool TryParseBindingResponse(byte[] packet, out byte[] transactionId, out IPEndPoint? endpoint)
    {
        transactionId = Array.Empty<byte>();
        endpoint = null;
        if (!LooksLikeStun(packet) || ((packet[0] << 8) | packet[1]) != 0x0101) return false;
        transactionId = packet.AsSpan(8, 12).ToArray();

        var end = Math.Min(packet.Length, 20 + ((packet[2] << 8) | packet[3]));
        var offset = 20;
        while (offset + 4 <= end)
        {
            var type = (packet[offset] << 8) | packet[offset + 1];
            var length = (packet[offset + 2] << 8) | packet[offset + 3];
            var value = offset + 4;
            if (value + length > end) break;
            if (type == 0x0020 || type == 0x0001)
            {
                endpoint = ParseAddress(packet.AsSpan(value, length), type == 0x0020, transactionId);
                return endpoint != null;
            }
            offset = value + length + (4 - length % 4) % 4;
        }
        return false;
    }

    private static IPEndPoint? ParseAddress(ReadOnlySpan<byte> value, bool xor, byte[] transactionId)
    {
        if (value.Length < 4) return null;
        var family = value[1];
        var addressLength = family == 0x01 ? 4 : family == 0x02 ? 16 : 0;
        if (addressLength == 0 || value.Length < 4 + addressLength) return null;

        var port = (value[2] << 8) | value[3];
        var address = value.Slice(4, addressLength).ToArray();
        if (xor)
        {
            // The port is XORed with the cookie's top 16 bits, the address with the cookie
            // followed by the transaction ID.
            port ^= 0x2112;
            Span<byte> mask = stackalloc byte[16];
            mask[0] = 0x21; mask[1] = 0x12; mask[2] = 0xA4; mask[3] = 0x42;
            transactionId.CopyTo(mask[4..]);
            for (var i = 0; i < address.Length; i++) address[i] ^= mask[i];
        }
        return new IPEndPoint(new IPAddress(address), port);
    }
}
