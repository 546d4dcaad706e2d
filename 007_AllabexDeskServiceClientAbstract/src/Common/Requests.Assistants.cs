// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Requests.Assistants;

public class CreateChatMessageRequest
{
}

public class CreateChatRequest
{
}

public class GetChatMessagesRequest
{
}

public class GetChatsRequest
{
}
