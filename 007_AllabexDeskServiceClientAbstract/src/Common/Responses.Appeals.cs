// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Responses.Appeals;

public class AppealDetailResponse
{
}

public class AppealFavoriteResponse
{
}

public class AppealFeedItemResponse
{
}

public class AppealHistoryResponse
{
}

public class AppealStateResponse
{
}

public class CreateAppealResponse
{
}

public class FileInfosResponse
{
}

public class GetAppealResponse
{
}
