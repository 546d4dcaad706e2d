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

        await using var provider = new Microsoft.Extensions.DependencyInjection.ServiceCollection().AddGuiCore().BuildServiceProvider();
        var subscription = provider.GetRequiredService<StatusSubscriptionService>();
        await subscription.StartAsync(CancellationToken.None);
        var shell = provider.GetRequiredService<ShellViewModel>();
        await shell.InitializeAsync();
        shell.RegisterServerUrl = service.ServerUrl;
        shell.RegisterNetworkIdOrCode = ServiceFixture.JoinCode;
        var pushed = new TaskCompletionSource<StatusEventPayload>(TaskCreationOptions.RunContinuationsAsynchronously);
        subscription.StatusUpdated += (_, payload) =>
        {
            if (payload?.State == "connected")
                pushed.TrySetResult(payload);
        };

        try
        {
            await shell.ConnectCommand.ExecuteAsync(null);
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
            throw new Exception($"Shell: {shell.StatusText} / {shell.ErrorMessage}\nService:\n{service.ServiceOutput}", ex);
        }
        finally
        {
            await shell.DisconnectCommand.ExecuteAsync(null);
            await shell.ShutdownAsync();
            await subscription.StopAsync(CancellationToken.None);
        }
    }
}
