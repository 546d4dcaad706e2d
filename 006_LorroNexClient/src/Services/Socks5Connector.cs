/*
 * Opens a TCP tunnel to a target host through a SOCKS5 proxy and returns the connected stream.
 * ConnectAsync runs the steps in the order the protocol requires. It connects to the proxy,
 * negotiates the auth method (with a username/password exchange if the proxy asks), sends CONNECT
 * and reads the reply. ReadExactAsync backs every read so that each fixed-size field is filled
 * completely. Any failure disposes the socket or stream and rethrows, so callers get either a
 * ready stream or an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace LorroNex.Client.Services;

internal static class Socks5Connector
{
    public static async ValueTask<Stream> ConnectAsync(DnsEndPoint target, Socks5ProxyEndpoint proxy, CancellationToken cancellationToken)
    {
        // NoDelay turns off Nagle's algorithm so the small handshake messages are sent at once
        // rather than held back.
        var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
        Stream? stream = null;
        try
        {
            await socket.ConnectAsync(proxy.Host, proxy.Port, cancellationToken).ConfigureAwait(false);
            // The stream owns the socket from here on. That is why the catch disposes the stream,
            // not the socket, once the stream exists.
            stream = new NetworkStream(socket, ownsSocket: true);
            await NegotiateAsync(stream, proxy, cancellationToken).ConfigureAwait(false);
            await SendConnectRequestAsync(stream, target, cancellationToken).ConfigureAwait(false);
            await ReadConnectReplyAsync(stream, cancellationToken).ConfigureAwait(false);
            return stream;
        }
        catch
        {
            if (stream is not null)
            {
                await stream.DisposeAsync().ConfigureAwait(false);
            }
            else
            {
                socket.Dispose();
            }
            throw;
        }
    }

    private static async Task NegotiateAsync(Stream stream, Socks5ProxyEndpoint proxy, CancellationToken ct)
    {
        // Credentials count as configured only when Username is non-empty; a null Password is
        // later sent as empty.
        var hasCredentials = !string.IsNullOrEmpty(proxy.Username);
        // The greeting is version 5, a method count, then the methods: 0x00 is no auth and 0x02 is
        // username/password. With credentials the client offers both.
        byte[] greeting = hasCredentials
            ? new byte[] { 0x05, 0x02, 0x00, 0x02 }
            : new byte[] { 0x05, 0x01, 0x00 };
        await stream.WriteAsync(greeting, ct).ConfigureAwait(false);
        await stream.FlushAsync(ct).ConfigureAwait(false);

        // The proxy replies with its version and the one method it chose.
        var choice = new byte[2];
        await ReadExactAsync(stream, choice, ct).ConfigureAwait(false);
        if (choice[0] != 0x05)
        {
            throw new IOException($"SOCKS5: unexpected version byte 0x{choice[0]:x2} from proxy {proxy.Host}:{proxy.Port}");
        }
        switch (choice[1])
        {
            case 0x00:
                return;
            case 0x02:
            {
                if (!hasCredentials)
                {
                    throw new IOException("SOCKS5: proxy requires username/password authentication but none configured");
                }
                var user = Encoding.UTF8.GetBytes(proxy.Username);
                var pass = Encoding.UTF8.GetBytes(proxy.Password ?? string.Empty);
                if (user.Length > 255 || pass.Length > 255)
                {
                    throw new IOException("SOCKS5: username/password must be 1-255 bytes");
                }
                // Sub-negotiation layout: version 0x01, user length, user, password length,
                // password. Example: user "ab" and password "xyz" give 3+2+3 = 8 bytes.
                var sub = new byte[3 + user.Length + pass.Length];
                sub[0] = 0x01;
                sub[1] = (byte)user.Length;
                Buffer.BlockCopy(user, 0, sub, 2, user.Length);
                sub[2 + user.Length] = (byte)pass.Length;
                Buffer.BlockCopy(pass, 0, sub, 3 + user.Length, pass.Length);
                await stream.WriteAsync(sub, ct).ConfigureAwait(false);
                await stream.FlushAsync(ct).ConfigureAwait(false);
                var authReply = new byte[2];
                await ReadExactAsync(stream, authReply, ct).ConfigureAwait(false);
                // Only the status byte decides success; zero means accepted.
                if (authReply[1] != 0x00)
                {
                    throw new IOException($"SOCKS5: authentication rejected (status 0x{authReply[1]:x2})");
                }
                return;
            }
            // Any other method, including 0xFF (no acceptable method), ends the handshake.
            default:
                throw new IOException($"SOCKS5: proxy requires unsupported auth method 0x{choice[1]:x2}");
        }
    }

    private static async Task SendConnectRequestAsync(Stream stream, DnsEndPoint target, CancellationToken ct)
    {
        byte addrType;
        byte[] addrBytes;
        // IP literals go as raw bytes: 16 for IPv6 (type 0x04), 4 for IPv4 (type 0x01). Anything
        // else is sent as a domain name for the proxy to resolve.
        if (IPAddress.TryParse(target.Host, out var ip))
        {
            addrBytes = ip.GetAddressBytes();
            addrType = (ip.AddressFamily == AddressFamily.InterNetworkV6) ? (byte)0x04 : (byte)0x01;
        }
        else
        {
            var hostBytes = Encoding.ASCII.GetBytes(target.Host);
            // The domain is prefixed by a one-byte length, so it must be 1 to 255 bytes.
            if (hostBytes.Length is > 255 or 0)
            {
                throw new IOException($"SOCKS5: invalid target host '{target.Host}'");
            }
            addrBytes = new byte[1 + hostBytes.Length];
            addrBytes[0] = (byte)hostBytes.Length;
            Buffer.BlockCopy(hostBytes, 0, addrBytes, 1, hostBytes.Length);
            addrType = 0x03;
        }
        // Request layout: version, command, reserved, address type, address, then a 2-byte port.
        var request = new byte[4 + addrBytes.Length + 2];
        request[0] = 0x05;
        request[1] = 0x01; // CONNECT
        request[2] = 0x00;
        request[3] = addrType;
        Buffer.BlockCopy(addrBytes, 0, request, 4, addrBytes.Length);
        // The port is big-endian. Example: 443 = 0x01BB is written as 0x01 then 0xBB.
        request[^2] = (byte)(target.Port >> 8);
        request[^1] = (byte)(target.Port & 0xff);
        await stream.WriteAsync(request, ct).ConfigureAwait(false);
        await stream.FlushAsync(ct).ConfigureAwait(false);
    }

    private static async Task ReadConnectReplyAsync(Stream stream, CancellationToken ct)
    {
        var head = new byte[4];
        await ReadExactAsync(stream, head, ct).ConfigureAwait(false);
        // Reply byte 1 is the status; any non-zero value is a refusal.
        if (head[1] != 0x00)
        {
            throw new IOException($"SOCKS5: CONNECT failed with reply code 0x{head[1]:x2}");
        }
        // The address length follows from the type byte. -1 marks a domain name, whose length
        // comes in the next byte.
        int addrLen = head[3] switch
        {
            0x01 => 4,
            0x04 => 16,
            0x03 => -1,
            _ => throw new IOException($"SOCKS5: unknown address type 0x{head[3]:x2} in reply")
        };
        if (addrLen < 0)
        {
            var lengthByte = new byte[1];
            await ReadExactAsync(stream, lengthByte, ct).ConfigureAwait(false);
            addrLen = lengthByte[0];
        }
        // The bound address and 2-byte port are read and discarded. This leaves the next read on
        // the stream at the first byte of tunneled data.
        var rest = new byte[addrLen + 2];
        if (rest.Length > 0)
        {
            await ReadExactAsync(stream, rest, ct).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// ReadAsync may return fewer bytes than requested, so the loop repeats until the buffer is
    /// full. A zero-byte read means the proxy closed the connection, which ends the handshake with
    /// an IOException.
    /// </summary>
    private static async Task ReadExactAsync(Stream stream, byte[] buffer, CancellationToken ct)
    {
        int offset = 0;
        while (offset < buffer.Length)
        {
            int read = await stream.ReadAsync(buffer.AsMemory(offset, buffer.Length - offset), ct).ConfigureAwait(false);
            if (read <= 0)
            {
                throw new IOException("SOCKS5: connection closed by proxy during handshake");
            }
            offset += read;
        }
    }
}

internal sealed record Socks5ProxyEndpoint(string Host, int Port, string Username, string Password);
