// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Requests.Appeals.Comment;

public class AddCommentRequest
{
}

public class GetCommentsRequest
{
}

public class TransferCommentRequest
{
}

public class UpdateCommentRequest
{
}
