namespace LorroNex.Service.Core.Services;

/// <summary>
/// Hands the service's own container to the controllers of the local API, whose web app has a
/// container of its own.
/// </summary>
public sealed class CliServiceAccessor
{
    public CliServiceAccessor(IServiceProvider services)
    {
        Services = services;
    }

    public IServiceProvider Services { get; }
}
