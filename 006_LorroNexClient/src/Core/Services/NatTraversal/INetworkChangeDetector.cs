namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Network change event types
/// </summary>
public enum NetworkChangeType
{
    /// <summary>
    /// AddressChanged is 0, the default value of an unset NetworkChangeType.
    /// </summary>
    AddressChanged,
    InterfaceUp,
    InterfaceDown,
    GatewayChanged,
    ConnectivityChanged
}

/// <summary>
/// Network change detector service
/// Monitors network state changes to trigger address re-acquisition and hole punching
/// </summary>
public interface INetworkChangeDetector
{
    event EventHandler<NetworkChangedEventArgs>? NetworkChanged;

    NetworkChangeInfo GetCurrentState();

    void StartMonitoring();

    void StopMonitoring();

    /// <summary>
    /// Lets code outside the detector report a change. The source may be null.
    /// </summary>
    void ReportExternalChange(string? source = null);
}
