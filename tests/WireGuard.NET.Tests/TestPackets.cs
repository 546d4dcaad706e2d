/*
 * Builds a raw IPv4 packet carrying one UDP datagram, used as input for the mock TUN devices in
 * the device tests.
 */
using System.Net;

namespace WireGuard.NET.Tests;

internal static class TestPackets
{
    /// <summary>An IPv4/UDP packet from source to destination carrying the payload.</summary>
    public static byte[] Udp(string source, string destination, byte[] payload)
    {
        // 20 bytes of IPv4 header without options, plus 8 bytes of UDP header. The 18-byte
        // "through the tunnel" payload gives 46 bytes.
        var packet = new byte[28 + payload.Length];
        // Version 4 with a header length of 5 words. Bytes 2 and 3 hold the total length,
        // big-endian.
        packet[0] = 0x45;
        packet[2] = (byte)(packet.Length >> 8);
        packet[3] = (byte)packet.Length;
        // TTL 64; protocol 17 is UDP.
        packet[8] = 64;
        packet[9] = 17;
        IPAddress.Parse(source).GetAddressBytes().CopyTo(packet, 12);
        IPAddress.Parse(destination).GetAddressBytes().CopyTo(packet, 16);
        var sum = 0;
        // Sums the ten 16-bit header words while the checksum field is still zero, then folds
        // carries back in. For example, 0x12345 becomes 0x2346. The byte casts keep the low 16
        // bits of the negative ~sum.
        for (var i = 0; i < 20; i += 2) sum += (packet[i] << 8) | packet[i + 1];
        while (sum > 0xFFFF) sum = (sum & 0xFFFF) + (sum >> 16);
        packet[10] = (byte)(~sum >> 8);
        packet[11] = (byte)~sum;
        // Fixed source and destination ports. The UDP checksum bytes stay zero, which in IPv4
        // means no checksum.
        packet[20] = 0x30; packet[21] = 0x39; packet[22] = 0x30; packet[23] = 0x3A;
        packet[24] = (byte)((8 + payload.Length) >> 8);
        packet[25] = (byte)(8 + payload.Length);
        payload.CopyTo(packet, 28);
        return packet;
    }
}
