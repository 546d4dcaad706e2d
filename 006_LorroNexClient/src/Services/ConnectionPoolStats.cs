/*
 * Plain data snapshot of the DERP connection pool: connection counts, use totals and the creation
 * times of its oldest and newest connections. No logic.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// Snapshot of the DERP connection pool.
/// </summary>
public class ConnectionPoolStats
{
    public int TotalConnections { get; set; }
    public int MaxConnections { get; set; }
    public int ActiveConnections { get; set; }
    public int IdleConnections { get; set; }
    public long TotalUseCount { get; set; }
    public double AverageUseCount { get; set; }
    public DateTime? OldestConnection { get; set; }
    public DateTime? NewestConnection { get; set; }
}
