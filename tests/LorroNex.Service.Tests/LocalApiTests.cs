/*
 * Drives the service's local HTTP API end to end against one real service process. The fixture
 * starts that process once and hands every test in the class the same client, which already
 * carries the token and a loopback Host header. Because of this, all tests share one data
 * directory and one stored rule list. Rules a test creates are deleted before it ends. The
 * requests are refused without a token or with a foreign Host header, an ACL rule goes through
 * create, update, list and delete, rules survive an add while the rule file is held, and a second
 * service on the same directory exits with code 2.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using LorroNex.Shared.Models;

namespace LorroNex.Service.Tests;

/// <summary>One service process (no root needed) shared by the local API tests.</summary>
public sealed class ServiceFixture : IAsyncLifetime
{
    public ServiceProcess Service { get; } = new();
    /// <summary>
    /// Null until InitializeAsync runs, which xUnit does before any test in the class.
    /// </summary>
    public HttpClient Client { get; private set; } = null!;

    public async Task InitializeAsync() => Client = await Service.ConnectAsync();

    public Task DisposeAsync()
    {
        // The null-conditional covers an InitializeAsync that threw inside ConnectAsync, so Client
        // was never set.
        Client?.Dispose();
        Service.Dispose();
        return Task.CompletedTask;
    }
}

public class LocalApiTests : IClassFixture<ServiceFixture>
{
    private readonly ServiceFixture _fixture;

    public LocalApiTests(ServiceFixture fixture) => _fixture = fixture;

    [Fact]
    public async Task RequestWithoutToken_IsRefused()
    {
        // Only the base address is copied, so this client lacks the X-Auth-Token header. Its Host
        // still comes from the loopback base address, so the missing token is the only thing under
        // test.
        using var client = new HttpClient { BaseAddress = _fixture.Client.BaseAddress };

        var response = await client.GetAsync(LocalApiRoutes.Status);

        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
    }

    [Fact]
    public async Task NonLoopbackHost_IsRefused()
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, LocalApiRoutes.Status);
        // The fixture client still sends its token, so the 403 can come only from the Host check.
        request.Headers.Host = "lorronex.example.com";

        var response = await _fixture.Client.SendAsync(request);

        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }

    [Fact]
    public async Task AclRules_CreateListUpdateDelete()
    {
        var client = _fixture.Client;

        // The name is padded with spaces and the action is upper case. The asserts below expect
        // the stored rule to have a trimmed name and a lower-case action.
        var created = await client.PostAsJsonAsync(LocalApiRoutes.AclRules,
            new { name = " block ssh ", action = "DENY", direction = "inbound", protocol = "tcp", destinationPort = "22" });
        created.EnsureSuccessStatusCode();
        var rule = await created.Content.ReadFromJsonAsync<JsonElement>();
        var id = rule.GetProperty("id").GetString()!;
        Assert.Equal("block ssh", rule.GetProperty("name").GetString());
        Assert.Equal("deny", rule.GetProperty("action").GetString());

        // The PUT answers 204 with no body, so the change is checked by reading the list back.
        var update = await client.PutAsJsonAsync(LocalApiRoutes.AclRule(id),
            new { name = "allow ssh", action = "allow", direction = "inbound", protocol = "tcp", destinationPort = "22" });
        Assert.Equal(HttpStatusCode.NoContent, update.StatusCode);

        var listed = await client.GetFromJsonAsync<JsonElement>(LocalApiRoutes.AclRules);
        var stored = listed.EnumerateArray().Single(r => r.GetProperty("id").GetString() == id);
        Assert.Equal("allow ssh", stored.GetProperty("name").GetString());
        Assert.Equal("allow", stored.GetProperty("action").GetString());

        Assert.Equal(HttpStatusCode.NoContent, (await client.DeleteAsync(LocalApiRoutes.AclRule(id))).StatusCode);
        // Deleting the same id a second time must give 404 rather than another 204.
        Assert.Equal(HttpStatusCode.NotFound, (await client.DeleteAsync(LocalApiRoutes.AclRule(id))).StatusCode);
        listed = await client.GetFromJsonAsync<JsonElement>(LocalApiRoutes.AclRules);
        Assert.DoesNotContain(listed.EnumerateArray(), r => r.GetProperty("id").GetString() == id);
    }

    [Fact]
    public async Task AclRules_AddWhileTheRuleFileIsLocked_KeepsTheStoredRules()
    {
        var client = _fixture.Client;
        var created = await client.PostAsJsonAsync(LocalApiRoutes.AclRules, new { name = "kept" });
        created.EnsureSuccessStatusCode();
        // This id is kept to check that this rule is still stored after the add that runs while
        // the file is held.
        var id = (await created.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetString();

        // Another program (an editor, a backup) holds the rule file while a rule is added.
        using (new FileStream(Path.Combine(_fixture.Service.DataDir, "acl-rules.json"), FileMode.Open, FileAccess.Read, FileShare.None))
        {
            // The status of this add is not asserted; only the earlier rule's survival is.
            await client.PostAsJsonAsync(LocalApiRoutes.AclRules, new { name = "added" });
        }

        var listed = await client.GetFromJsonAsync<JsonElement>(LocalApiRoutes.AclRules);
        Assert.Contains(listed.EnumerateArray(), r => r.GetProperty("id").GetString() == id);
        // The rule store is shared through the fixture, so the test removes what it added.
        await client.DeleteAsync(LocalApiRoutes.AclRule(id!));
    }

    [Fact]
    public void SecondServiceOnSameDataDirectory_ExitsWithCode2()
    {
        // Started on the fixture's data directory while the fixture's service is still running.
        using var second = ServiceProcess.Start(_fixture.Service.DataDir);
        // Both streams are drained so the child cannot stall on a full pipe before it exits.
        second.OutputDataReceived += (_, _) => { };
        second.ErrorDataReceived += (_, _) => { };
        second.BeginOutputReadLine();
        second.BeginErrorReadLine();

        // WaitForExit returns false if the process is still running after 60 seconds.
        Assert.True(second.WaitForExit(60000), "the second service kept running");
        Assert.Equal(2, second.ExitCode);
    }
}
