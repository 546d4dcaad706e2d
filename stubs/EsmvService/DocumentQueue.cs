// Part of the stand-in for the document-exchange SOAP service (see Program.cs).
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Adapters;

namespace EsmvService
{
    /// <summary>
    /// The transferred documents not yet acked, in the order they arrived. Documents are queued
    /// per target system; the service knows no named queues.
    /// </summary>
    public class DocumentQueue
    {
        private readonly List<transferDocumentRequestType> m_documents = new List<transferDocumentRequestType>();
        private readonly ILogger<DocumentQueue> m_logger;

        public DocumentQueue(ILogger<DocumentQueue> logger)
        {
            m_logger = logger;
        }

        public transferDocumentResponse Transfer(transferDocumentRequest request)
        {
            transferDocumentRequestType? document = request.transferDocumentRequest1;
            transferDocumentHeaderType? header = document?.header;
            if (header == null || string.IsNullOrEmpty(header.packageId) || string.IsNullOrEmpty(header.targetSystemId))
                throw new EsmvFaultException("ValidationError", "InvalidHeader", "The header must name the package id and the target system");

            lock (m_documents)
            {
                if (m_documents.Any(d => d.header.packageId == header.packageId))
                    throw new EsmvFaultException("ValidationError", "DuplicatePackage", $"Package {header.packageId} is already queued");
                m_documents.Add(document!);
            }

            m_logger.LogInformation("Queued package {packageId} ({documentType}) from {sender} for {target}", header.packageId, header.documentType, header.senderSystemId, header.targetSystemId);
            return new transferDocumentResponse
            {
                transferDocumentResponse1 = new transferDocumentReceiptType
                {
                    packageId = header.packageId,
                    status = new statusType { statusCode = StatusResult.SUCCESS_STATUS_CODE, statusMessage = "Queued for " + header.targetSystemId },
                }
            };
        }

        /// <summary>
        /// The oldest documents for the target system that match the sender and document type
        /// when those are given; they stay queued until acked.
        /// </summary>
        public getMessagesResponse GetMessages(getMessagesRequest request)
        {
            MessagesRequest filter = request.ToDto();
            if (!string.IsNullOrEmpty(filter.QueueName))
                throw new EsmvFaultException("ValidationError", "UnknownQueue", $"Queue '{filter.QueueName}' is unknown: documents are queued per target system");
            HeaderInfo wanted = filter.HeaderInfo;

            transferDocumentRequestType[] found;
            lock (m_documents)
            {
                found = m_documents
                    .Where(d => d.header.targetSystemId == wanted.TargetId
                        && (string.IsNullOrEmpty(wanted.SenderId) || d.header.senderSystemId == wanted.SenderId)
                        && (string.IsNullOrEmpty(wanted.DocumentType) || d.header.documentType == wanted.DocumentType))
                    .Take(Math.Max(filter.Count, 1))
                    .ToArray();
            }

            return new getMessagesResponse
            {
                transferDocumentRequests = new transferDocumentRequests { transferDocumentRequest = found }
            };
        }

        /// <summary>
        /// Removes the acked packages; refuses the whole ack when one of them is not queued.
        /// </summary>
        public ackMessagesResponse Ack(ackMessagesRequest request)
        {
            ackMessageType[] acks = request.ackMessagesRequest1?.message ?? Array.Empty<ackMessageType>();

            lock (m_documents)
            {
                ackMessageType? unknown = acks.FirstOrDefault(a => !m_documents.Any(d => d.header.packageId == a.packageId));
                if (unknown != null)
                    throw new EsmvFaultException("ValidationError", "UnknownPackage", $"Package '{unknown.packageId}' is not queued");
                m_documents.RemoveAll(d => acks.Any(a => a.packageId == d.header.packageId));
            }

            foreach (ackMessageType ack in acks)
                m_logger.LogInformation("Acked package {packageId}: {statusCode} {statusMessage}", ack.packageId, ack.status?.statusCode, ack.status?.statusMessage);
            return new ackMessagesResponse();
        }
    }
}
