/*
 * Drives a Wintun adapter as a TUN device. Start opens the adapter by name or creates it, starts a
 * session and sets the MTU. Reads and writes then move whole IP packets through that session, and
 * Stop ends the session and closes the adapter. The adapter and session handles and the read wait
 * handle are shared state guarded by one lock, so a restart or stop never runs in the middle of a
 * receive or send. Addresses and routes are set by netsh calls made outside the lock.
 */
namespace WireGuard.NET.Tun;

using System.ComponentModel;
using System.Net;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

/// <summary>
/// Windows TUN device over wintun.dll (which must lie beside the program). The adapter is opened
/// or created by name; packets move through a Wintun session. MTU, addresses and routes are set
/// with netsh.
/// </summary>
public sealed class WindowsWintunDevice : ITunDevice
{
    private const string TunnelType = "WireGuard.NET";
    /// <summary>
    /// Ring capacity in bytes handed to WintunStartSession: 0x400000 is 4 MiB.
    /// </summary>
    private const uint SessionCapacity = 0x400000;
    private const int ERROR_FILE_NOT_FOUND = 2;
    private const int ERROR_HANDLE_EOF = 38;
    private const int ERROR_NO_MORE_ITEMS = 259;

    /// <summary>
    /// When null, a newly created adapter gets no caller-chosen GUID. An existing adapter found by
    /// name is used whatever its GUID.
    /// </summary>
    private readonly Guid? _requestedGuid;
    /// <summary>
    /// Guards _adapter, _session and _readWait; every native call on a session runs while holding
    /// it.
    /// </summary>
    private readonly object _lock = new();
    private nint _adapter;
    private nint _session;
    private WaitHandle? _readWait;
    /// <summary>
    /// The IPv6 address added last, kept so the next SetAddressIPv6 can delete it first; only one
    /// address is tracked.
    /// </summary>
    private string? _addressV6;

    public string Name { get; }
    public int Mtu { get; } = 1420;

    public WindowsWintunDevice(string name, Guid? requestedGuid)
    {
        Name = name;
        _requestedGuid = requestedGuid;
    }

    public void Start()
    {
        lock (_lock)
        {
            // With a session already running, Start returns here and does nothing, and the MTU is
            // not set again.
            if (_session != 0) return;
            try
            {
                if (_adapter == 0)
                {
                    _adapter = WintunOpenAdapter(Name);
                    if (_adapter == 0)
                    {
                        // Guid.Empty only gives the variable a value; the GUID is passed only when
                        // one was requested.
                        var guid = _requestedGuid ?? Guid.Empty;
                        _adapter = _requestedGuid.HasValue
                            ? WintunCreateAdapter(Name, TunnelType, ref guid)
                            : WintunCreateAdapter(Name, TunnelType, 0);
                    }
                    // GetLastWin32Error reads the error of the native call that failed last, which
                    // is the create when the open also failed.
                    if (_adapter == 0)
                        throw new Win32Exception(Marshal.GetLastWin32Error(), $"Cannot create Wintun adapter {Name}");
                }
            }
            catch (DllNotFoundException ex)
            {
                // A missing wintun.dll shows up at the first P/Invoke and is rethrown as a
                // Win32Exception with the file-not-found code.
                throw new Win32Exception(ERROR_FILE_NOT_FOUND, "wintun.dll not found: " + ex.Message);
            }

            if (!StartSessionLocked())
                throw new Win32Exception(Marshal.GetLastWin32Error(), $"Cannot start Wintun session on {Name}");
        }
        // Runs after the lock is released, so the netsh process does not hold up readers and
        // writers.
        TunNative.Run("netsh", "interface", "ipv4", "set", "subinterface", Name, $"mtu={Mtu}", "store=active");
    }

    /// <summary>
    /// Ends the current session and starts a new one on the same adapter, e.g. after the adapter
    /// was disabled and enabled again. Returns false when no new session could be started.
    /// </summary>
    public bool RestartSession()
    {
        lock (_lock)
        {
            if (_adapter == 0) return false;
            // The adapter stays open; only the session and its read wait handle are replaced.
            EndSessionLocked();
            return StartSessionLocked();
        }
    }

    public void Stop()
    {
        lock (_lock)
        {
            // The session is ended before its adapter is closed. A second Stop does nothing, since
            // both steps check for zero.
            EndSessionLocked();
            if (_adapter != 0)
            {
                WintunCloseAdapter(_adapter);
                _adapter = 0;
            }
        }
    }

    private bool StartSessionLocked()
    {
        _session = WintunStartSession(_adapter, SessionCapacity);
        if (_session == 0) return false;
        // A new wrapper is made for each session, since each session has its own read event.
        _readWait = new NativeWaitHandle(WintunGetReadWaitEvent(_session));
        return true;
    }

    private void EndSessionLocked()
    {
        if (_session == 0) return;
        WintunEndSession(_session);
        _session = 0;
        // With _readWait cleared, a reader that loops again skips the wait and hits the
        // closed-session check.
        _readWait = null;
    }

