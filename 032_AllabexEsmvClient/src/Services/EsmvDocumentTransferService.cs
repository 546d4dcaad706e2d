/*
 * Turns each exchange-service call into a POST through the shared EsmvHttpClient. The address is
 * built from the configured base URL and the operation's path. Each call returns the client's
 * response wrapper, typed with that operation's reply message and ESMVFault, so callers can check
 * for both a reply and a service fault.
 */
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Clients;
using Allabex.Esmv.Client.Configuration;
using Microsoft.Extensions.Options;

namespace Allabex.Esmv.Client.Services
{
    /// <summary>
    /// Calls the operations of the exchange service through EsmvHttpClient: getMessages and
    /// ackMessages at BaseUrl + GetMessagesPath, transferDocument at BaseUrl + TransferDocumentPath,
    /// with the SOAP actions the service contracts name.
    /// </summary>
    public class EsmvDocumentTransferService
    {
        /// <summary>
        /// The SOAP action is the only thing that tells getMessages and ackMessages apart, since
        /// both post to the same address.
        /// </summary>
        private const string GET_MESSAGES_ACTION = "getMessages";
        private const string ACK_MESSAGES_ACTION = "ackMessages";
        private const string TRANSFER_DOCUMENT_ACTION = "transferDocument";

        private readonly EsmvHttpClient m_httpClient;
        private readonly EsmvEndpointConfiguration m_paths;

        public EsmvDocumentTransferService(EsmvHttpClient httpClient, IOptions<EsmvConfiguration> configuration)
        {
            m_httpClient = httpClient;
            // Only the Paths section is kept, and it is read once at construction.
            m_paths = configuration.Value.Paths;
        }

        public Task<EsmvHttpResponse<getMessagesResponse, ESMVFault>> GetMessagesFromEsmvAsync(getMessagesRequest request, CancellationToken cancellationToken)
        {
            // A pull has no target, so null is passed for the target info.
            return m_httpClient.PostAsync<getMessagesRequest, getMessagesResponse, ESMVFault>(request, GetUri(m_paths.GetMessagesPath), GET_MESSAGES_ACTION, null!, cancellationToken);
        }

        public Task<EsmvHttpResponse<ackMessagesResponse, ESMVFault>> AckMessagesToEsmvAsync(ackMessagesRequest request, CancellationToken cancellationToken)
        {
            return m_httpClient.PostAsync<ackMessagesRequest, ackMessagesResponse, ESMVFault>(request, GetUri(m_paths.GetMessagesPath), ACK_MESSAGES_ACTION, null!, cancellationToken);
        }

        /// <summary>
        /// The target decides whether the message is signed; null sends it unsigned.
        /// </summary>
        public Task<EsmvHttpResponse<transferDocumentResponse, ESMVFault>> TransferDocumentToEsmvAsync(transferDocumentRequest request, TargetInfo? targetInfo, CancellationToken cancellationToken)
        {
            return m_httpClient.PostAsync<transferDocumentRequest, transferDocumentResponse, ESMVFault>(request, GetUri(m_paths.TransferDocumentPath), TRANSFER_DOCUMENT_ACTION, targetInfo!, cancellationToken);
        }

        private string GetUri(string path)
        {
            // Trimming both sides gives exactly one slash at the join: BaseUrl "a/" with path "/b"
            // gives "a/b". A null path gives "a/".
            return m_paths.BaseUrl.TrimEnd('/') + "/" + path?.TrimStart('/');
        }
    }
}
