/*
 * Holds the bound "Esmv" settings section: the global on/off switch, endpoint paths, default
 * polling interval and batch size, the local system id, per-target signing flags and the list of
 * pullers. The interval bounds are applied by Utils.ResolveInterval when it computes each wait.
 */
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;

namespace Allabex.Esmv.Client.Configuration
{
    public class EsmvConfiguration
    {
        public const string NAME = "Esmv";

        // in seconds
        public const int MIN_INTERVAL_SEC = 30;
        // in seconds
        public const int MAX_INTERVAL_SEC = 1800;

        // in count
        public const int MIN_PACK_SIZE = 1;
        // in count
        public const int MAX_PACK_SIZE = 1000;

        public bool Enabled { get; set; } = false;

        public EsmvEndpointConfiguration Paths { get; init; } = new EsmvEndpointConfiguration();

        public int Interval { get; set; }

        public int PackSize { get; set; }

        public string SystemId { get; set; }

        public TargetIdConfiguration[] TargetIds { get; set; }

        public PullerConfiguration[] Pullers { get; set; }
    }

    internal class ConfigurationValidator : IValidateOptions<EsmvConfiguration>
    {
        private readonly ILogger<ConfigurationValidator> m_logger;

        public ConfigurationValidator(ILogger<ConfigurationValidator> logger)
        {
            m_logger = logger;
        }

        public ValidateOptionsResult Validate(string? name, EsmvConfiguration options)
        {
            // Returns success for every name and every options value, so no setting in this
            // section is rejected here.
            return ValidateOptionsResult.Success;
        }
    }
}
