/*
 * Declares dictionary reads and refreshes plus customer, executor, vendor and identifier lookups,
 * each taking a request and an optional cancellation token. Full-item dictionaries return
 * DictionaryResponse of DictionaryItemFullResponse, customers use DictionaryItemValuesResponse
 * items, and vendors come back as a plain list.
 */
using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Requests.Appeals;
using Allabex.DeskService.Common.Requests.Dictionary;
using Allabex.DeskService.Common.Responses;
using Allabex.DeskService.Common.Responses.Accounts;

namespace Allabex.DeskService.Client.Abstract;

public interface IDictionaryClient : IEntityClient
{
	Task<DictionaryResponse<DictionaryItemFullResponse>> GetDictionaryVendorAsync(VendorDictionaryRequest request, CancellationToken cancellationToken = default);

	Task<DictionaryResponse<DictionaryItemFullResponse>> GetDictionaryAsync(DictionaryRequest request, CancellationToken cancellationToken = default);

	/// <summary>
	/// Uses the same DictionaryRequest as GetDictionaryAsync but answers only with a BoolResponse
	/// flag.
	/// </summary>
	Task<BoolResponse> RefreshDictionaryAsync(DictionaryRequest request, CancellationToken cancellationToken = default);

	Task<BoolResponse> RefreshPublicDictionariesAsync(BaseRequest request, CancellationToken cancellationToken = default);

	Task<DictionaryResponse<DictionaryItemValuesResponse>> GetCustomersAsync(GetCustomersRequest request, CancellationToken cancellationToken = default);

	Task<DictionaryResponse<DictionaryItemFullResponse>> GetKSExecutorsAsync(GetExecutorsRequest request, CancellationToken cancellationToken = default);

	Task<DictionaryResponse<DictionaryItemFullResponse>> GetPartnerExecutorsAsync(GetExecutorsRequest request, CancellationToken cancellationToken = default);

	Task<List<VendorResponse>> GetVendorsAsync(BaseRequest baseRequest, CancellationToken cancellationToken = default);

	/// <summary>
	/// This call and GetMobileClientIdAsync both take a BaseUserRequest and return a single value
	/// in a TextResponse.
	/// </summary>
	Task<TextResponse> GetAddressServiceKsIdAsync(BaseUserRequest request, CancellationToken cancellationToken = default);

	Task<TextResponse> GetMobileClientIdAsync(BaseUserRequest baseUserRequest, CancellationToken cancellationToken = default);
}
