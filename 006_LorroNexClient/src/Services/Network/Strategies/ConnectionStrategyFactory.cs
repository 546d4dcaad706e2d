namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Holds the connection strategies and hands them out in priority order.
/// </summary>
public class ConnectionStrategyFactory
{
    private readonly List<IConnectionStrategy> _strategies;

    public ConnectionStrategyFactory(IEnumerable<IConnectionStrategy> strategies)
    {
        // Sorted once; OrderBy is stable, so equal priorities keep registration order.
        _strategies = strategies.OrderBy(s => s.Priority).ToList();
    }

    /// <summary>Strategies that can currently be used, lowest priority value first.</summary>
    public IEnumerable<IConnectionStrategy> GetAvailableStrategies()
        => _strategies.Where(s => s.IsAvailable).ToList();

    /// <summary>The strategy with this name (case-insensitive), or null.</summary>
    public IConnectionStrategy? GetStrategyByName(string name)
        => _strategies.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
}
