/*
 * Declares a Bugzilla client contract whose bug, test and product detail methods return raw
 * strings, next to typed user and product lists. Operations take either loose parameters or a
 * BugModel. Every method takes a cancellation token, which is optional on all but GetBugs,
 * GetTests and GetTestsList.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Allabex.BugzillaService.Common;
using Allabex.BugzillaService.Common.Dtos;
using UserItem = Allabex.BugzillaService.Common.UserItem;

namespace Allabex.BugzillaService.Client
{
    public interface IBugzillaClient
    {
        Task<string> GetBugs(
            object dataSourceConnection, object identifier,
            CancellationToken cancellationToken);

        Task<string> GetTests(
            object dataSourceConnection, object identifier,
            CancellationToken cancellationToken);

        Task<string> GetTestsList(
            object dataSourceConnection, object identifier,
            CancellationToken cancellationToken);

        Task<List<UserItem>> GetUsers(CancellationToken cancellationToken = default);

        Task<List<Product>> GetProducts(CancellationToken cancellationToken = default);

        Task<string> GetProductCVM(int id, CancellationToken cancellationToken = default);

        Task<string> GetBugzillaDBParametrs(string dataSourceType, CancellationToken cancellationToken = default);

        /// <summary>
        /// This overload takes the bug fields one by one, including a CC list of number and text
        /// pairs and a Base64 screenshot; the next overload takes a whole BugModel.
        /// </summary>
        Task<int> SendBug(short product, int component, int reporter, int assignedTo, string targetMilestone,
            System.DateTime deadline, string shortDesc, string longDesc, string version,
            List<System.Tuple<int, string>> ccList, string screenshotBase64, string dataSourceType,
            CancellationToken cancellationToken = default);

        Task<int> SendBug(BugModel bug, CancellationToken cancellationToken = default);

        Task<string> CheckBugExists(List<string> bugs, CancellationToken cancellationToken = default);

        Task<List<int>> CheckDuplicateAsync(BugModel bug, CancellationToken cancellationToken = default);

        /// <summary>
        /// Takes the target bugs as a list of strings, with connection details, comment texts, a
        /// byte array and tag values as separate parameters, and returns an integer.
        /// </summary>
        Task<int> AttachToBugs(List<string> bugs, int dbType, string hostname, string username, string server, string dataBase, string cComment, byte[] convertedByteString, string comment_text, string OBJED_TAG,
               string PLATFORM_TAG, bool is_platform, CancellationToken cancellationToken = default);

        Task<int> GetCommentNumber(int bugId, int commentId, CancellationToken cancellationToken = default);
    }
}
