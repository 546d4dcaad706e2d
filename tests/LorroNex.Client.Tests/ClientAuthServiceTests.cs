/*
 * Runs the coordination server as a process, configured with two networks and one member account
 * in both, and shares it across the class. Each test gets its own file-backed credential store.
 * The tests sign in, restore the session from a new ClientAuthService over the same store, list
 * networks and sign out, and check that a wrong password stores nothing.
 */
using LorroNex.Client.Core.Services.Auth;

namespace LorroNex.Client.Tests;

/// <summary>The coordination stand-in with one account in two networks.</summary>
public sealed class AuthServerFixture : IDisposable
{
    /// <summary>
    /// Array settings are bound by index through command-line keys such as Networks:0:Name.
    /// </summary>
    private readonly CoordinationServerProcess _server = new(
        "--Networks:0:Name=Home", "--Networks:0:JoinCode=home", "--Networks:0:Cidr=100.64.0.0/24",
        "--Networks:1:Name=Office", "--Networks:1:JoinCode=office", "--Networks:1:Cidr=100.64.1.0/24",
        "--Users:0:Email=ann@example.com", "--Users:0:Password=secret", "--Users:0:Role=member",
        "--Users:0:Networks:0=home", "--Users:0:Networks:1=office");

    public string Url => _server.Url;

    public void Dispose() => _server.Dispose();
}

public class ClientAuthServiceTests(AuthServerFixture server) : IClassFixture<AuthServerFixture>
{
    /// <summary>
    /// A fresh temporary directory per store keeps the sessions of different tests apart.
    /// </summary>
    private static UserCredentialStore NewStore() =>
        new(Path.Combine(Directory.CreateTempSubdirectory("lnauth").FullName, "session.json"));

    [Fact]
    public async Task SignInListsNetworksSurvivesRestartAndSignsOut()
    {
        var store = NewStore();
        var session = await new ClientAuthService(store, null).LoginAsync(server.Url, "ann@example.com", "secret");
        Assert.Equal("ann@example.com", session.User.Email);

        // A later run finds the stored session and uses its token.
        var later = new ClientAuthService(store, null);
        var restored = await later.TryRestoreSessionAsync();
        Assert.Equal(session.AccessToken, restored?.AccessToken);
        var networks = await later.GetMyNetworksAsync(restored!.ServerUrl, restored.AccessToken);
        Assert.Equal(new[] { "Home", "Office" }, networks.Select(n => n.Name).OrderBy(n => n));
        Assert.All(networks, n => Assert.False(string.IsNullOrEmpty(n.NetworkId)));

        // Logout clears the stored session and ends the token on the server: a new service finds
        // nothing to restore, and the old token is refused.
        await later.LogoutAsync(restored.ServerUrl, restored.AccessToken);
        Assert.Null(await new ClientAuthService(store, null).TryRestoreSessionAsync());
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => later.GetMyNetworksAsync(server.Url, session.AccessToken));
    }

    [Fact]
    public async Task WrongPasswordIsRefusedAndNothingIsStored()
    {
        var store = NewStore();
        var auth = new ClientAuthService(store, null);
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => auth.LoginAsync(server.Url, "ann@example.com", "wrong"));
        Assert.Null(await auth.TryRestoreSessionAsync());
        // A refused login writes no session file.
        Assert.False(File.Exists(store.FilePath));
    }
}
