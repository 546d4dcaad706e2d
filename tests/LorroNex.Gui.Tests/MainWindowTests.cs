/*
 * Runs the Avalonia GUI headless on the container built by AddGuiCore. Tests open MainWindow over
 * ShellViewModel, navigate, and check which page control is visible in PageHost. One test checks
 * the Nodes refresh against a local HTTP listener, and one checks TrafficChart's drawing at an
 * offset. AppServices.Root holds the provider only for the length of a test and is reset to null
 * in finally. Dispatcher.UIThread.RunJobs follows each UI action so that queued work finishes
 * before anything is asserted.
 */
using System.Net;
using System.Text;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using LorroNex.Gui.Core.Extensions;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Controls;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Views;
using LorroNex.Gui.Views.Pages;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LorroNex.Gui.Tests;

public class MainWindowTests
{
    /// <summary>
    /// Maps each navigation parameter to the page control it must show; its 14 entries are the
    /// yardstick for the count check below.
    /// </summary>
    private static readonly Dictionary<string, Type> PageTypes = new()
    {
        ["Dashboard"] = typeof(DashboardPage), ["Peers"] = typeof(PeersPage), ["Nodes"] = typeof(NodesPage),
        ["Dns"] = typeof(DnsPage), ["Traffic"] = typeof(TrafficPage), ["Logs"] = typeof(LogsPage),
        ["Acl"] = typeof(AclPage), ["Config"] = typeof(ConfigPage), ["Diagnostics"] = typeof(DiagnosticsPage),
        ["NetworkCheck"] = typeof(NetworkCheckPage), ["AiAssistant"] = typeof(AiAssistantPage),
        ["Settings"] = typeof(SettingsPage), ["Login"] = typeof(LoginPage), ["NetworkSelection"] = typeof(NetworkSelectionPage),
    };

    [AvaloniaFact]
    public void MainWindowOpensAndEveryPageIsReachableWithoutBindingErrors()
    {
        // The sink collects binding errors while it is open; they are checked only after the
        // window closes, so closing is covered too.
        using var sink = new BindingErrorSink();
        var services = new ServiceCollection();
        services.AddGuiCore();
        using var provider = services.BuildServiceProvider();
        AppServices.Root = provider;
        try
        {
            var shell = provider.GetRequiredService<ShellViewModel>();
            var window = new MainWindow { DataContext = shell };
            window.Show();
            Dispatcher.UIThread.RunJobs();
            var host = window.FindControl<Panel>("PageHost")!;
            // Single throws if no child, or more than one, is visible, so exactly one page must
            // show.
            Assert.IsType<DashboardPage>(host.Children.Single(c => c.IsVisible));

            // The sidebar reaches every page but Login and NetworkSelection, which the shell opens itself.
            var navButtons = window.GetVisualDescendants().OfType<Button>().Where(b => b.Classes.Contains("nav")).ToList();
            // Each sidebar button yields its command and string parameter; the casts throw if a
            // nav button lacks either.
            var targets = navButtons.Select(b => (b.Command!, (string)b.CommandParameter!))
                .Append((shell.NavigateCommand, "Login")).Append((shell.NavigateCommand, "NetworkSelection")).ToList();
            // With 12 sidebar pages plus the two appended, 14 distinct names match the map; a name
            // missing from the map makes PageTypes[page] throw below.
            Assert.Equal(PageTypes.Count, targets.Select(t => t.Item2).Distinct().Count());
            foreach (var (command, page) in targets)
            {
                command.Execute(page);
                Dispatcher.UIThread.RunJobs();
                Assert.IsType(PageTypes[page], host.Children.Single(c => c.IsVisible));
            }

            window.Close();
            Assert.Empty(sink.Errors);
        }
        finally
        {
            AppServices.Root = null;
        }
    }

