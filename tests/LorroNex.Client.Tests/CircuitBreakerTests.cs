/*
 * Walks ProbeCircuitBreaker state for one node: four failures leave it closed and the fifth trips
 * it. Once tripped, probes are spaced out, and a success clears the failure streak.
 */
using LorroNex.Client.Services;

namespace LorroNex.Client.Tests;

public class CircuitBreakerTests
{
    [Fact]
    public void Probe_breaker_trips_on_fifth_failure_and_throttles_probes()
    {
        var pb = new ProbeCircuitBreaker();
        var now = DateTime.UtcNow;
        for (var i = 0; i < 4; i++) Assert.False(pb.RecordFailure("n1"));
        Assert.True(pb.TryAcquireProbe("n1", now));
        Assert.True(pb.RecordFailure("n1"));
        Assert.True(pb.IsTripped("n1"));
        Assert.False(pb.TryAcquireProbe("n1", now));
        // A probe is allowed 121 s after the refused one; one second later it is refused again.
        Assert.True(pb.TryAcquireProbe("n1", now + TimeSpan.FromSeconds(121)));
        Assert.False(pb.TryAcquireProbe("n1", now + TimeSpan.FromSeconds(122)));
        pb.ResetProbeSchedule();
        Assert.True(pb.TryAcquireProbe("n1", now));
        pb.RecordSuccess("n1");
        Assert.Equal(0, pb.GetFailureStreak("n1"));
    }
}
