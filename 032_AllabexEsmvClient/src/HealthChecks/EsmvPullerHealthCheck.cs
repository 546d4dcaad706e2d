/*
 * Reports a health status held in a settable property. The status starts Healthy, is lowered by
 * Degrade or set directly by the pullers, and is returned unchanged by CheckHealthAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Diagnostics.HealthChecks;

namespace Allabex.Esmv.Client.HealthChecks
{
    public class EsmvPullerHealthCheck : IHealthCheck
    {
        public const string HEALTHCHECK_NAME = "EsmvPullerHealthCheck";

        private const int m_errorLimit = 3;

        public void Degrade(int consecutiveErrors = 0)
        {
            // HealthStatus orders Unhealthy below Degraded below Healthy, so this method can only
            // move the status down. For example, 4 errors exceed the limit of 3 and give
            // Unhealthy, while 3 or fewer give Degraded.
            HealthStatus severity = consecutiveErrors > m_errorLimit ? HealthStatus.Unhealthy : HealthStatus.Degraded;
            if (severity < HealthStatus) 
                HealthStatus = severity;
        }

        public Task<HealthCheckResult> CheckHealthAsync(HealthCheckContext context, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(new HealthCheckResult(HealthStatus));
        }

        public HealthStatus HealthStatus { get; set; } = HealthStatus.Healthy; 
    }
}