    /// <summary>
    /// Nodes opened before the background warm-up keeps its list fresh: the page is created
    /// visible, so only its attach starts the auto-refresh. The service's local API is a listener
    /// on this machine that answers the node list (its host name counts the requests) and nothing
    /// else; the shell's own load on navigation is the first request.
    /// </summary>
    [AvaloniaFact]
    public async Task NodesPageOpenedFirstRefreshesTheNodeList()
    {
        var root = Directory.CreateTempSubdirectory("lorronex-gui-nodes-").FullName;
        // Takes a port from a helper in another test class, so the listener can bind it.
        var port = RestartServiceTests.FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var served = 0;
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                var isNodes = context.Request.Url!.AbsolutePath == "/api/nodes";
                // Every /api/nodes request raises the counter, so the first answer says node1 and
                // the next node2; any other path gets 404 with an empty object.
                var body = Encoding.UTF8.GetBytes(isNodes ? $"[{{\"nodeId\":\"n1\",\"hostname\":\"node{Interlocked.Increment(ref served)}\"}}]" : "{}");
                context.Response.StatusCode = isNodes ? 200 : 404;
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            }
        });
        // The port and token files in the data directory tell LocalApiService where to connect.
        File.WriteAllText(Path.Combine(root, LocalApiService.PortFileName), port.ToString());
        File.WriteAllText(Path.Combine(root, LocalApiService.TokenFileName), "token");
        // Both variables send data and config into the temp root; finally clears them so later
        // tests are unaffected.
        Environment.SetEnvironmentVariable("LORRONEX_DATA_DIR", root);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
        var services = new ServiceCollection();
        services.AddGuiCore();
        using var provider = services.BuildServiceProvider();
        AppServices.Root = provider;
        try
        {
            var shell = provider.GetRequiredService<ShellViewModel>();
            var window = new MainWindow { DataContext = shell };
            window.Show();
            Dispatcher.UIThread.RunJobs();
            shell.NavigateCommand.Execute("Nodes");
            // Polls every 50 ms for up to 10 s, running UI jobs, until the first node's hostname
            // is neither missing nor node1, which means a second request has been answered.
            for (var deadline = DateTime.UtcNow.AddSeconds(10); shell.Nodes.Nodes.FirstOrDefault()?.Hostname is null or "node1" && DateTime.UtcNow < deadline; await Task.Delay(50))
                Dispatcher.UIThread.RunJobs();

            // Single also shows that the refresh replaced the list rather than appending to it.
            Assert.Equal("node2", Assert.Single(shell.Nodes.Nodes).Hostname);
            window.Close();
        }
        finally
        {
            AppServices.Root = null;
            Environment.SetEnvironmentVariable("LORRONEX_DATA_DIR", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            try { Directory.Delete(root, recursive: true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// A chart placed away from its parent's corner (as on the pages) paints its background over
    /// its own area: Render draws in the chart's coordinates, so the fill starts at 0,0.
    /// </summary>
    [AvaloniaFact]
    public void TrafficChartAtAnOffsetFillsItsOwnArea()
    {
        // The left and top alignment keep the margin in effect, so the chart's bounds start at
        // 30,20.
        var chart = new TrafficChart
        {
            Width = 200, Height = 100, Margin = new Thickness(30, 20, 0, 0),
            HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top,
        };
        var window = new Window { Width = 400, Height = 300, Content = chart };
        window.Show();
        Dispatcher.UIThread.RunJobs();
        Assert.Equal(new Point(30, 20), chart.Bounds.Position);

        // Render is called directly into a recording DrawingGroup, and the test takes its first
        // child as the background, so the fill must be the first thing drawn.
        var drawing = new DrawingGroup();
        using (var context = drawing.Open())
            chart.Render(context);

        var fill = Assert.IsType<GeometryDrawing>(drawing.Children[0]);
        Assert.Equal(new Rect(0, 0, 200, 100), fill.Geometry!.Bounds);
        window.Close();
    }
}
