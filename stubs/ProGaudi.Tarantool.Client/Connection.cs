// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): one IPROTO connection.
// Greeting (128 bytes, the second line holds the base64 salt), chap-sha1 authentication, and
// requests as [size][header map][body map], answered one at a time.
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using ProGaudi.Tarantool.Client.Model;

namespace ProGaudi.Tarantool.Client
{
    internal delegate void BodyWriter(ref MessagePackWriter writer);

    internal enum CommandCode : uint
    {
        Select = 1,
        Insert = 2,
        Replace = 3,
        Update = 4,
        Delete = 5,
        Auth = 7,
        Eval = 8,
        Call = 10
    }

    internal static class Keys
    {
        public const uint Code = 0x00;
        public const uint Sync = 0x01;
        public const uint SpaceId = 0x10;
        public const uint IndexId = 0x11;
        public const uint Limit = 0x12;
        public const uint Offset = 0x13;
        public const uint Iterator = 0x14;
        public const uint Key = 0x20;
        public const uint Tuple = 0x21;
        public const uint FunctionName = 0x22;
        public const uint UserName = 0x23;
        public const uint Expression = 0x27;
        public const uint Data = 0x30;
        public const uint Error = 0x31;
    }

    internal sealed class Connection : IDisposable
    {
        private const int GreetingSize = 128;
        private const int ScrambleSize = 20;

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly ILog _log;
        private readonly SemaphoreSlim _gate = new SemaphoreSlim(1, 1);
        private ulong _sync;

        private Connection(TcpClient client, ILog log)
        {
            _client = client;
            _stream = client.GetStream();
            _log = log;
        }

        public static async Task<Connection> Open(ClientOptions options)
        {
            var client = new TcpClient();
            try
            {
                await client.ConnectAsync(options.Host, options.Port).ConfigureAwait(false);
                var connection = new Connection(client, options.LogWriter);
                var greeting = await connection.ReadExactly(GreetingSize).ConfigureAwait(false);
                connection._log?.WriteLine($"Connected to {options.Host}:{options.Port}: {Encoding.ASCII.GetString(greeting, 0, GreetingSize / 2).Trim()}");
                if (!string.IsNullOrEmpty(options.UserName))
                {
                    var salt = Convert.FromBase64String(Encoding.ASCII.GetString(greeting, GreetingSize / 2, GreetingSize / 2).Trim());
                    await connection.Authenticate(options.UserName, options.Password ?? string.Empty, salt).ConfigureAwait(false);
                }
                return connection;
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }

        private Task Authenticate(string userName, string password, byte[] salt)
        {
            // scramble = sha1(password) xor sha1(salt[0..20] + sha1(sha1(password)))
            byte[] scramble;
            using (var sha1 = SHA1.Create())
            {
                var step1 = sha1.ComputeHash(Encoding.UTF8.GetBytes(password));
                var step2 = sha1.ComputeHash(step1);
                var salted = new byte[ScrambleSize + step2.Length];
                Buffer.BlockCopy(salt, 0, salted, 0, ScrambleSize);
                Buffer.BlockCopy(step2, 0, salted, ScrambleSize, step2.Length);
                scramble = sha1.ComputeHash(salted);
                for (var i = 0; i < scramble.Length; i++)
                    scramble[i] ^= step1[i];
            }

            return Send(CommandCode.Auth, (ref MessagePackWriter writer) =>
            {
                writer.WriteMapHeader(2);
                writer.Write(Keys.UserName);
                writer.Write(userName);
                writer.Write(Keys.Tuple);
                writer.WriteArrayHeader(2);
                writer.Write("chap-sha1");
                writer.WriteStringHeader(scramble.Length);
                writer.WriteRaw(scramble);
            });
        }

        /// <summary>Sends one request and returns the raw MessagePack of the answer's data (empty if none).</summary>
        public async Task<ReadOnlyMemory<byte>> Send(CommandCode code, BodyWriter body)
        {
            // Only one request can be in flight on the connection: the gate is held from writing
            // the packet until its own answer is read, and an answer with another sync id is an
            // error. The library instead sends requests from many callers over the connection at
            // once and routes each answer back to its caller by sync id.
            await _gate.WaitAsync().ConfigureAwait(false);
            try
            {
                var sync = ++_sync;
                var buffer = new ArrayBufferWriter<byte>();
                var writer = new MessagePackWriter(buffer);
                writer.WriteMapHeader(2);
                writer.Write(Keys.Code);
                writer.Write((uint)code);
                writer.Write(Keys.Sync);
                writer.Write(sync);
                body(ref writer);
                writer.Flush();

                var packet = new byte[5 + buffer.WrittenCount];
                packet[0] = 0xce;
                BinaryPrimitives.WriteUInt32BigEndian(packet.AsSpan(1), (uint)buffer.WrittenCount);
                buffer.WrittenSpan.CopyTo(packet.AsSpan(5));
                await _stream.WriteAsync(packet, 0, packet.Length).ConfigureAwait(false);

                var sizePrefix = await ReadExactly(5).ConfigureAwait(false);
                if (sizePrefix[0] != 0xce)
                    throw new InvalidDataException($"Unexpected IPROTO size prefix 0x{sizePrefix[0]:x2}.");
                var response = await ReadExactly((int)BinaryPrimitives.ReadUInt32BigEndian(sizePrefix.AsSpan(1))).ConfigureAwait(false);
                return ParseResponse(response, sync);
            }
            finally
            {
                _gate.Release();
            }
        }

        private ReadOnlyMemory<byte> ParseResponse(byte[] response, ulong requestSync)
        {
            var reader = new MessagePackReader(response);
            uint code = 0;
            ulong sync = 0;
            var headerSize = reader.ReadMapHeader();
            for (var i = 0; i < headerSize; i++)
            {
                switch (reader.ReadUInt32())
                {
                    case Keys.Code:
                        code = reader.ReadUInt32();
                        break;
                    case Keys.Sync:
                        sync = reader.ReadUInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            if (sync != requestSync)
                throw new InvalidDataException($"Answer for request {sync} where {requestSync} was expected.");

            var data = ReadOnlyMemory<byte>.Empty;
            string error = null;
            var bodySize = reader.End ? 0 : reader.ReadMapHeader();
            for (var i = 0; i < bodySize; i++)
            {
                var key = reader.ReadUInt32();
                if (key == Keys.Data)
                {
                    var start = (int)reader.Consumed;
                    reader.Skip();
                    data = new ReadOnlyMemory<byte>(response, start, (int)reader.Consumed - start);
                }
                else if (key == Keys.Error)
                {
                    error = reader.ReadString();
                }
                else
                {
                    reader.Skip();
                }
            }

            if (code != 0)
            {
                _log?.WriteLine($"Request {sync} failed: 0x{code:X8} {error}");
                throw new ArgumentException($"Tarantool returns an error for request with id: {sync}, code: 0x{code:X8} and message: {error}. ");
            }
            return data;
        }

        private async Task<byte[]> ReadExactly(int count)
        {
            var result = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = await _stream.ReadAsync(result, read, count - read).ConfigureAwait(false);
                if (n == 0)
                    throw new EndOfStreamException("Tarantool closed the connection.");
                read += n;
            }
            return result;
        }

        public void Dispose()
        {
            _stream.Dispose();
            _client.Dispose();
        }
    }
}
