/*
 * Gives network components a shared initialize, start and stop lifecycle. The public async methods
 * check state, log, and call the protected OnInitialize, OnStart and OnStop hooks, which derived
 * classes override. Calls must go initialize then start: starting first throws, while repeating
 * initialize or start, or stopping when not running, only logs a warning. IsInitialized and
 * IsRunning change only after the matching hook returns, and a hook's exception is logged and
 * rethrown. Dispose stops a running component synchronously before marking it disposed.
 */
using Serilog;

namespace LorroNex.Client.Core.Services.Network;

/// <summary>
/// Base implementation for network components with common functionality
/// </summary>
public abstract class NetworkComponentBase : INetworkComponent
{
    protected readonly ILogger Logger;
    private bool _disposed;
    
    public abstract string ComponentName { get; }
    public bool IsInitialized { get; protected set; }
    public bool IsRunning { get; protected set; }
    
    protected NetworkComponentBase()
    {
        // ForContext(GetType()) uses the runtime type, so log events from a subclass carry the
        // derived class as their source context rather than this base class.
        Logger = Log.ForContext(GetType());
    }
    
    /// <summary>
    /// Initialize the component
    /// </summary>
    public virtual Task InitializeAsync(CancellationToken cancellationToken = default)
    {
        if (IsInitialized)
        {
            Logger.Warning("{ComponentName} is already initialized", ComponentName);
            return Task.CompletedTask;
        }
        
        Logger.Information("Initializing {ComponentName}...", ComponentName);
        
        try
        {
            OnInitialize();
            // Set only after OnInitialize returns, so a hook that throws leaves the flag false and
            // a later call runs the hook again.
            IsInitialized = true;
            Logger.Information("{ComponentName} initialized successfully", ComponentName);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Failed to initialize {ComponentName}", ComponentName);
            throw;
        }

        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Called during initialization - override in derived classes
    /// </summary>
    protected virtual void OnInitialize()
    {
    }
    
    /// <summary>
    /// Start the component
    /// </summary>
    public virtual Task StartAsync(CancellationToken cancellationToken = default)
    {
        // StopAsync does not clear IsInitialized, so a stopped component can be started again
        // without being initialized again.
        if (!IsInitialized)
        {
            throw new InvalidOperationException($"{ComponentName} must be initialized before starting");
        }
        
        if (IsRunning)
        {
            Logger.Warning("{ComponentName} is already running", ComponentName);
            return Task.CompletedTask;
        }
        
        Logger.Information("Starting {ComponentName}...", ComponentName);
        
        try
        {
            OnStart();
            IsRunning = true;
            Logger.Information("{ComponentName} started successfully", ComponentName);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Failed to start {ComponentName}", ComponentName);
            throw;
        }

        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Called during start - override in derived classes
    /// </summary>
    protected virtual void OnStart()
    {
    }
    
    /// <summary>
    /// Stop the component
    /// </summary>
    public virtual Task StopAsync(CancellationToken cancellationToken = default)
    {
        if (!IsRunning)
        {
            Logger.Warning("{ComponentName} is not running", ComponentName);
            return Task.CompletedTask;
        }
        
        Logger.Information("Stopping {ComponentName}...", ComponentName);
        
        try
        {
            OnStop();
            // If OnStop throws, IsRunning stays true, which lets Dispose attempt the stop again.
            IsRunning = false;
            Logger.Information("{ComponentName} stopped successfully", ComponentName);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error stopping {ComponentName}", ComponentName);
            throw;
        }

        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Called during stop - override in derived classes
    /// </summary>
    protected virtual void OnStop()
    {
    }
    
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
        {
            return;
        }
        
        if (disposing)
        {
            if (IsRunning)
            {
                try
                {
                    // Blocks until StopAsync, possibly overridden, completes; a failure is logged
                    // instead of escaping Dispose.
                    StopAsync().GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error stopping {ComponentName} during disposal", ComponentName);
                }
            }
        }
        
        // Set even when the stop failed, so any later Dispose call returns at once without
        // retrying.
        _disposed = true;
    }
}
