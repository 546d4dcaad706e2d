namespace LorroNex.Client.Services;

/// <summary>
/// Holds the DERP client the node manager is currently using, so that process-wide
/// consumers (the metrics exporter) can read it.
/// </summary>
public static class ActiveDerpClientRegistry
{
    private static volatile IDerpClient? _active;

    public static IDerpClient? Active
    {
        get => _active;
        set => _active = value;
    }
}
