using System.Net.Sockets;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Network;

namespace LorroNex.Client.Tests;

public class CircuitBreakerTests
{
    [Fact]
    public void Circuit_opens_at_threshold_and_closes_after_half_open_successes()
    {
        var open = new CircuitBreaker("t", new CircuitBreakerOptions { FailureThreshold = 3, CircuitBreakerDurationSeconds = 60 });
        open.RecordFailure();
        open.RecordFailure();
        Assert.True(open.CanExecute());
        open.RecordFailure();
        Assert.False(open.CanExecute());
        Assert.Equal(CircuitBreakerState.Open, open.GetStatus().State);
        Assert.True(open.GetRemainingOpenDuration() > TimeSpan.FromSeconds(50));

        // Zero open duration: the next call is a half-open trial; two successes close it.
        var cb = new CircuitBreaker("t", new CircuitBreakerOptions { FailureThreshold = 1, CircuitBreakerDurationSeconds = 0, SuccessThreshold = 2 });
        cb.RecordFailure();
        Assert.True(cb.CanExecute());
        cb.RecordSuccess();
        Assert.Equal(CircuitBreakerState.HalfOpen, cb.GetStatus().State);
        Assert.True(cb.CanExecute());
        cb.RecordSuccess();
        Assert.Equal(CircuitBreakerState.Closed, cb.GetStatus().State);
    }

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
        Assert.True(pb.TryAcquireProbe("n1", now + TimeSpan.FromSeconds(121)));
        Assert.False(pb.TryAcquireProbe("n1", now + TimeSpan.FromSeconds(122)));
        pb.ResetProbeSchedule();
        Assert.True(pb.TryAcquireProbe("n1", now));
        pb.RecordSuccess("n1");
        Assert.Equal(0, pb.GetFailureStreak("n1"));
    }

    [Fact]
    public void Address_family_switches_after_three_failures_on_current_family()
    {
        var selector = new AddressFamilySelector();
        var local = new List<LorroNex.Shared.Models.IceCandidate> { new() { Address = "192.168.1.2", Port = 1 }, new() { Address = "2001:db8::2", Port = 1 } };
        var remote = new List<LorroNex.Shared.Models.IceCandidate> { new() { Address = "198.51.100.7", Port = 1 }, new() { Address = "2001:db8::7", Port = 1 } };
        AddressFamilySwitchEventArgs? switched = null;
        selector.FamilyChanged += (_, e) => switched = e;

        Assert.Equal(AddressFamily.InterNetworkV6, selector.SelectBestFamily("p", local, remote));
        for (var i = 0; i < 3; i++)
            selector.RecordConnectionResult("p", AddressFamily.InterNetworkV6, false, 0);

        Assert.Equal(AddressFamily.InterNetwork, selector.GetCurrentFamily("p"));
        Assert.Equal(AddressFamily.InterNetworkV6, switched!.OldFamily);
        Assert.Equal(AddressFamily.InterNetwork, selector.SelectBestFamily("p", local, remote));
    }
}
