using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using LorroNex.Gui.Core.Extensions;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Views;
using LorroNex.Gui.Views.Pages;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LorroNex.Gui.Tests;

public class MainWindowTests
{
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
            Assert.IsType<DashboardPage>(host.Children.Single(c => c.IsVisible));

            // The sidebar reaches every page but Login and NetworkSelection, which the shell opens itself.
            var navButtons = window.GetVisualDescendants().OfType<Button>().Where(b => b.Classes.Contains("nav")).ToList();
            var targets = navButtons.Select(b => (b.Command!, (string)b.CommandParameter!))
                .Append((shell.NavigateCommand, "Login")).Append((shell.NavigateCommand, "NetworkSelection")).ToList();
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
}
