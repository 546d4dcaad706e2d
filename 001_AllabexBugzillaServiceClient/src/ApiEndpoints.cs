/*
 * Maps each client operation to a relative request path of the form controller/version/action.
 * Each operation is a read-only property that returns a fixed action segment. GetEndpoint joins
 * that segment with the fixed controller segment and a version segment, and the callers append the
 * result to the service base address.
 */
using System;

namespace Allabex.BugzillaService.Client
{
    public static class ApiEndpoints
    {
        /// <summary>
        /// The numeric values 1 to 3 only select a version segment. Any other value cast to this
        /// enum makes VersionToString throw ArgumentOutOfRangeException.
        /// </summary>
        public enum ApiVersion
        {
            V1 = 1,
            V2 = 2,
            V3 = 3,
        }

        private static string Controller { get { return "Bugzilla"; } }

        public static string CheckAccess { get { return "CheckAccess"; } }

        /// <summary>
        /// A property name need not match its route segment: this one sends the action GetData, and
        /// CheckDuplicateAsync below sends CheckDuplicate.
        /// </summary>
        public static string GetEmployeBugs { get { return "GetData"; } }
        public static string GetEmployeTests { get { return "GetTests"; } }
        public static string GetEmployeTestsList { get { return "GetTestsList"; } }
        public static string GetUsers { get { return "GetUsers"; } }
        public static string GetProducts { get { return "GetProducts"; } }
        public static string GetBugById { get { return "GetBugById"; } }
        public static string GetDocumentById { get { return "GetDocumentById"; } }
        public static string AddCommentToBug { get { return "AddCommentToBug"; } }
        public static string GetProductCVM { get { return "GetProductCVM"; } }
        public static string GetBugzillaDBParametrs { get { return "GetBugzillaDBParametrs"; } }
        public static string SendBug { get { return "SendBug"; } }
        public static string UpdateBug { get { return "UpdateBug"; } }
        public static string SubmitBug { get { return "SubmitBug"; } }
        public static string GetUserBugs { get { return "GetUserBugs"; } }
        public static string CheckBugExists { get { return "CheckBugExists"; } }
        public static string CheckDuplicateAsync { get { return "CheckDuplicate"; } }
        public static string AttachToBugs { get { return "AttachToBugs"; } }
        public static string GetCommentNumber { get { return "GetCommentNumber"; } }

      

        public static string GetLastComments { get { return "GetLastComments"; } }
        public static string SetCCListToBug { get { return "SetCCListToBug"; } }
        public static string GetCCList { get { return "GetCCList"; } }
        public static string AttachFileLinksToComment { get { return "AttachFileLinksToComment"; } }
        /// <summary>
        /// The path has no leading slash, so it resolves relative to the base address; for example,
        /// GetEndpoint(GetUsers, ApiVersion.V2) gives Bugzilla/v2.0/GetUsers.
        /// </summary>
        public static string GetEndpoint(string endpoint, ApiVersion apiVersion)
        {
            return $"{Controller}/{VersionToString(apiVersion)}/{endpoint}";
        }

        private static string VersionToString(ApiVersion version) => version switch
        {
            ApiVersion.V1 => "v1.0",
            ApiVersion.V2 => "v2.0",
            ApiVersion.V3 => "v3.0",
            _ => throw new ArgumentOutOfRangeException(nameof(version)),
        };
    }
}
