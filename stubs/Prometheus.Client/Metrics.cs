// Stand-in for the Prometheus.Client package (not served): the registry, factory, counter and
// gauge members that LorroNex.Client's PrometheusMetricsService calls. Each call is handed on to
// prometheus-net (namespace Prometheus), which keeps the values and can export them.

namespace Prometheus.Client;

/// <summary>A private set of metrics.</summary>
public interface ICollectorRegistry
{
}

public sealed class CollectorRegistry : ICollectorRegistry
{
    internal global::Prometheus.CollectorRegistry Inner { get; } = global::Prometheus.Metrics.NewCustomRegistry();
}

/// <summary>Creates metrics in one registry.</summary>
public interface IMetricFactory
{
    ICounter CreateCounter(string name, string help);
    IGauge CreateGauge(string name, string help);
}

public sealed class MetricFactory : IMetricFactory
{
    private readonly global::Prometheus.IMetricFactory _inner;

    public MetricFactory(ICollectorRegistry registry)
    {
        var inner = registry is CollectorRegistry own
            ? own.Inner
            : throw new ArgumentException("registry must be a Prometheus.Client.CollectorRegistry", nameof(registry));
        _inner = global::Prometheus.Metrics.WithCustomRegistry(inner);
    }

    public ICounter CreateCounter(string name, string help) => new Counter(_inner.CreateCounter(name, help));

    public IGauge CreateGauge(string name, string help) => new Gauge(_inner.CreateGauge(name, help));

    private sealed class Counter : ICounter
    {
        private readonly global::Prometheus.Counter _inner;
        public Counter(global::Prometheus.Counter inner) => _inner = inner;
        public void Inc() => _inner.Inc();
        public void Inc(double increment) => _inner.Inc(increment);
    }

    private sealed class Gauge : IGauge
    {
        private readonly global::Prometheus.Gauge _inner;
        public Gauge(global::Prometheus.Gauge inner) => _inner = inner;
        public void Set(double value) => _inner.Set(value);
    }
}

/// <summary>A value that only goes up.</summary>
public interface ICounter
{
    void Inc();
    void Inc(double increment);
}

/// <summary>A value that is set.</summary>
public interface IGauge
{
    void Set(double value);
}
