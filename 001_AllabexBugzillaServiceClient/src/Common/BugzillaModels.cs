// The service's transfer types. The client only passes them through
// JSON, so they carry no members.
namespace Allabex.BugzillaService.Common
{
    public class BugzillaServiceSettings
    {
        public string Url { get; set; }

        /// <summary>
        /// Seconds.
        /// </summary>
        public int Timeout { get; set; }
    }

    public class BugModel
    {
    }

    public class BugCommentModel
    {
    }

    public class Product
    {
    }

    public class UserItem
    {
    }

    public class SaveResult
    {
    }
}

namespace Allabex.BugzillaService.Common.Dtos
{
    public class RelationalOutcomeDto
    {
    }

    public class EmployeAdapterDto
    {
    }

    public class ProductCvmDto
    {
    }

    public class AttachToBugsDto
    {
    }

    public class SetCCListToBugDto
    {
    }

    public class AttachFileLinksToCommentDto
    {
    }
}
