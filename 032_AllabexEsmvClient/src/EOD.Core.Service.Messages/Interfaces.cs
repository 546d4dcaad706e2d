using System.Threading;
using System.Threading.Tasks;

namespace Allabex.EOD.Core.Service.Messages
{
    /// <summary>
    /// Sends documents to a target system.
    /// </summary>
    public interface IRequestTransmitter
    {
        Task<StatusResult> SendRequestAsync(TransferRequest transferRequest, TargetInfo? targetInfo, CancellationToken cancellationToken);

        /// <summary>
        /// Returns null for a target that is not configured.
        /// </summary>
        TargetInfo? GetTargetIdInfo(string targetId);
    }

    /// <summary>
    /// Handles the documents a puller received and keeps the log of sent packages; the host
    /// supplies it.
    /// </summary>
    public interface IMessagesRequestResolver
    {
        Task<TransferResponse> HandleResponseAsync(MessagesResponse messagesResponse, CancellationToken cancellationToken);

        Task WriteLogAsync(string packetId, bool success, string note, CancellationToken cancellationToken);
    }
}
