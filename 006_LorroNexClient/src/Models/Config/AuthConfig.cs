/*
 * Holds the account's email, display name and server URL, each empty by default.
 */
namespace LorroNex.Client.Models.Config;

public class AuthConfig
{
    public string Email { get; set; } = string.Empty;

    public string DisplayName { get; set; } = string.Empty;

    public string ServerUrl { get; set; } = string.Empty;
}
