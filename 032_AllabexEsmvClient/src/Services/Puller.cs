/*
 * Polls the ESMV message queue in a loop for one configured puller. Initialize copies the settings
 * and builds the getMessages requests once, and StartAsync then repeats pull, process and wait
 * until it is cancelled. PullAsync gathers the documents from every request. ProcessAsync first
 * logs, acknowledges and removes receipts, hands the remaining documents to the resolver,
 * acknowledges the resolver's result, then sends back each receipt the resolver produced and logs
 * its status. A consecutive-error counter, updated by PullDocumentsAsync, lengthens the wait and
 * sets how far the health check is lowered.
 */
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Adapters;
using Allabex.Esmv.Client.Clients;
using Allabex.Esmv.Client.Configuration;
using Allabex.Esmv.Client.HealthChecks;
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Allabex.Core.Serialization.Json;

namespace Allabex.Esmv.Client.Services
{
    public class Puller
    {
        private readonly ILogger<Puller> m_logger;
        private readonly EsmvDocumentTransferService m_documentTransferService;
        private readonly IMessagesRequestResolver m_messagesRequestResolver;
        /// <summary>
        /// Health check that the failure paths lower; StartAsync sets it to Unhealthy when its loop
        /// dies.
        /// </summary>
        private readonly EsmvPullerHealthCheck m_pullerHealthCheck;

        private string m_name;
        private string m_queue;
        private string m_systemId;
        private string[] m_senderSystemIds;
        private string m_documentType;
        private int m_interval;
        private int m_packSize;

        /// <summary>
        /// Built once in Initialize and walked in order by every PullAsync cycle; it is null until
        /// Initialize runs, so StartAsync must not be called before Initialize.
        /// </summary>
        private List<getMessagesRequest> m_messagesRequests;
        /// <summary>
        /// Counts consecutive exceptions while polling. A successful non-fault poll resets it to 0,
        /// and a fault response leaves it unchanged. Because every request in a cycle shares it,
        /// one success resets earlier failures.
        /// </summary>
        private int m_consequentEsmvRequestErrorCounter;

        public Puller(ILogger<Puller> logger, EsmvDocumentTransferService documentTransferService, IMessagesRequestResolver messagesRequestResolver, EsmvPullerHealthCheck pullerHealthCheck)
        {
            m_logger = logger;
            m_documentTransferService = documentTransferService;
            m_messagesRequestResolver = messagesRequestResolver;
            m_pullerHealthCheck = pullerHealthCheck;
        }

        /// <summary>
        /// SystemId comes from the global settings and everything else from this puller's own
        /// configuration, which PullerBackgroundService has already filled and checked.
        /// </summary>
        public void Initialize(PullerConfiguration configuration, EsmvConfiguration esmvConfiguration)
        {
            m_name = configuration.Name;
            m_queue = configuration.Queue;
            m_systemId = esmvConfiguration.SystemId;
            m_senderSystemIds = configuration.SenderIds;
            m_documentType = configuration.DocumentType;
            m_interval = configuration.Interval;
            m_packSize = configuration.PackSize;

            // The list built here is reused unchanged for the lifetime of the puller.
            m_messagesRequests = Converter.CreateGetMessagesRequests(m_queue, m_systemId, m_senderSystemIds, m_documentType, m_packSize);
        }

        /// <summary>
        /// Cancellation during Task.Delay throws, and the filter lets that exception pass because
        /// the token is cancelled, so a normal shutdown does not mark the service Unhealthy.
        /// </summary>
        public async Task StartAsync(CancellationToken stoppingToken)
        {
            try
            {
                while (!stoppingToken.IsCancellationRequested)
                {
                    List<transferDocumentRequestType> requests = await PullAsync(stoppingToken);

                    await ProcessAsync(requests, stoppingToken);

                    // For example, with 0 errors and an interval of 60 the wait is 60 s; with 4
                    // errors it is 120 s.
                    int delay = Utils.ResolveInterval(m_consequentEsmvRequestErrorCounter, m_interval);
                    m_logger.LogInformation("[ESMV][{0}] Следующий запуск через {1}", GetName(), Utils.GetPrettyIntervalString(delay));

                    // The interval is in seconds and Task.Delay takes milliseconds.
                    await Task.Delay(delay * 1000, stoppingToken);
                }
            }
            catch (Exception ex) when (!stoppingToken.IsCancellationRequested)
            {
                // Any other exception that escapes a cycle ends this puller's loop permanently.
                // Only this puller stops; other pullers keep their own loops.
                m_pullerHealthCheck.HealthStatus = HealthStatus.Unhealthy;
                m_logger.LogError(ex, "[ESMV][{0}] Сервис опроса очереди ЕСМВ остановлен в связи с ошибкой", GetName());
            }
        }

