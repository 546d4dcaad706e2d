/*
 * Contract for the desktop account session: LoginAsync yields an AuthSession,
 * TryRestoreSessionAsync has a nullable result for when nothing is restored, GetMyNetworksAsync
 * lists the account's networks, and SessionChanged signals changes to CurrentSession and
 * IsLoggedIn.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LorroNex.Client.Models.Auth;

namespace LorroNex.Gui.Core.Services;

/// <summary>桌面统一认证会话服务（登录 / 登出 / RefreshToken 续期状态）。</summary>
public interface IAccountSessionService
{
    AuthSession? CurrentSession { get; }
    bool IsLoggedIn { get; }
    event EventHandler? SessionChanged;
    Task<AuthSession> LoginAsync(string serverUrl, string email, string password, CancellationToken cancellationToken = default);
    Task<AuthSession?> TryRestoreSessionAsync(CancellationToken cancellationToken = default);
    Task<IReadOnlyList<MyNetworkInfo>> GetMyNetworksAsync(CancellationToken cancellationToken = default);
    Task LogoutAsync(CancellationToken cancellationToken = default);
}
