// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Requests.Appeals;

public class AddAttachmentsRequest
{
}

public class AddFavoriteAppealRequest
{
}

public class AppealDetailsRequest
{
}

public class AppealRequest
{
}

public class BaseAppealIdRequest
{
}

public class BaseUserRequest
{
}

public class CancelAppealRequest
{
}

public class CreateAppealCallCenterRequest
{
}

public class CreateAppealRequest
{
}

public class FeedRequest
{
}

public class GetFavoriteAppealsRequest
{
}

public class RateAppealRequest
{
}

public class RemoveFavoriteAppealRequest
{
}

public class SearchAppealsRequest
{
}

public class StatusAppealsRequest
{
}

public class TransferAppealRequest
{
}
