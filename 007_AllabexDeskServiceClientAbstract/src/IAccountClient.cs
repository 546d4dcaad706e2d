/*
 * Declares the account operations a client exposes: creating and reading accounts, consent,
 * verification, blocking, avatars, roles and organization lookups. Every method takes one request
 * object and a cancellation token that defaults to none, and returns a Task of a response type.
 * Connection settings come from the inherited IEntityClient properties. A call that changes a
 * state and the call that reads it share one response type, so a caller reads the outcome of a
 * change the same way as the current state.
 */
using Allabex.DeskService.Common.Requests.Accounts;
using Allabex.DeskService.Common.Requests;
using Allabex.DeskService.Common.Responses.Accounts;
using Allabex.DeskService.Common.Responses.Client;

namespace Allabex.DeskService.Client.Abstract;

public interface IAccountClient : IEntityClient
{
    Task<AccountResponse> CreateAccountAsync(CreateAccountRequest account, CancellationToken cancellationToken = default);
    Task<AccountResponse> GetAccountAsync(GetAccountRequest request, CancellationToken cancellationToken = default);
    Task<ConsentStatusResponse> GrantConsentAsync(GrantConsentRequest request, CancellationToken cancellationToken = default);
    Task<ConsentStatusResponse> RevokeConsentAsync(RevokeConsentRequest request, CancellationToken cancellationToken = default);
    Task<ConsentStatusResponse> GetConsentStatusAsync(GetConsentStatusRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Confirm, verify, unverify and status calls all return VerificationStatusResponse, each with
    /// its own request type.
    /// </summary>
    Task<VerificationStatusResponse> ConfirmVerificationAsync(ConfirmVerificationRequest request, CancellationToken cancellationToken = default);
    Task<VerificationStatusResponse> GetVerificationStatusAsync(GetVerificationStatusRequest request, CancellationToken cancellationToken = default);
    Task<VerificationStatusResponse> VerifyAccountAsync(VerifyAccountRequest request, CancellationToken cancellationToken = default);
    Task<VerificationStatusResponse> UnverifyAccountAsync(UnverifyAccountRequest request, CancellationToken cancellationToken = default);
    Task<LockStatusResponse> BlockAccountAsync(BlockAccountRequest request, CancellationToken cancellationToken = default);
    Task<LockStatusResponse> UnBlockAccountAsync(UnblockAccountRequest request, CancellationToken cancellationToken = default);
    Task<LockStatusResponse> GetBlockStatusAsync(GetBlockStatusRequest request, CancellationToken cancellationToken = default);
    Task<AvatarsResponse> GetAvatarsAsync(GetAvatarsRequest request, CancellationToken cancellationToken = default);
    Task<AccountRoleResponse> GetRoleAsync(GetAccountRoleRequest request, CancellationToken cancellationToken = default);
    Task<OrganizationResponse> CheckInnAsync(CheckInnRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Takes only a BaseRequest and returns the same ClientInfoResponse type as
    /// IMetricClient.GetConnectedClientsAsync.
    /// </summary>
    Task<ClientInfoResponse> GetClientInfoAsync(BaseRequest request, CancellationToken cancellationToken = default);
}
