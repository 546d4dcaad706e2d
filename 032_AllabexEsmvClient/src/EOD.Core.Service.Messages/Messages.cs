#nullable disable

using System;
using System.Collections.Generic;

namespace Allabex.EOD.Core.Service.Messages
{
    /// <summary>
    /// The header of an exchanged document: who sends it to whom, what it is and its package id.
    /// </summary>
    public class HeaderInfo
    {
        public string PackageId { get; set; }

        public string SenderId { get; set; }

        public string TargetId { get; set; }

        public string DocumentType { get; set; }

        public string DocumentGuid { get; set; }

        public string DocumentOrgCode { get; set; }

        public DateTime CreationDateTime { get; set; }

        public List<KeyValuePair<string, string>> Params { get; set; }
    }

    /// <summary>
    /// One document to send, or one that was received: the header and the document's XML text.
    /// </summary>
    public class TransferRequest
    {
        public HeaderInfo HeaderInfo { get; set; }

        public string Document { get; set; }
    }

    /// <summary>
    /// What the service answered for one document, or the fault it gave.
    /// </summary>
    public class StatusResult
    {
        /// <summary>
        /// Status code the service gives a document it accepted.
        /// </summary>
        public const string SUCCESS_STATUS_CODE = "0";

        public HeaderInfo HeaderInfo { get; set; }

        public string StatusCode { get; set; }

        public string StatusMessage { get; set; }

        public string StatusDetail { get; set; }

        public bool IsEsmvFault { get; set; }

        /// <summary>
        /// A fault, or a status other than success.
        /// </summary>
        public bool IsError => IsEsmvFault || StatusCode != SUCCESS_STATUS_CODE;
    }

    /// <summary>
    /// A request for queued documents: the filter and how many at most.
    /// </summary>
    public class MessagesRequest
    {
        public HeaderInfo HeaderInfo { get; set; }

        public string QueueName { get; set; }

        public int Count { get; set; }
    }

    /// <summary>
    /// The documents taken from the queue.
    /// </summary>
    public class MessagesResponse
    {
        public List<TransferRequest> TransferDocuments { get; set; }
    }

    /// <summary>
    /// What the receiving side made of the pulled documents: a status per package id, which is
    /// acknowledged to the service, and the receipts to send back.
    /// </summary>
    public class TransferResponse
    {
        public List<StatusResult> Results { get; set; } = new List<StatusResult>();

        public List<TransferRequest> Receipts { get; set; } = new List<TransferRequest>();
    }

    /// <summary>
    /// The target system of a document and whether the document or the whole message is signed.
    /// </summary>
    public class TargetInfo
    {
        public string Id { get; set; }

        public bool SignDocument { get; set; }

        public bool SignMessage { get; set; }

        public string SignUrl { get; set; }

        public int SignTimeout { get; set; }
    }
}
