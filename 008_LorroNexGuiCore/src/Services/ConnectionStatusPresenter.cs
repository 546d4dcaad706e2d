using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Shared.Models.Common;

namespace LorroNex.Gui.Core.Services;

/// <summary>Maps a connection state to the shell's busy flags, its status text and the dashboard.</summary>
public static class ConnectionStatusPresenter
{
    /// <summary>
    /// Connecting while the service connects or reconnects, unless the node waits for approval;
    /// Disconnecting while it tears the tunnel down.
    /// </summary>
    public static (bool IsConnecting, bool IsDisconnecting) MapTransitionFlags(
        ConnectionState state, bool isWaitingForApproval, NodeRegistrationStatus registration)
    {
        var waiting = isWaitingForApproval || registration == NodeRegistrationStatus.Pending;
        return (state is ConnectionState.Connecting or ConnectionState.Reconnecting && !waiting,
            state == ConnectionState.Disconnecting);
    }

    /// <summary>The status bar text; an Error state shows the service's message when it has one.</summary>
    public static string MapStatusText(ConnectionState state, string? errorMessage)
    {
        var loc = LocalizationService.Instance;
        return state switch
        {
            ConnectionState.Connected or ConnectionState.Fallback => loc.T("Status_Connected"),
            ConnectionState.Connecting or ConnectionState.Reconnecting => loc.T("Status_Connecting"),
            ConnectionState.Disconnecting => loc.T("Status_Disconnecting"),
            ConnectionState.Pending => loc.T("Status_PendingApproval"),
            ConnectionState.Rejected => loc.T("Status_RegistrationRejected"),
            ConnectionState.Error or ConnectionState.Blocked => string.IsNullOrWhiteSpace(errorMessage)
                ? loc.T("Status_ConnectionFailed")
                : errorMessage,
            _ => loc.T("Status_Disconnected")
        };
    }

    /// <summary>
    /// Shows the snapshot on the dashboard; node id and virtual IP from a register response win
    /// over the snapshot's while the registration is not rejected.
    /// </summary>
    public static void ApplyToDashboard(DashboardViewModel dashboard, ConnectionStatusInfo status, NodeRegistrationStatus registration,
        string? overrideNodeId = null, string? overrideVirtualIp = null)
    {
        dashboard.UpdateConnectionStatus(status);
        if (registration != NodeRegistrationStatus.Rejected
            && (!string.IsNullOrWhiteSpace(overrideNodeId) || !string.IsNullOrWhiteSpace(overrideVirtualIp)))
        {
            dashboard.SetAssignedConnectionInfo(overrideNodeId ?? status.NodeId, overrideVirtualIp ?? status.VirtualIp, status.VirtualIpv6 ?? string.Empty);
        }
    }
}
