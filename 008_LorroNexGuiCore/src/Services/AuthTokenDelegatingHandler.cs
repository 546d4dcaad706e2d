using System.Net;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Puts the local API token (<see cref="LocalApiService.s_currentAuthToken"/>) on each request as
/// <c>X-Auth-Token</c>. The service makes a new token on every start, so a 401 re-reads the token
/// file and, when it holds another token, sends the request once more.
/// </summary>
public sealed class AuthTokenDelegatingHandler : DelegatingHandler
{
    public const string HeaderName = "X-Auth-Token";

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var sent = SetToken(request, LocalApiService.s_currentAuthToken);
        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        if (response.StatusCode != HttpStatusCode.Unauthorized)
            return response;

        var fresh = LocalApiService.ReloadAuthToken();
        if (string.IsNullOrEmpty(fresh) || fresh == sent)
            return response;

        response.Dispose();
        SetToken(request, fresh);
        return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
    }

    private static string? SetToken(HttpRequestMessage request, string? token)
    {
        request.Headers.Remove(HeaderName);
        // With no token the header is left off, as AiAssistantService does.
        if (!string.IsNullOrEmpty(token))
            request.Headers.TryAddWithoutValidation(HeaderName, token);
        return token;
    }
}
