// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Dto.Assistant;

public class AnswerDto
{
}

public class ChatDto
{
}
