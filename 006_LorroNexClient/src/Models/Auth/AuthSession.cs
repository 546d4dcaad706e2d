namespace LorroNex.Client.Models.Auth;

/// <summary>
/// A signed-in user account on one coordination server: the access token that account routes
/// take as `Authorization: Bearer` and that registration passes on as the user token.
/// </summary>
public sealed class AuthSession
{
    public string ServerUrl { get; set; } = string.Empty;

    public string AccessToken { get; set; } = string.Empty;

    public AuthUser User { get; set; } = new();
}

/// <summary>The account a session belongs to.</summary>
public sealed class AuthUser
{
    public string Email { get; set; } = string.Empty;
}
