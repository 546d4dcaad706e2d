using System.Net;
using System.Net.Sockets;
using Avalonia.Headless.XUnit;
using LorroNex.Gui.Core.Extensions;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LorroNex.Gui.Tests;

public class RestartServiceTests
{
    /// <summary>
    /// The service's executable sits beside the GUI (here: beside the tests, see the project file);
    /// the shell starts it as its child and Restart service stops and starts it again. The service
    /// writes a new token at every start. On the UI thread, as in the program.
    /// </summary>
    [AvaloniaFact]
    public async Task RestartServiceStopsTheServiceAndBringsItBack()
    {
        var root = Directory.CreateTempSubdirectory("lorronex-gui-restart-").FullName;
        var apiPort = FreePort();
        File.WriteAllText(Path.Combine(root, "config.yaml"),
            $"api:\n  local_api_port: {apiPort}\nnetwork:\n  interface_name: lnxguirst\n  listen_port: {FreePort()}\n");
        Directory.CreateDirectory(Path.Combine(root, "config"));
        Environment.SetEnvironmentVariable("LORRONEX_DATA_DIR", root);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
        var tokenFile = Path.Combine(root, LocalApiService.TokenFileName);
        var provider = new ServiceCollection().AddGuiCore().BuildServiceProvider();
        var shell = provider.GetRequiredService<ShellViewModel>();
        try
        {
            await shell.InitializeAsync();
            var firstToken = await WaitForNewTokenAsync(tokenFile, apiPort, null);

            await shell.RestartServiceCommand.ExecuteAsync(null);
            await WaitForNewTokenAsync(tokenFile, apiPort, firstToken);

            Assert.True(shell.IsServiceRunning, shell.ErrorMessage);
        }
        finally
        {
            await shell.ShutdownAsync();
            await provider.GetRequiredService<IServiceProcessManager>().StopServiceAsync();
            await provider.DisposeAsync();
            Environment.SetEnvironmentVariable("LORRONEX_DATA_DIR", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            try { Directory.Delete(root, recursive: true); } catch (IOException) { }
        }
    }

    /// <summary>The token of a service start other than the one given, once that service answers.</summary>
    private static async Task<string> WaitForNewTokenAsync(string tokenFile, int apiPort, string? oldToken)
    {
        using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
        for (var deadline = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < deadline; await Task.Delay(250))
        {
            try
            {
                if (File.Exists(tokenFile) && File.ReadAllText(tokenFile) is { Length: > 0 } token && token != oldToken
                    && (await http.GetAsync($"http://127.0.0.1:{apiPort}/health")).IsSuccessStatusCode)
                    return token;
            }
            catch (HttpRequestException)
            {
            }
        }
        throw new TimeoutException("No service answered with a new token");
    }

    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
