/*
 * Static helpers for the queue pollers: the back-off wait computed from the error count, a
 * readable form of that wait for logs, and extension checks on ESMV message and receipt types.
 */
using Allabex.EOD.Core.Service.Messages;
using Allabex.Esmv.Client.Adapters;
using Allabex.Esmv.Client.Configuration;
using System;
using System.Text;

namespace Allabex.Esmv.Client.Services
{
    internal static class Utils
    {
        /// <summary>
        /// Zero parts are omitted: for example, 3725 gives "01ч:02мин:05сек", 3605 gives
        /// "01ч:05сек", and 0 gives an empty string. TimeSpan.Hours excludes whole days.
        /// </summary>
        public static string GetPrettyIntervalString(int interval)
        {
            TimeSpan time = TimeSpan.FromSeconds(interval);
            StringBuilder builder = new StringBuilder();

            if (time.Hours > 0)
            {
                builder.Append($"{time.Hours:D2}ч");
            }
            if (time.Minutes > 0)
            {
                if (builder.Length > 0) builder.Append(':');
                builder.Append($"{time.Minutes:D2}мин");
            }
            if (time.Seconds > 0)
            {
                if (builder.Length > 0) builder.Append(':');
                builder.Append($"{time.Seconds:D2}сек");
            }

            return builder.ToString();
        }

        /// <summary>
        /// The interval is first raised to at least 30 s, then multiplied by the factor for the
        /// error count, and the result is capped at 1800 s. For example, 5 errors with an interval
        /// of 60 give 6 × 60 = 360, and 11 errors give 3600, which is capped to 1800. Negative
        /// counts fall into the first band, with a factor of 1.
        /// </summary>
        public static int ResolveInterval(int errorCount, int initialInterval = EsmvConfiguration.MIN_INTERVAL_SEC)
        {
            int multiplier = errorCount switch
            {
                < 3 => 1,
                < 5 => 2,
                < 7 => 6,
                < 9 => 10,
                < 11 => 20,
                >= 11 => 60
            };

            return Math.Min(Math.Max(initialInterval, EsmvConfiguration.MIN_INTERVAL_SEC) * multiplier, EsmvConfiguration.MAX_INTERVAL_SEC);
        }

        /// <summary>
        /// Null-safe: a missing request or header yields false.
        /// </summary>
        public static bool IsReceipt(this transferDocumentRequestType request)
            => request?.header?.documentType == "transferDocumentReceipt";

        public static string? GetPackageId(this transferDocumentRequestType request)
            => request?.header?.packageId;

        /// <summary>
        /// Status code "0" means success. status must be non-null, or this throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsSuccessStatusCode(this transferDocumentReceiptType receipt)
            => receipt.status.statusCode == _successReceiptStatusCode;

        private const string _successReceiptStatusCode = "0";
        /// <summary>
        /// A null response, a missing or empty list, or a single entry whose document is null
        /// counts as empty. A batch of two or more entries is never empty, whatever its documents.
        /// </summary>
        public static bool IsEmpty(this getMessagesResponse getResponse)
        {
            if (getResponse?.transferDocumentRequests?.transferDocumentRequest is null || getResponse.transferDocumentRequests.transferDocumentRequest.Length == 0)
                return true;

            if (getResponse.transferDocumentRequests.transferDocumentRequest.Length == 1 && getResponse.transferDocumentRequests.transferDocumentRequest[0].document == null)
                return true;

            return false;
        }
    }
}
