/*
 * Drive ShellViewModel end to end through the container from AddGuiCore, against the fixture's
 * service and coordination server. Both tests need a TUN device; without one they print a reason
 * and return, so xUnit reports them as passed. The first test runs the Connect command and waits
 * for a pushed "connected" status event. The second runs two shell lifetimes, each in a fresh
 * container, to check that saved settings alone make the second start connect. Every run
 * disconnects in finally, so the shared service is left disconnected for the next test.
 */
using Microsoft.Extensions.DependencyInjection;
using LorroNex.Gui.Core.Extensions;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;

namespace LorroNex.Gui.Core.Tests;

[Collection(ServiceCollection.Name)]
public sealed class ShellConnectTests(ServiceFixture service)
{
    [Fact]
    public async Task Connect_registers_connects_and_shows_the_pushed_state()
    {
        if (ServiceFixture.TunMissing is { } reason)
        {
            Console.WriteLine("Skipped: " + reason);
            return;
        }

        // Fully qualified because this namespace has its own ServiceCollection class, the xUnit
        // collection definition.
        await using var provider = new Microsoft.Extensions.DependencyInjection.ServiceCollection().AddGuiCore().BuildServiceProvider();
        var subscription = provider.GetRequiredService<StatusSubscriptionService>();
        await subscription.StartAsync(CancellationToken.None);
        var shell = provider.GetRequiredService<ShellViewModel>();
        await shell.InitializeAsync();
        shell.RegisterServerUrl = service.ServerUrl;
        shell.RegisterNetworkIdOrCode = ServiceFixture.JoinCode;
        // With RunContinuationsAsynchronously, the awaiting test code does not run inline on the
        // thread that raises StatusUpdated.
        var pushed = new TaskCompletionSource<StatusEventPayload>(TaskCreationOptions.RunContinuationsAsynchronously);
        subscription.StatusUpdated += (_, payload) =>
        {
            // The payload may be null; only a "connected" event completes the task, and
            // TrySetResult ignores any later ones.
            if (payload?.State == "connected")
                pushed.TrySetResult(payload);
        };

        try
        {
            await shell.ConnectCommand.ExecuteAsync(null);
            // The handler is attached before the command runs, so the event cannot be missed;
            // WaitAsync throws TimeoutException after 60 s, which the catch below wraps.
            var connected = await pushed.Task.WaitAsync(TimeSpan.FromSeconds(60));

            Assert.True(shell.IsRegistered, shell.ErrorMessage);
            Assert.Equal(ConnectionState.Connected, shell.ConnectionState);
            Assert.True(shell.IsConnected);
            Assert.StartsWith("100.64.7.", connected.VirtualIp);
            Assert.Equal("lnxguitest", connected.InterfaceName);
            Assert.Equal(connected.VirtualIp, shell.Dashboard.VirtualIp);
        }
        catch (Exception ex) when (ex is not Xunit.Sdk.XunitException)
        {
            // xUnit assertion failures pass through unchanged; any other exception is wrapped with
            // the shell's text and the service log.
            throw new Exception($"Shell: {shell.StatusText} / {shell.ErrorMessage}\nService:\n{service.ServiceOutput}", ex);
        }
        finally
        {
            // Runs even on failure, so the shared service is not left connected for the next test
            // in the collection.
            await shell.DisconnectCommand.ExecuteAsync(null);
            await shell.ShutdownAsync();
            await subscription.StopAsync(CancellationToken.None);
        }
    }

    [Fact]
    public async Task A_node_registered_earlier_and_disconnected_is_connected_at_the_next_start()
    {
        if (ServiceFixture.TunMissing is { } reason)
        {
            Console.WriteLine("Skipped: " + reason);
            return;
        }

        // A first start: server and code saved on the Settings page, which connects; then the user
        // disconnects and closes the GUI.
        await RunShellAsync(async shell =>
        {
            await shell.InitializeAsync();
            shell.Settings.ServerUrl = service.ServerUrl;
            shell.Settings.NetworkIdOrCode = ServiceFixture.JoinCode;
            await shell.Settings.SaveCommand.ExecuteAsync(null);
            // WaitForAsync polls the shell's state rather than waiting for an event.
            await WaitForAsync(shell, ConnectionState.Connected);
            await shell.DisconnectCommand.ExecuteAsync(null);
            await WaitForAsync(shell, ConnectionState.Disconnected);
        });

        // The next start reads the saved settings and connects on its own.
        await RunShellAsync(async shell =>
        {
            // Checked before InitializeAsync: the values come from the settings that RunShellAsync
            // loaded from the XDG_CONFIG_HOME folder written during the first run.
            Assert.Equal(service.ServerUrl, shell.RegisterServerUrl);
            Assert.Equal(ServiceFixture.JoinCode, shell.RegisterNetworkIdOrCode);
            await shell.InitializeAsync();
            await WaitForAsync(shell, ConnectionState.Connected);
        });
    }

    /// <summary>As the app starts: the GUI settings are loaded before the shell is built.</summary>
    private async Task RunShellAsync(Func<ShellViewModel, Task> run)
    {
        // A new container for each run, so nothing carries over in memory; only what was saved to
        // disk does.
        await using var provider = new Microsoft.Extensions.DependencyInjection.ServiceCollection().AddGuiCore().BuildServiceProvider();
        await provider.GetRequiredService<IGuiSettingsService>().LoadAsync();
        var subscription = provider.GetRequiredService<StatusSubscriptionService>();
        await subscription.StartAsync(CancellationToken.None);
        var shell = provider.GetRequiredService<ShellViewModel>();
        try
        {
            await run(shell);
        }
        catch (Exception ex) when (ex is not Xunit.Sdk.XunitException)
        {
            throw new Exception($"Shell: {shell.StatusText} / {shell.ErrorMessage}\nService:\n{service.ServiceOutput}", ex);
        }
        finally
        {
            await shell.DisconnectCommand.ExecuteAsync(null);
            await shell.ShutdownAsync();
            await subscription.StopAsync(CancellationToken.None);
        }
    }

    private static async Task WaitForAsync(ShellViewModel shell, ConnectionState state)
    {
        // The condition is checked before the first delay, so the loop returns at once if the
        // shell is already in that state; otherwise it polls every 250 ms for up to 60 s.
        for (var deadline = DateTime.UtcNow.AddSeconds(60); shell.ConnectionState != state; await Task.Delay(250))
        {
            if (DateTime.UtcNow >= deadline)
                throw new TimeoutException($"Still {shell.ConnectionState} after 60 s, waiting for {state}");
        }
    }
}
