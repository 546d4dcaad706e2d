namespace LorroNex.Client.Services.Network;

/// <summary>
/// Closed / Open / HalfOpen circuit breaker. Failures inside the time window open the
/// circuit; after the open duration a limited number of trial calls are let through, and
/// enough successes close it again while any failure re-opens it.
/// </summary>
public class CircuitBreaker
{
    private readonly object _lock = new();
    private readonly string _name;
    private readonly CircuitBreakerOptions _options;
    private readonly Queue<DateTime> _failures = new();
    private CircuitBreakerState _state = CircuitBreakerState.Closed;
    private DateTime _openedAt;
    private int _halfOpenAttempts;
    private int _halfOpenSuccesses;

    public CircuitBreaker(string name, CircuitBreakerOptions? options = null)
    {
        _name = name;
        _options = options ?? new CircuitBreakerOptions();
    }

    private TimeSpan OpenDuration => TimeSpan.FromSeconds(_options.CircuitBreakerDurationSeconds);

    /// <summary>
    /// True when a call may go ahead. Moves Open to HalfOpen once the open duration has passed
    /// and counts the trial calls made while half-open.
    /// </summary>
    public bool CanExecute()
    {
        lock (_lock)
        {
            var now = DateTime.UtcNow;
            if (_state == CircuitBreakerState.Open)
            {
                if (now - _openedAt < OpenDuration)
                    return false;
                _state = CircuitBreakerState.HalfOpen;
                _halfOpenAttempts = 0;
                _halfOpenSuccesses = 0;
            }

            if (_state == CircuitBreakerState.HalfOpen)
            {
                if (_halfOpenAttempts >= _options.HalfOpenMaxAttempts)
                    return false;
                _halfOpenAttempts++;
            }

            return true;
        }
    }

    public void RecordSuccess()
    {
        lock (_lock)
        {
            if (_state == CircuitBreakerState.HalfOpen)
            {
                _halfOpenSuccesses++;
                if (_halfOpenSuccesses >= _options.SuccessThreshold)
                {
                    _state = CircuitBreakerState.Closed;
                    _failures.Clear();
                }
                else
                {
                    // A success frees its trial slot for the next one.
                    _halfOpenAttempts = Math.Max(0, _halfOpenAttempts - 1);
                }
                return;
            }

            if (_state == CircuitBreakerState.Closed)
                _failures.Clear();
        }
    }

    public void RecordFailure()
    {
        lock (_lock)
        {
            var now = DateTime.UtcNow;
            if (_state == CircuitBreakerState.HalfOpen)
            {
                Open(now);
                return;
            }
            if (_state == CircuitBreakerState.Open)
                return;

            _failures.Enqueue(now);
            PruneFailures(now);
            if (_failures.Count >= _options.FailureThreshold)
                Open(now);
        }
    }

    public CircuitBreakerStatus GetStatus()
    {
        lock (_lock)
        {
            var now = DateTime.UtcNow;
            PruneFailures(now);
            var state = _state == CircuitBreakerState.Open && now - _openedAt >= OpenDuration
                ? CircuitBreakerState.HalfOpen
                : _state;
            return new CircuitBreakerStatus
            {
                State = state,
                FailureCount = _failures.Count
            };
        }
    }

    /// <summary>
    /// Time left before an open circuit allows a trial call; zero when not open.
    /// </summary>
    public TimeSpan GetRemainingOpenDuration()
    {
        lock (_lock)
        {
            if (_state != CircuitBreakerState.Open)
                return TimeSpan.Zero;
            var remaining = OpenDuration - (DateTime.UtcNow - _openedAt);
            return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
        }
    }

    private void Open(DateTime now)
    {
        _state = CircuitBreakerState.Open;
        _openedAt = now;
        _halfOpenAttempts = 0;
        _halfOpenSuccesses = 0;
        Serilog.Log.Warning("Circuit breaker {Name} opened for {Seconds}s", _name, _options.CircuitBreakerDurationSeconds);
    }

    private void PruneFailures(DateTime now)
    {
        var window = TimeSpan.FromSeconds(_options.TimeWindowSeconds);
        while (_failures.Count > 0 && now - _failures.Peek() > window)
            _failures.Dequeue();
    }
}
