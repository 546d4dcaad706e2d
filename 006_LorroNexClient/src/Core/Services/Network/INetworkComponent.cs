namespace LorroNex.Client.Core.Services.Network;

/// <summary>
/// Network component state
/// </summary>
public enum ComponentState
{
    /// <summary>
    /// Component not initialized
    /// </summary>
    Uninitialized,

    /// <summary>
    /// Component is initializing
    /// </summary>
    Initializing,

    /// <summary>
    /// Component initialized and ready
    /// </summary>
    Initialized,

    /// <summary>
    /// Component is starting
    /// </summary>
    Starting,

    /// <summary>
    /// Component is running
    /// </summary>
    Running,

    /// <summary>
    /// Component is stopping
    /// </summary>
    Stopping,

    /// <summary>
    /// Component stopped
    /// </summary>
    Stopped,

    /// <summary>
    /// Component encountered an error
    /// </summary>
    Error
}

/// <summary>
/// Base interface for all network components
/// </summary>
public interface INetworkComponent
{
    /// <summary>
    /// Component name for logging and diagnostics
    /// </summary>
    string ComponentName { get; }

    /// <summary>
    /// Whether the component is initialized
    /// </summary>
    bool IsInitialized { get; }

    /// <summary>
    /// Whether the component is running
    /// </summary>
    bool IsRunning { get; }

    /// <summary>
    /// Initialize the component
    /// </summary>
    Task InitializeAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Start the component
    /// </summary>
    Task StartAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Stop the component
    /// </summary>
    Task StopAsync(CancellationToken cancellationToken = default);
}