    public Task<byte[]> ReadPacketAsync(CancellationToken cancellationToken = default)
    {
        return Task.Run(() =>
        {
            while (true)
            {
                cancellationToken.ThrowIfCancellationRequested();
                WaitHandle? readWait;
                lock (_lock)
                {
                    if (_session == 0)
                        throw new TunDeviceStoppedException($"Wintun session on {Name} is closed");
                    // Polls without blocking. The lock covers only this receive and the copy, and
                    // the packet goes back to the session before the lock is left.
                    var packet = WintunReceivePacket(_session, out var size);
                    if (packet != 0)
                    {
                        var data = new byte[size];
                        // The bytes are copied out because the buffer belongs to the session ring
                        // and is handed back by the release call.
                        Marshal.Copy(packet, data, 0, (int)size);
                        WintunReleaseReceivePacket(_session, packet);
                        return data;
                    }
                    // ERROR_HANDLE_EOF means the adapter is going away, while ERROR_NO_MORE_ITEMS
                    // only means the ring is empty and the loop should wait.
                    var error = Marshal.GetLastWin32Error();
                    if (error == ERROR_HANDLE_EOF)
                        throw new TunDeviceStoppedException($"Wintun adapter {Name} went down");
                    if (error != ERROR_NO_MORE_ITEMS)
                        throw new Win32Exception(error, $"WintunReceivePacket failed on {Name}");
                    readWait = _readWait;
                }
                // The wait happens outside the lock so writers and Stop can proceed. The 100 ms
                // timeout bounds how long a replaced or ended session goes unnoticed, and the
                // token's handle wakes the wait on cancellation.
                if (readWait != null)
                    WaitHandle.WaitAny(new[] { readWait, cancellationToken.WaitHandle }, 100);
            }
        }, cancellationToken);
    }

    /// <summary>
    /// Sends synchronously under the lock and returns a completed task. A closed session raises
    /// ObjectDisposedException here, where the read path raises TunDeviceStoppedException.
    /// </summary>
    public Task WritePacketAsync(byte[] packet, CancellationToken cancellationToken = default)
    {
        lock (_lock)
        {
            if (_session == 0)
                throw new ObjectDisposedException(Name, $"Wintun session on {Name} is closed");
            // A null buffer with ERROR_HANDLE_EOF means the adapter is going down; any other code
            // surfaces as a Win32Exception.
            var buffer = WintunAllocateSendPacket(_session, (uint)packet.Length);
            if (buffer == 0)
            {
                var error = Marshal.GetLastWin32Error();
                if (error == ERROR_HANDLE_EOF)
                    throw new TunDeviceStoppedException($"Wintun adapter {Name} went down");
                throw new Win32Exception(error, $"WintunAllocateSendPacket failed on {Name}");
            }
            Marshal.Copy(packet, 0, buffer, packet.Length);
            WintunSendPacket(_session, buffer);
        }
        return Task.CompletedTask;
    }

    public void SetAddress(string address, int prefixLength)
    {
        // C# masks a uint shift count to five bits, so shifting by 32 for prefix 0 would leave all
        // ones; that is why prefix 0 is handled on its own. For example, prefix 24 gives
        // 0xFFFFFF00.
        var mask = prefixLength == 0 ? 0u : uint.MaxValue << (32 - prefixLength);
        var maskText = new IPAddress(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)mask))).ToString();
        TunNative.Run("netsh", "interface", "ipv4", "set", "address", $"name={Name}", "source=static",
            $"address={address}", $"mask={maskText}", "gateway=none", "store=active");
    }

    public void SetAddressIPv6(string address, int prefixLength)
    {
        if (_addressV6 != null)
        {
            // A failed delete, surfacing as InvalidOperationException, is ignored so that the new
            // address is still added.
            try { TunNative.Run("netsh", "interface", "ipv6", "delete", "address", $"interface={Name}", $"address={_addressV6}", "store=active"); }
            catch (InvalidOperationException) { }
        }
        TunNative.Run("netsh", "interface", "ipv6", "add", "address", $"interface={Name}", $"address={address}/{prefixLength}", "store=active");
        _addressV6 = address;
    }

    public void AddRoute(string cidrDestination, string? gateway = null)
    {
        var family = cidrDestination.Contains(':') ? "ipv6" : "ipv4";
        var args = new List<string> { "interface", family, "add", "route", $"prefix={cidrDestination}", $"interface={Name}" };
        // Without a gateway, no nexthop argument is passed.
        if (gateway != null) args.Add($"nexthop={gateway}");
        args.Add("store=active");
        TunNative.Run("netsh", args.ToArray());
    }

    public void DeleteRoute(string cidrDestination)
    {
        var family = cidrDestination.Contains(':') ? "ipv6" : "ipv4";
        TunNative.Run("netsh", "interface", family, "delete", "route", $"prefix={cidrDestination}", $"interface={Name}", "store=active");
    }

    public void Dispose()
    {
        // Disposing is the same as Stop; addresses and routes set through netsh are not removed.
        Stop();
    }

    private sealed class NativeWaitHandle : WaitHandle
    {
        // The event belongs to the Wintun session, which closes it.
        public NativeWaitHandle(nint handle) => SafeWaitHandle = new SafeWaitHandle(handle, ownsHandle: false);
    }

    /// <summary>
    /// Passes a pointer to the requested GUID; the nint overload below passes 0 as a null pointer
    /// instead.
    /// </summary>
    [DllImport("wintun.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern nint WintunCreateAdapter(string name, string tunnelType, ref Guid requestedGuid);

    [DllImport("wintun.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern nint WintunCreateAdapter(string name, string tunnelType, nint requestedGuid);

    [DllImport("wintun.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern nint WintunOpenAdapter(string name);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern void WintunCloseAdapter(nint adapter);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern nint WintunStartSession(nint adapter, uint capacity);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern void WintunEndSession(nint session);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern nint WintunGetReadWaitEvent(nint session);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern nint WintunReceivePacket(nint session, out uint packetSize);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern void WintunReleaseReceivePacket(nint session, nint packet);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern nint WintunAllocateSendPacket(nint session, uint packetSize);

    [DllImport("wintun.dll", SetLastError = true)]
    private static extern void WintunSendPacket(nint session, nint packet);
}
