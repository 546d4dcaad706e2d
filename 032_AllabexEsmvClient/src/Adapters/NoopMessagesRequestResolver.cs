/*
 * Meets the IMessagesRequestResolver contract without any behaviour: handling a messages response
 * and writing a log entry both throw NotSupportedException, so any caller that reaches either one
 * fails at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Allabex.EOD.Core.Service.Messages;

namespace Allabex.Esmv.Client.Adapters
{
    public class NoopMessagesRequestResolver : IMessagesRequestResolver
    {
        public Task<TransferResponse> HandleResponseAsync(MessagesResponse messagesResponse, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public Task WriteLogAsync(string packetId, bool success, string note, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }
    }
}
