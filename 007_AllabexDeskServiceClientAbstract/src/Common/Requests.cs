// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Requests;

public class BaseRequest
{
}

public class DownloadFilesRequest
{
}

public class EmployeeRequest
{
}

public class LogRequest
{
}

public class PagingRequest
{
}
