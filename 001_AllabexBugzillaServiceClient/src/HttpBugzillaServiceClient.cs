/*
 * Sends typed requests to the Bugzilla web service and turns the JSON replies into DTOs. Each
 * public method builds a relative path with ApiEndpoints.GetEndpoint and hands it, with its
 * arguments, to one of three private senders: a GET that puts an object's properties in the query
 * string, a POST that sends an object as JSON, and a POST that sends ready multipart content. All
 * three join the path to BaseAddress and parse a successful body with Json.NET. Any other response
 * goes to ExceptionHandlerAsync, which throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Allabex.BugzillaService.Common;
using Allabex.BugzillaService.Common.Dtos;
using Allabex.Services.Common.Exceptions;
using Newtonsoft.Json;

namespace Allabex.BugzillaService.Client
{
    public class HttpBugzillaServiceClient : IBugzillaServiceClient, IDisposable
    {
        public const string DefaultAddress = "https://service.example:5445/bugzilla";

        private readonly HttpClient m_httpClient;
        private string m_baseAddress;

        public HttpBugzillaServiceClient(HttpClient httpClient)
        {
            m_httpClient = httpClient;
        }

        /// <summary>
        /// Returns the HttpClient's base address when it has one and the stored value otherwise, so
        /// the setter only takes effect for a client built without a base address. One of the two
        /// must be set, because the senders call TrimEnd on the result.
        /// </summary>
        public string BaseAddress { get => m_httpClient.BaseAddress?.ToString() ?? m_baseAddress; set => m_baseAddress = value; }

        /// <summary>
        /// Because the request message is disposed at the end of the call and disposes its content
        /// with it, the caller's multipart content cannot be reused for another request.
        /// </summary>
        private async Task<T> ExecutePostAsync<T>(string method, MultipartFormDataContent content, CancellationToken cancellationToken = default)
        {
            // Trailing slashes on the base are trimmed and one slash is added, so base/ and base
            // both give base/Bugzilla/v2.0/SubmitBug.
            using var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, BaseAddress.TrimEnd('/') + "/" + method);
            httpRequestMessage.Content = content;
            using var response = await m_httpClient.SendAsync(httpRequestMessage, cancellationToken).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                // Only 2xx status codes reach this point; the whole body is read as a string and
                // parsed as T.
                return JsonConvert.DeserializeObject<T>(
                    await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
            }
            // ExceptionHandlerAsync always throws, so the default return after it is not reached
            // for a failed response.
            await ExceptionHandlerAsync(response).ConfigureAwait(false);
            return default;
        }
        /// <summary>
        /// Serializes obj with Json.NET default settings and posts it as UTF-8 application/json; a
        /// list becomes a JSON array and an anonymous object such as new { id } becomes a JSON
        /// object.
        /// </summary>
        private async Task<T> ExecutePostAsync<T>(string method, object obj, CancellationToken cancellationToken = default)
        {
            var serializedObject = JsonConvert.SerializeObject(obj);
            using var httpContent = new StringContent(serializedObject, Encoding.UTF8, "application/json");
            using var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, BaseAddress.TrimEnd('/') + "/" + method);
            httpRequestMessage.Content = httpContent;
            using var response = await m_httpClient.SendAsync(httpRequestMessage, cancellationToken).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<T>(
                    await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
            }
            await ExceptionHandlerAsync(response).ConfigureAwait(false);
            return default;
        }

        /// <summary>
        /// Puts obj in the query string rather than a body. Each public property with a non-null
        /// value becomes name=value, using the value's ToString with URL encoding, and null
        /// properties are left out. For new { bugId = 5, lastCommentId = (int?)null } the path
        /// becomes Bugzilla/v2.0/GetLastComments/?bugId=5. A null obj adds no query, and an object
        /// whose properties are all null still appends /? with nothing after it.
        /// </summary>
        private async Task<T> ExecuteGetAsync<T>(string method, object obj, CancellationToken cancellationToken)
        {
            if (obj != null)
            {
                var propList = obj.GetType().GetProperties();
                var s = propList.Where(p => p.GetValue(obj, null) != null)
                    .Select(p => p.Name + "=" + HttpUtility.UrlEncode(p.GetValue(obj, null).ToString()));
                var qp = string.Join("&", s.ToArray());
                method += "/?" + qp;
            }
            using var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, BaseAddress.TrimEnd('/') + "/" + method);
            using var response = await m_httpClient.SendAsync(httpRequestMessage, cancellationToken).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<T>(
                    await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
            }
            await ExceptionHandlerAsync(response).ConfigureAwait(false);
            return default;
        }
        /// <summary>
        /// Reads the error body and throws RequestException with the request URI, status code,
        /// reason phrase and that body, so callers get the server's error text instead of a default
        /// value.
        /// </summary>
        private async Task ExceptionHandlerAsync(HttpResponseMessage response)
        {
            var jsonError = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            throw new RequestException(response.RequestMessage?.RequestUri?.ToString(), response.StatusCode, response.ReasonPhrase, jsonError);

        }

        /// <summary>
        /// Disposing this client also disposes the HttpClient passed to the constructor.
        /// </summary>
        public void Dispose()
        {
            m_httpClient?.Dispose();
        }

        /// <summary>
        /// This overload sends the query as a GET query parameter to the v3.0 action, while the
        /// EmployeAdapterDto overload below posts a JSON body to v2.0 of the same GetData action.
        /// </summary>
        public Task<RelationalOutcomeDto> GetEmployeBugs(string query, CancellationToken cancellationToken)
        {
            string method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetEmployeBugs, ApiEndpoints.ApiVersion.V3);
            return ExecuteGetAsync<RelationalOutcomeDto>(method, new { query }, cancellationToken);
        }

        public Task<RelationalOutcomeDto> GetEmployeBugs(EmployeAdapterDto model,
            CancellationToken cancellationToken)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetEmployeBugs, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<RelationalOutcomeDto>(method, model, cancellationToken);
        }

        public Task<RelationalOutcomeDto> GetEmployeTests(EmployeAdapterDto model,
            CancellationToken cancellationToken)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetEmployeTests, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<RelationalOutcomeDto>(method, model, cancellationToken);
        }

        public Task<RelationalOutcomeDto> GetEmployeTestsList(EmployeAdapterDto model,
            CancellationToken cancellationToken)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetEmployeTestsList, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<RelationalOutcomeDto>(method, model, cancellationToken);
        }

        /// <summary>
        /// Passes null to ExecuteGetAsync, so the request has no query string.
        /// </summary>
        public Task<bool> CheckAccess(CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.CheckAccess, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<bool>(method, null, cancellationToken);
        }

        public Task<List<UserItem>> GetUsers(CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetUsers, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<List<UserItem>>(method, null, cancellationToken);
        }

        public Task<List<Product>> GetProducts(CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetProducts, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<List<Product>>(method, null, cancellationToken);
        }

        /// <summary>
        /// Unlike GetBugById, this posts the id as a JSON object with an id property instead of
        /// sending it in the query string.
        /// </summary>
        public Task<ProductCvmDto> GetProductCVM(int id, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetProductCVM, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<ProductCvmDto>(method, new { id }, cancellationToken);
        }

        public Task<BugModel> GetBugById(int id, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetBugById, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<BugModel>(method, new { id }, cancellationToken);
        }

        public Task<RelationalOutcomeDto> GetDocumentById(int id, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetDocumentById, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<RelationalOutcomeDto>(method, new { id }, cancellationToken);
        }

        public Task<int> AddCommentToBugAsync(BugCommentModel bugComment, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.AddCommentToBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, bugComment, cancellationToken);
        }

        public Task<string> GetBugzillaDBParametrs(string dataSourceType, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetBugzillaDBParametrs, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<string>(method, new { dataSourceType }, cancellationToken);
        }

        public Task<int> SendBug(BugModel model, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.SendBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, model, cancellationToken);
        }

        public Task<List<BugModel>> GetUserBugsAsync(string email, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetUserBugs, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<List<BugModel>>(method, new { email }, cancellationToken);
        }

        public Task<int> SubmitBug(BugModel model, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.SubmitBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, model, cancellationToken);
        }

        /// <summary>
        /// Sends to the same SubmitBug action as the BugModel overload, but with caller-built
        /// multipart content instead of JSON.
        /// </summary>
        public Task<int> SubmitBug(MultipartFormDataContent content, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.SubmitBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, content, cancellationToken);
        }

        public Task<int> UpdateBug(BugModel model, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.UpdateBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, model, cancellationToken);
        }

        public Task<int> UpdateBug(MultipartFormDataContent content, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.UpdateBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, content, cancellationToken);
        }

        /// <summary>
        /// A null lastCommentId is left out of the query, so only bugId is sent; Json.NET parses
        /// the reply into a DataTable.
        /// </summary>
        public Task<DataTable> GetLastComments(int bugId, int? lastCommentId, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetLastComments, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<DataTable>(method, new { bugId, lastCommentId }, cancellationToken);
        }

        /// <summary>
        /// The reply is parsed as object and discarded; the returned Task only completes, or throws
        /// on a failed status.
        /// </summary>
        public Task SetCCListToBug(SetCCListToBugDto requestDto, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.SetCCListToBug, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<object>(method, requestDto, cancellationToken);
        }


        public Task<DataTable> GetCCList(int bugId, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetCCList, ApiEndpoints.ApiVersion.V2);
            return ExecuteGetAsync<DataTable>(method, new { bugId }, cancellationToken);
        }

        public Task<bool> AttachFileLinksToComment(AttachFileLinksToCommentDto requestDto, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.AttachFileLinksToComment, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<bool>(method, requestDto, cancellationToken);
        }

        /// <summary>
        /// The list of strings is posted as a bare JSON array, not wrapped in an object.
        /// </summary>
        public Task<SaveResult> CheckBugExists(List<string> bugs, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.CheckBugExists, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<SaveResult>(method, bugs, cancellationToken);
        }

        public Task<List<int>> CheckDuplicateAsync(BugModel model, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.CheckDuplicateAsync, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<List<int>>(method, model, cancellationToken);
        }

        public Task<int> AttachToBugs(AttachToBugsDto model, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.AttachToBugs, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, model, cancellationToken);
        }

        /// <summary>
        /// Both ids are posted in one JSON object with bugId and commentId properties, and the
        /// reply is parsed as an integer.
        /// </summary>
        public Task<int> GetCommentNumber(int bugId, int commentId, CancellationToken cancellationToken = default)
        {
            var method = ApiEndpoints.GetEndpoint(ApiEndpoints.GetCommentNumber, ApiEndpoints.ApiVersion.V2);
            return ExecutePostAsync<int>(method, new { bugId, commentId }, cancellationToken);
        }
    }
}
