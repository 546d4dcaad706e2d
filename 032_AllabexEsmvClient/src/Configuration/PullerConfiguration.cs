/*
 * Settings for one queue puller. PullerBackgroundService replaces a zero PackSize or Interval with
 * the global Esmv value.
 */
namespace Allabex.Esmv.Client.Configuration
{
    public class PullerConfiguration
    {
        public string Name { get; set; }

        public int PackSize { get; set; } = 1;

        public int Interval { get; set; }

        public string DocumentType { get; set; }

        public string Queue { get; set; }

        public string[] SenderIds { get; set; }
    }
}
