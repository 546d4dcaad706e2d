// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Responses.Assistants;

public class AnswerResponse
{
}

public class AssistantsResponse
{
}

public class ChatMessagesResponse
{
}

public class ChatsResponse
{
}

public class CreateChatResponse
{
}
