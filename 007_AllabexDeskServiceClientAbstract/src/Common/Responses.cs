// The service's transfer types that the client contracts name.
// No member of them is used, so they have none.
namespace Allabex.DeskService.Common.Responses;

public class BaseResponse
{
}

public class BoolResponse
{
}

public class DictionaryItemFullResponse
{
}

public class DictionaryItemValuesResponse
{
}

public class DictionaryResponse
{
}

public class DictionaryResponse<T>
{
}

public class DownloadFilesResponse
{
}

public class IntResponse
{
}

public class PagedResponse<T>
{
}

public class TextResponse
{
}

public class VendorResponse
{
}

public class VoiceResponse
{
}
