using System.Linq;
using Allabex.EOD.Core.Service.Messages;

/// <summary>
/// Builds the acknowledgement of pulled messages: each entry names a package id and the status
/// the client gives it.
/// </summary>
public partial class ackMessagesRequest
{
    /// <summary>
    /// Acknowledges every message the resolver reported on, with the status it gave.
    /// </summary>
    public ackMessagesRequest(TransferResponse transferResponse)
    {
        ackMessagesRequest1 = new ackMessagesRequestType
        {
            message = transferResponse.Results.Select(r => CreateAck(r.HeaderInfo.PackageId, r.StatusCode, r.StatusMessage)).ToArray()
        };
    }

    /// <summary>
    /// Acknowledges one pulled message.
    /// </summary>
    public ackMessagesRequest(transferDocumentRequestType message, string statusCode, string statusMessage)
    {
        ackMessagesRequest1 = new ackMessagesRequestType
        {
            message = new[] { CreateAck(message.header.packageId, statusCode, statusMessage) }
        };
    }

    private static ackMessageType CreateAck(string packageId, string statusCode, string statusMessage)
    {
        return new ackMessageType
        {
            packageId = packageId,
            status = new statusType { statusCode = statusCode, statusMessage = statusMessage }
        };
    }
}
