/*
 * Wraps ClientAuthService to keep one current AuthSession in memory and to tell listeners about
 * changes through SessionChanged. Login and logout replace the session and raise the event every
 * time. Restore raises it only when the session really differs. GetMyNetworksAsync restores the
 * session first, so each network lookup uses the newest token, and it throws when no session can
 * be restored.
 */
using LorroNex.Client.Core.Services.Auth;
using LorroNex.Client.Models.Auth;

namespace LorroNex.Gui.Core.Services;

public sealed class AccountSessionService : IAccountSessionService
{
    private readonly ClientAuthService _authService;

    public AccountSessionService(ClientAuthService authService)
    {
        _authService = authService ?? throw new ArgumentNullException(nameof(authService));
    }

    public AuthSession? CurrentSession { get; private set; }

    public bool IsLoggedIn => CurrentSession != null;

    public event EventHandler? SessionChanged;

    public async Task<AuthSession?> LoginAsync(string serverUrl, string email, string password, CancellationToken cancellationToken = default)
    {
        var session = await _authService.LoginAsync(serverUrl, email, password, cancellationToken);
        CurrentSession = session;
        SessionChanged?.Invoke(this, EventArgs.Empty);
        return session;
    }

    public async Task<AuthSession?> TryRestoreSessionAsync(CancellationToken cancellationToken = default)
    {
        var session = await _authService.TryRestoreSessionAsync(cancellationToken);
        // The session counts as unchanged when both values are the same reference (including both
        // null) or when both exist with ordinally equal access tokens. A switch between null and a
        // session always counts as a change.
        var changed = !ReferenceEquals(session, CurrentSession)
            && (session == null || CurrentSession == null || !string.Equals(session.AccessToken, CurrentSession.AccessToken, StringComparison.Ordinal));
        // This assignment runs even when nothing counts as changed, so CurrentSession always holds
        // the newest object returned.
        CurrentSession = session;
        if (changed)
        {
            SessionChanged?.Invoke(this, EventArgs.Empty);
        }

        return session;
    }

    public async Task<IReadOnlyList<MyNetworkInfo>> GetMyNetworksAsync(CancellationToken cancellationToken = default)
    {
        var session = await TryRestoreSessionAsync(cancellationToken);
        if (session == null)
        {
            throw new InvalidOperationException(LocalizationService.Instance.T("Errors_SessionExpired"));
        }

        return await _authService.GetMyNetworksAsync(session.ServerUrl, session.AccessToken, cancellationToken);
    }

    public async Task LogoutAsync(CancellationToken cancellationToken = default)
    {
        var currentSession = CurrentSession;
        if (currentSession != null)
        {
            // If this call throws, the exception escapes before the clear below, so CurrentSession
            // stays set and no event is raised.
            await _authService.LogoutAsync(currentSession.ServerUrl, currentSession.AccessToken, cancellationToken);
        }

        CurrentSession = null;
        SessionChanged?.Invoke(this, EventArgs.Empty);
    }
}
