/*
 * Declares the assistant chat contract: checking whether the assistant is enabled, listing
 * assistants and chats, reading messages and sending a message. Connection settings are inherited
 * from IEntityClient.
 */
using Allabex.DeskService.Common.Dto.Assistant;
using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Requests.Appeals;
using Allabex.DeskService.Common.Requests.Assistants;
using Allabex.DeskService.Common.Responses;
using Allabex.DeskService.Common.Responses.Assistants;

namespace Allabex.DeskService.Client.Abstract;

public interface IAssistantClient : IEntityClient
{
	Task<BoolResponse> GetAssistantEnabledAsync(BaseRequest request, CancellationToken cancellationToken = default);
	Task<AssistantsResponse> GetAssistantsAsync(BaseRequest request, CancellationToken cancellationToken = default);
	Task<CreateChatResponse> CreateChatAsync(CreateChatRequest request, CancellationToken cancellationToken = default);
	Task<ChatsResponse> GetChatsAsync(GetChatsRequest request, CancellationToken cancellationToken = default);
	Task<PagedResponse<ChatDto>> GetAllChatsAsync(PagingRequest request, CancellationToken cancellationToken = default);
	Task<ChatMessagesResponse> GetChatMessagesAsync(GetChatMessagesRequest request, CancellationToken cancellationToken = default);
	Task<AnswerResponse> SendMessageAsync(CreateChatMessageRequest request, CancellationToken cancellationToken = default);
	/// <summary>
	/// Takes the same request as SendMessageAsync but yields AnswerDto items as an async stream
	/// instead of one AnswerResponse, so callers consume it with await foreach.
	/// </summary>
	IAsyncEnumerable<AnswerDto> SendMessageStreamAsync(CreateChatMessageRequest request, CancellationToken cancellationToken = default);
}
