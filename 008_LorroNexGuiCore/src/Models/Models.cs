/*
 * Enumerations shared by the GUI for connection states, navigable pages and network-check results.
 * Values are implicit, numbered from zero in declaration order, so inserting a member shifts every
 * later number.
 */
namespace LorroNex.Gui.Core.Models;

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    Error,
    Pending,
    Rejected,
    Disabled,
    Deleted,
    Reconnecting,
    Fallback,
    Blocked
}

public enum NavigationPage
{
    Dashboard,
    Peers,
    Nodes,
    Dns,
    Traffic,
    Logs,
    Acl,
    Config,
    Diagnostics,
    NetworkCheck,
    AiAssistant,
    Settings,
    AdvancedNetwork,
    Login,
    NetworkSelection
}

public enum NetworkCheckState
{
    Pending, Running, Ok, Warning, Fail, Info
}
