/*
 * Declares the client-side contract for appeals: creating and transferring them, reading feeds,
 * details and history, comments, favorites, rating, linked contracts and employees, and file
 * downloads. Every method takes a request object plus a cancellation token that defaults to none,
 * and returns a Task. Connection settings come from the inherited IEntityClient properties.
 * List-style calls return PagedResponse wrappers. Single-item reads and commands return their own
 * response type or a BoolResponse or BaseResponse.
 */
using Allabex.DeskService.Common.Dto.Comment;
using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Requests.Appeals;
using Allabex.DeskService.Common.Requests.Appeals.Comment;
using Allabex.DeskService.Common.Responses;
using Allabex.DeskService.Common.Responses.Appeals;
using Allabex.DeskService.Common.Responses.Appeals.Comment;
using Allabex.DeskService.Common.Responses.Contract;

namespace Allabex.DeskService.Client.Abstract;

public interface IAppealClient : IEntityClient
{
    /// <summary>
    /// Plain, transferred and call-center creation all return CreateAppealResponse, so callers
    /// handle a new appeal the same way whichever path made it.
    /// </summary>
    Task<CreateAppealResponse> CreateAppealAsync(CreateAppealRequest request, CancellationToken cancellationToken = default);
    Task<CreateAppealResponse> TransferAppealAsync(TransferAppealRequest request, CancellationToken cancellationToken = default);
    Task<CreateAppealResponse> CreateCallCenterAsync(CreateAppealCallCenterRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Attachments have their own request but are answered with the AddCommentResponse type that
    /// AddCommentAsync also returns.
    /// </summary>
    Task<AddCommentResponse> AddAttachmentsAsync(AddAttachmentsRequest request, CancellationToken cancellationToken = default);
    Task<GetAppealResponse> GetAppealAsync(AppealRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// The feed and SearchAsync return the same paged AppealFeedItemResponse items and differ only
    /// in their request type.
    /// </summary>
    Task<PagedResponse<AppealFeedItemResponse>> GetFeedAsync(FeedRequest request, CancellationToken cancellationToken = default);
    Task<AppealDetailResponse> GetDetailAsync(AppealDetailsRequest request, CancellationToken cancellationToken = default);
    Task<AppealHistoryResponse> GetHistoryAsync(BaseAppealIdRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> CancelAppealAsync(CancelAppealRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<AppealFeedItemResponse>> SearchAsync(SearchAppealsRequest searchRequest, CancellationToken cancellationToken = default);
    Task<AddCommentResponse> AddCommentAsync(AddCommentRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// The three comment reads share GetCommentsRequest; the first two page CommentDto items and
    /// the group variant pages CommentGroupDto instead.
    /// </summary>
    Task<PagedResponse<CommentDto>> GetCommentsAsync(GetCommentsRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<CommentDto>> GetDateCommentsAsync(GetCommentsRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<CommentGroupDto>> GetGroupCommentsAsync(GetCommentsRequest request, CancellationToken cancellationToken = default);
    Task<BaseResponse> TransferCommentAsync(TransferCommentRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Privacy, resolution and request-info updates all take the same UpdateCommentRequest and
    /// return BaseResponse.
    /// </summary>
    Task<BaseResponse> SetCommentPrivacyAsync(UpdateCommentRequest request, CancellationToken cancellationToken = default);
    Task<BaseResponse> SetCommentResolutionAsync(UpdateCommentRequest request, CancellationToken cancellationToken = default);
    Task<BaseResponse> SetCommentRequestInfoAsync(UpdateCommentRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> AddFavoriteAsync(AddFavoriteAppealRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> RemoveFavoriteAsync(RemoveFavoriteAppealRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<AppealFavoriteResponse>> GetFavoritesAsync(GetFavoriteAppealsRequest request, CancellationToken cancellationToken = default);
    Task<CommentResponse> RateAppealAsync(RateAppealRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Contracts, license keys and employees are all looked up with the BaseAppealIdRequest that
    /// GetHistoryAsync also takes.
    /// </summary>
    Task<ContractResponse> GetContractsAsync(BaseAppealIdRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<ContractLicenseKeyResponse>> GetLicenseKeysAsync(BaseAppealIdRequest request, CancellationToken cancellationToken = default);
    Task<DictionaryResponse> GetEmployeesAsync(BaseAppealIdRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> SetEmployeeAsync(EmployeeRequest request, CancellationToken cancellationToken = default);
    Task<PagedResponse<AppealStateResponse>> GetStatusAppealsAsync(StatusAppealsRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// The single download, the list download and the file-info call all take DownloadFilesRequest;
    /// DownloadFileAsync yields one response and DownloadFilesAsync a list.
    /// </summary>
    Task<DownloadFilesResponse> DownloadFileAsync(DownloadFilesRequest filesRequest, CancellationToken cancellationToken = default);
    Task<List<DownloadFilesResponse>> DownloadFilesAsync(DownloadFilesRequest filesRequest, CancellationToken cancellationToken = default);
    Task<FileInfosResponse> GetFileInfoAsync(DownloadFilesRequest filesRequest, CancellationToken cancellationToken = default);
}