        /// <summary>
        /// Uses the configured name if there is one; otherwise it joins the queue, document type
        /// and sender ids with "__". For example, queue "q", type "d" and senders "a" and "b" give
        /// "q__d__a__b". If all of these are empty, the result is an empty string.
        /// </summary>
        private string GetName()
        {
            if (!string.IsNullOrEmpty(m_name)) return m_name;

            StringBuilder nameBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(m_queue))
                nameBuilder.Append(m_queue);
            if (!string.IsNullOrEmpty(m_documentType))
            {
                if (nameBuilder.Length > 0)
                    nameBuilder.Append("__");
                nameBuilder.Append(m_documentType);
            }
            if (m_senderSystemIds != null && m_senderSystemIds.Length > 0)
            {
                foreach (string id in m_senderSystemIds)
                {
                    if (nameBuilder.Length > 0)
                        nameBuilder.Append("__");

                    nameBuilder.Append(id);
                }
            }

            return nameBuilder.ToString();
        }

        /// <summary>
        /// Requests are sent one after another. A null response (returned on a fault or an
        /// exception) or an empty response adds nothing, so a failing request does not stop the
        /// others in the cycle.
        /// </summary>
        private async Task<List<transferDocumentRequestType>> PullAsync(CancellationToken cancellationToken)
        {
            List<transferDocumentRequestType> transferDocumentRequests = new List<transferDocumentRequestType>();
            foreach (getMessagesRequest messagesRequest in m_messagesRequests)
            {
                getMessagesResponse response = await PullDocumentsAsync(messagesRequest, cancellationToken);

                // A response whose only document is null also counts as empty; see Utils.IsEmpty.
                if (!Utils.IsEmpty(response))
                    transferDocumentRequests.AddRange(response.transferDocumentRequests.transferDocumentRequest);
            }

            m_logger.LogInformation("[ESMV][{0}] Получено документов из очереди: {1}", GetName(), transferDocumentRequests.Count);
            return transferDocumentRequests;
        }

        private async Task ProcessAsync(List<transferDocumentRequestType> transferDocumentRequests, CancellationToken cancellationToken)
        {
            // If nothing was pulled, nothing is acknowledged or sent.
            if (transferDocumentRequests.Count == 0) return;

            // Process and remove receipts
            await ProcessReceiptsAsync(transferDocumentRequests, cancellationToken);

            // ProcessReceiptsAsync removes receipts from the list, so a batch made only of
            // receipts ends here.
            if (transferDocumentRequests.Count == 0) return;

            // Wraps the remaining non-receipt documents back into one getMessagesResponse so that
            // ToDto converts them as a single batch for the resolver.
            getMessagesResponse esmvResponse = new getMessagesResponse()
            {
                transferDocumentRequests = new()
                {
                    transferDocumentRequest = transferDocumentRequests.ToArray()
                }
            };

            // Stays null if the resolver throws; the acknowledgement below still runs with that
            // null, and the receipt loop is skipped.
            TransferResponse? transferResponse = null;
            try
            {
                transferResponse = await m_messagesRequestResolver.HandleResponseAsync(esmvResponse.ToDto(), cancellationToken);
            }
            catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
            {
                // Called with no error count, so a resolver failure only lowers the status to
                // Degraded, never to Unhealthy.
                m_pullerHealthCheck.Degrade();
                m_logger.LogError(ex, "[ESMV][{0}] Обработка ответа от ЕСМВ", GetName());
            }

            try
            {
                // The acknowledgement is sent even when the resolver threw, so ESMV still receives
                // a reply for the pulled batch.
                EsmvHttpResponse<ackMessagesResponse, ESMVFault> ackMessageResponse = await m_documentTransferService.AckMessagesToEsmvAsync(new ackMessagesRequest(transferResponse), cancellationToken);

                // A fault reply skips the receipt loop. A thrown exception, in contrast, is logged
                // and processing continues to the receipts below.
                if (ackMessageResponse.IsFault)
                    return;
            }
            catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
            {
                // The counter is not increased here, so the severity depends only on earlier
                // polling failures.
                m_pullerHealthCheck.Degrade(m_consequentEsmvRequestErrorCounter);
                m_logger.LogError(ex, "[ESMV][{0}] Отправка результат обработки очереди в ЕСМВ", GetName());
            }

            if (transferResponse == null)
                return;

            // Each receipt is sent and logged on its own; an exception for one is logged and the
            // loop moves on to the next.
            foreach (TransferRequest response in transferResponse.Receipts)
            {
                try
                {
                    var transferDocumentResponse = await m_documentTransferService.TransferDocumentToEsmvAsync(response.ToMessageContract(m_systemId), null, cancellationToken);

                    // Both the fault and the normal reply become a StatusResult, so one logging
                    // path handles both.
                    StatusResult statusResult = transferDocumentResponse.IsFault ? transferDocumentResponse.Fault.ToDto() : transferDocumentResponse.Response.ToDto();
                    string packageId = statusResult.HeaderInfo?.PackageId;
                    // Falls back to the package id in the outgoing receipt's header when the reply
                    // does not carry one.
                    if (string.IsNullOrEmpty(packageId))
                        packageId = response.HeaderInfo.PackageId;

                    // For example, message "OK" with detail "x" gives "OK" and "x" on two lines;
                    // with an empty detail it gives just "OK".
                    string statusMessage = string.IsNullOrEmpty(statusResult.StatusDetail)
                        ? statusResult.StatusMessage
                        : statusResult.StatusMessage + Environment.NewLine + statusResult.StatusDetail;

                    // Success is logged as the inverse of StatusResult.IsError.
                    await m_messagesRequestResolver.WriteLogAsync(packageId, !statusResult.IsError, statusMessage, cancellationToken);
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    m_logger.LogError(ex, "[ESMV][{0}] Отправка квитанций в ЕСМВ", GetName());
                }
            }
        }

