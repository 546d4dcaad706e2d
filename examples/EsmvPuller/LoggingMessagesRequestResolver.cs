/*
 * Logs every document of a received batch and answers with one success result per document, each
 * carrying that document's own header so the results line up with the batch; WriteLogAsync only
 * logs how a package ended. Both methods finish synchronously and hand back completed tasks.
 */
using Allabex.EOD.Core.Service.Messages;
using Microsoft.Extensions.Logging;

namespace EsmvPuller
{
    /// <summary>
    /// The example's handling of received documents: logs each one and reports it accepted, so the
    /// puller acks it.
    /// </summary>
    public class LoggingMessagesRequestResolver : IMessagesRequestResolver
    {
        private readonly ILogger<LoggingMessagesRequestResolver> m_logger;

        public LoggingMessagesRequestResolver(ILogger<LoggingMessagesRequestResolver> logger)
        {
            m_logger = logger;
        }

        public Task<TransferResponse> HandleResponseAsync(MessagesResponse messagesResponse, CancellationToken cancellationToken)
        {
            TransferResponse response = new TransferResponse();
            // An empty batch logs nothing and returns the response with Results as the constructor
            // left it.
            foreach (TransferRequest document in messagesResponse.TransferDocuments)
            {
                m_logger.LogInformation("Received package {packageId} ({documentType}) from {sender}: {document}",
                    document.HeaderInfo.PackageId, document.HeaderInfo.DocumentType, document.HeaderInfo.SenderId, document.Document);
                // Every document gets SUCCESS_STATUS_CODE whatever its content, since nothing here
                // inspects or rejects it.
                response.Results.Add(new StatusResult { HeaderInfo = document.HeaderInfo, StatusCode = StatusResult.SUCCESS_STATUS_CODE, StatusMessage = "Received" });
            }
            return Task.FromResult(response);
        }

        public Task WriteLogAsync(string packetId, bool success, string note, CancellationToken cancellationToken)
        {
            // For example, success false with note "timeout" logs "failed timeout" for the
            // package.
            m_logger.LogInformation("Package {packageId}: {result} {note}", packetId, success ? "delivered" : "failed", note);
            return Task.CompletedTask;
        }
    }
}
