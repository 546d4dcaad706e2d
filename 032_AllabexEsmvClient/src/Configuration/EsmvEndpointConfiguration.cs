/*
 * Endpoint settings for ESMV: the base address, the transfer and message-polling paths, and the
 * signing URL and timeout.
 */
namespace Allabex.Esmv.Client.Configuration
{
    public class EsmvEndpointConfiguration
    {
        public string BaseUrl { get; set; }

        public string TransferDocumentPath { get; set; }

        public string GetMessagesPath { get; set; }

        public string SignUrl { get; set; }

        public int SignTimeout { get; set; }
    }
}