        /// <summary>
        /// Обработка и удаление квитанций.
        /// </summary>
        private async Task ProcessReceiptsAsync(List<transferDocumentRequestType> receipts, CancellationToken cancellationToken)
        {
            // Receipts are added to this list before the try, so even a receipt that fails to
            // deserialize or log is still acknowledged and removed below.
            List<transferDocumentRequestType> processed = new List<transferDocumentRequestType>();
            // Removal is deferred until after this loop, because removing items from the list
            // while Where enumerates it would throw.
            foreach (transferDocumentRequestType receipt in receipts.Where(r => r.IsReceipt()))
            {
                processed.Add(receipt);
                try
                {
                    // десерелизуем квитанцию
                    transferDocumentReceiptType? receiptContent;
                    // The receipt XML node is read directly through an XmlNodeReader and
                    // deserialized into transferDocumentReceiptType.
                    using (System.Xml.XmlReader xmlReader = new System.Xml.XmlNodeReader(receipt.document))
                    {
                        XmlSerializer receiptSerializer = new XmlSerializer(typeof(transferDocumentReceiptType));
                        receiptContent = (transferDocumentReceiptType)receiptSerializer.Deserialize(xmlReader);
                    }

                    // A null result skips the status log, but the receipt is still acknowledged
                    // and removed.
                    if (receiptContent == null)
                        continue;

                    // пишем в лог статус обработки пакета
                    await m_messagesRequestResolver.WriteLogAsync(receiptContent.packageId, receiptContent.IsSuccessStatusCode(), receiptContent.status.statusMessage, cancellationToken);
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    m_pullerHealthCheck.Degrade();
                    m_logger.LogError(ex, "[ESMV][{0}] Обработка квитанции ЕСМВ", GetName());
                }
            }

            if (processed.Count > 0)
                m_logger.LogInformation("[ESMV][{0}] Обнаружено квитанций: {1}", GetName(), processed.Count);

            // удаляем обработанные квитанции из очереди ЕСМВ
            foreach (transferDocumentRequestType toDelete in processed)
            {
                // отправляем квитанции в ЕСМВ о том, что ответы на запросы были доставлены в ЕК
                try
                {
                    // Acknowledges with status code "0", the same code IsSuccessStatusCode treats
                    // as success.
                    await m_documentTransferService.AckMessagesToEsmvAsync(new ackMessagesRequest(toDelete, "0", "Успешное выполнение"), cancellationToken);
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    m_logger.LogError(ex, "[ESMV][{0}] Отправка квитанций в ЕСМВ", GetName());
                }

                // Removal happens whether or not the acknowledgement succeeded, so receipts never
                // reach the resolver.
                receipts.Remove(toDelete);
            }
        }

        /// <summary>
        /// Получить сообщения
        /// </summary>
        /// <returns>Ответ об очереди из ЕСМВ</returns>
        private async Task<getMessagesResponse> PullDocumentsAsync(getMessagesRequest esmvRequest, CancellationToken cancellationToken)
        {
            // A fault reply logs a warning, lowers the health status using the current counter and
            // returns null without changing the counter. A success resets the counter. An
            // exception increments the counter first: for example, the fourth consecutive
            // exception makes it 4, which exceeds the limit of 3 and gives Unhealthy.
            try
            {
                EsmvHttpResponse<getMessagesResponse, ESMVFault> esmvResponse = await m_documentTransferService.GetMessagesFromEsmvAsync(esmvRequest, cancellationToken);
                if (esmvResponse.IsFault)
                {
                    m_logger.LogWarning("[ESMV][{0}] Сервис ЕСМВ вернул ошибку при опросе очереди: {1}", GetName(), TrySerializeToJson(esmvResponse.Fault));
                    m_pullerHealthCheck.Degrade(m_consequentEsmvRequestErrorCounter);
                    return null;
                }

                m_consequentEsmvRequestErrorCounter = 0;
                return esmvResponse.Response;
            }
            catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
            {
                m_consequentEsmvRequestErrorCounter++;
                m_pullerHealthCheck.Degrade(m_consequentEsmvRequestErrorCounter);
                m_logger.LogError(ex, "[ESMV][{0}] Опрос очереди сообщений в ЕСМВ", GetName());
                return null;
            }
        }

        /// <summary>
        /// Any serialization error is swallowed and an empty string is returned. Otherwise the
        /// error would land in PullDocumentsAsync's catch and be counted as a polling exception.
        /// </summary>
        private string TrySerializeToJson<T>(T fault) where T : class
        {
            try
            {
                return fault.JsonSerialize();
            }
            catch (Exception)
            { }

            return string.Empty; 
        }
    }
}
