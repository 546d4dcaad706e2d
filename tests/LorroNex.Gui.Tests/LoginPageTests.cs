/*
 * Render LoginPage on the headless platform, bound to a real LoginViewModel built over two
 * in-memory fakes. The click is sent as mouse input at the button's centre, so it goes through hit
 * testing and the enabled state, not through the command directly. Without an email the Sign in
 * button is disabled and the fake records no login. Once the email is set, the same click makes
 * exactly one login call.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using LorroNex.Client.Models.Auth;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.ViewModels;
using LorroNex.Gui.Views.Pages;
using Xunit;

namespace LorroNex.Gui.Tests;

public class LoginPageTests
{
    [AvaloniaFact]
    public void SignInWithoutEmailIsRefusedAndSendsNoRequest()
    {
        var session = new RecordingSession();
        // Server URL and password are filled in, so the empty email is the only missing field.
        var vm = new LoginViewModel(session, new MemorySettings()) { ServerUrl = "http://127.0.0.1:9", Password = "secret" };
        var window = new Window { Width = 800, Height = 700, Content = new LoginPage { DataContext = vm } };
        window.Show();
        // Runs the queued dispatcher work (layout, bindings) so that the button exists and its
        // enabled state is applied.
        Dispatcher.UIThread.RunJobs();
        // Found by its bound command rather than by its text; Single throws if there is no such
        // button or more than one.
        var signIn = window.GetVisualDescendants().OfType<Button>().Single(b => ReferenceEquals(b.Command, vm.LoginCommand));

        Assert.False(signIn.IsEffectivelyEnabled);
        Click(window, signIn);
        Assert.Equal(0, session.LoginCalls);

        // With the email filled in, the same click reaches the account service.
        vm.Email = "user@example.com";
        // Lets the command's changed can-execute state reach the button before the next click.
        Dispatcher.UIThread.RunJobs();
        Click(window, signIn);
        // The fake returns a completed task, so the call is counted by the time RunJobs inside
        // Click returns.
        Assert.Equal(1, session.LoginCalls);
        window.Close();
    }

    private static void Click(Window window, Control control)
    {
        // The centre is taken in the control's own coordinates and translated to the window's; the
        // ! assumes both are in the same visual tree.
        var center = control.TranslatePoint(new Point(control.Bounds.Width / 2, control.Bounds.Height / 2), window)!.Value;
        window.MouseDown(center, MouseButton.Left);
        window.MouseUp(center, MouseButton.Left);
        Dispatcher.UIThread.RunJobs();
    }

    /// <summary>
    /// Counts LoginAsync calls; every other member returns an empty or null result, and the event
    /// accessors drop all subscriptions.
    /// </summary>
    private sealed class RecordingSession : IAccountSessionService
    {
        public int LoginCalls;
        public AuthSession? CurrentSession => null;
        public bool IsLoggedIn => false;
        public event EventHandler? SessionChanged { add { } remove { } }

        public Task<AuthSession> LoginAsync(string serverUrl, string email, string password, CancellationToken cancellationToken = default)
        {
            LoginCalls++;
            return Task.FromResult(new AuthSession { ServerUrl = serverUrl, AccessToken = "token" });
        }

        public Task<AuthSession?> TryRestoreSessionAsync(CancellationToken cancellationToken = default) => Task.FromResult<AuthSession?>(null);
        public Task<IReadOnlyList<MyNetworkInfo>> GetMyNetworksAsync(CancellationToken cancellationToken = default) =>
            Task.FromResult<IReadOnlyList<MyNetworkInfo>>(Array.Empty<MyNetworkInfo>());
        public Task LogoutAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
    }

    /// <summary>
    /// Keeps the settings only in memory: LoadAsync and SaveAsync do nothing, and no
    /// SettingsChanged handler is ever kept.
    /// </summary>
    private sealed class MemorySettings : IGuiSettingsService
    {
        public string? RegisterServerUrl { get; set; }
        public string? RegisterNetworkIdOrCode { get; set; }
        public string Language { get; set; } = "en";
        public string Theme { get; set; } = "Light";
        public event EventHandler? SettingsChanged { add { } remove { } }
        public Task LoadAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task SaveAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public void NotifyChanged() { }
    }
}
