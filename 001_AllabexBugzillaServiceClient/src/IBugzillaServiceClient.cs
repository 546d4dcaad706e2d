/*
 * Declares the asynchronous operations a client offers against a Bugzilla service. These cover
 * reading employee bug and test reports, users, products, bugs, documents and CC lists, and
 * creating, updating, commenting on and attaching to bugs. Every member returns a Task and accepts
 * a CancellationToken. The interface extends IDisposable, so callers dispose a client once they
 * are done with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Allabex.BugzillaService.Common;
using Allabex.BugzillaService.Common.Dtos;
using System.Net.Http;

namespace Allabex.BugzillaService.Client;

public interface IBugzillaServiceClient : IDisposable
{
    /// <summary>
    /// The first four queries require an explicit cancellation token, while later members default
    /// it. This overload takes a raw query string; the next takes a structured adapter model.
    /// </summary>
    Task<RelationalOutcomeDto> GetEmployeBugs(string query, CancellationToken cancellationToken);
    Task<RelationalOutcomeDto> GetEmployeBugs(EmployeAdapterDto model, CancellationToken cancellationToken);
    Task<RelationalOutcomeDto> GetEmployeTests(EmployeAdapterDto model, CancellationToken cancellationToken);
	Task<RelationalOutcomeDto> GetEmployeTestsList(EmployeAdapterDto model, CancellationToken cancellationToken);
	Task<bool> CheckAccess(CancellationToken cancellationToken = default);
	Task<List<UserItem>> GetUsers(CancellationToken cancellationToken = default);
	Task<List<Product>> GetProducts(CancellationToken cancellationToken = default);
	Task<ProductCvmDto> GetProductCVM(int id, CancellationToken cancellationToken = default);
	Task<BugModel> GetBugById(int id, CancellationToken cancellationToken = default);
	Task<RelationalOutcomeDto> GetDocumentById(int id, CancellationToken cancellationToken = default);
	Task<int> AddCommentToBugAsync(BugCommentModel bugComment, CancellationToken cancellationToken = default);
    Task<string> GetBugzillaDBParametrs(string dataSourceType, CancellationToken cancellationToken = default);
	Task<int> SubmitBug(BugModel model, CancellationToken cancellationToken = default);
    Task<List<BugModel>> GetUserBugsAsync(string email, CancellationToken cancellationToken = default);
	/// <summary>
	/// Submitting and updating both come in two forms: one takes a BugModel, the other takes
	/// multipart form content that the caller has already built as an HTTP body.
	/// </summary>
	Task<int> SubmitBug(MultipartFormDataContent content, CancellationToken cancellationToken = default);
	Task<int> UpdateBug(BugModel model, CancellationToken cancellationToken = default);
	Task<int> UpdateBug(MultipartFormDataContent content, CancellationToken cancellationToken = default);
	Task<int> SendBug(BugModel model, CancellationToken cancellationToken = default);
	/// <summary>
	/// Bug identifiers are passed as strings here, whereas most other members take integer ids.
	/// </summary>
	Task<SaveResult> CheckBugExists(List<string> bugs, CancellationToken cancellationToken = default);
	Task<List<int>> CheckDuplicateAsync(BugModel model, CancellationToken cancellationToken = default);
	Task<int> AttachToBugs(AttachToBugsDto model, CancellationToken cancellationToken = default);
	Task<int> GetCommentNumber(int bugId, int commentId, CancellationToken cancellationToken = default);
	Task SetCCListToBug(SetCCListToBugDto dto, CancellationToken cancellationToken = default);
	/// <summary>
	/// The CC list comes back as an untyped DataTable rather than a list of DTOs.
	/// </summary>
	Task<DataTable> GetCCList(int bugId, CancellationToken cancellationToken = default);
	Task<bool> AttachFileLinksToComment(AttachFileLinksToCommentDto dto, CancellationToken cancellationToken = default);
}
