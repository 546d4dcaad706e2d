/*
 * Per-target flags that choose whether documents and messages are signed.
 */
namespace Allabex.Esmv.Client.Configuration
{
    public class TargetIdConfiguration
    {
        public string Id { get; set; }

        public bool SignDocument { get; set; }

        public bool SignMessage { get; set; }
    }
}
