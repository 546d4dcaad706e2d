/*
 * Runs a Tarantool server for the lifetime of a test class. The constructor makes a fresh
 * temporary directory, picks a free loopback port and writes an init script with both filled in.
 * It then starts tarantool there and blocks until the server sends its greeting, after which
 * ConnectionString points at the user the script creates. Dispose kills the process and deletes
 * the directory, and a failed start disposes before it throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CacheManager.Tarantool.Tests
{
    /// <summary>
    /// A Tarantool server (Debian package 'tarantool') on 127.0.0.1 and a free port, with its own
    /// temporary data directory; it has a user 'cache' and the expiry procedure the handle starts.
    /// </summary>
    public sealed class TarantoolServer : IDisposable
    {
        /// <summary>
        /// The %PORT% and %DIR% placeholders are replaced in the constructor. The daemon deletes an
        /// item once its stored time plus its timeout is at or before now: an item stored at 1000
        /// ms with a 1000 ms timeout goes on the first tick at or after 2000 ms. Keys are gathered
        /// during the scan and deleted afterwards, and the loop ends once the space is dropped.
        /// </summary>
        private const string InitScript = @"
local fiber = require('fiber')
box.cfg{listen = '127.0.0.1:%PORT%', work_dir = '%DIR%', log = 'tarantool.log'}
box.schema.user.create('cache', {password = 'secret'})
box.schema.user.grant('cache', 'read,write,execute,create,drop,alter', 'universe')

-- Expiry daemon of one space, started once per space: every 100 ms it deletes the items whose
-- sliding (2) or absolute (3) timeout has passed. Tuple: key, value, type, mode, timeout ms, time ms.
local daemons = {}
function safe_start_expd(space_id)
    if daemons[space_id] ~= nil then return end
    daemons[space_id] = fiber.create(function()
        while box.space[space_id] ~= nil do
            fiber.sleep(0.1)
            local now = fiber.time() * 1000
            local expired = {}
            for _, t in box.space[space_id]:pairs() do
                if (t[4] == 2 or t[4] == 3) and t[6] + t[5] <= now then
                    table.insert(expired, t[1])
                end
            end
            for _, key in ipairs(expired) do box.space[space_id]:delete(key) end
        end
    end)
end
";

        private readonly Process _process;
        private readonly string _directory;

        public TarantoolServer()
        {
            _directory = Path.Combine(Path.GetTempPath(), "tarantool-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_directory);
            var port = FreePort();
            File.WriteAllText(Path.Combine(_directory, "init.lua"),
                InitScript.Replace("%PORT%", port.ToString()).Replace("%DIR%", _directory));
            ConnectionString = $"cache:secret@127.0.0.1:{port}";

            try
            {
                // UseShellExecute false starts the executable directly with WorkingDirectory set,
                // so the relative init.lua and the log file resolve inside the temporary
                // directory.
                _process = Process.Start(new ProcessStartInfo("tarantool", "init.lua")
                {
                    WorkingDirectory = _directory,
                    UseShellExecute = false
                });
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Cannot start 'tarantool' (apt-get install tarantool).", ex);
            }

            WaitForGreeting(port);
        }

        public string ConnectionString { get; }

        /// <summary>
        /// A SocketException is retried every 100 ms only while the 20 s deadline holds and the
        /// process is alive; otherwise the general catch reports the server log.
        /// </summary>
        private void WaitForGreeting(int port)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (true)
            {
                try
                {
                    using var client = new TcpClient();
                    client.Connect(IPAddress.Loopback, port);
                    // Tarantool writes a greeting on connect, so any bytes read mean it accepts
                    // clients.
                    if (client.GetStream().Read(new byte[128], 0, 128) > 0)
                        return;
                }
                catch (SocketException) when (DateTime.UtcNow < deadline && !_process.HasExited)
                {
                }
                catch (Exception ex)
                {
                    var logFile = Path.Combine(_directory, "tarantool.log");
                    var log = File.Exists(logFile) ? File.ReadAllText(logFile) : ex.Message;
                    // A constructor that throws leaves no object for xUnit to dispose, so the
                    // process and directory are cleaned up here.
                    Dispose();
                    throw new InvalidOperationException("Tarantool did not start: " + log, ex);
                }
                Thread.Sleep(100);
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Process.Start can return null, hence the null checks.
            if (_process != null && !_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
            _process?.Dispose();
            try
            {
                // An IOException while deleting is ignored, so leftover files never fail teardown.
                Directory.Delete(_directory, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
