using System;
using System.Threading;
using System.Threading.Tasks;
using LorroNex.Gui.Core.Models;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Runs a one-click network check in the client GUI terms (Windows-oriented in V1).
/// </summary>
public interface INetworkCheckService
{
    /// <summary>
    /// Executes the full check suite. Each <paramref name="onItemCompleted"/> invocation is marshaled by the
    /// caller, not by this service; the implementation may invoke it from any managed thread.
    /// </summary>
    Task RunAsync(Action<NetworkCheckItem> onItemCompleted, CancellationToken cancellationToken = default);
}
