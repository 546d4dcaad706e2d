/*
 * Declares how client updates are handled: forced updates arrive as a string payload, and there
 * are calls to look up the version and check for updates.
 */
using System.IO.Compression;
using System.Net.Http;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;
using LorroNex.Client.Core.Services.Core.SubServices;
using LorroNex.Client.Exceptions;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// ProcessForceUpdateAsync returns a bool. Like CheckForUpdatesAsync, it takes no cancellation
/// token.
/// </summary>
public interface IClientUpdateService
{
    /// <summary>处理心跳响应中的强制更新载荷</summary>
    Task<bool> ProcessForceUpdateAsync(string payload);

    /// <summary>获取当前客户端版本</summary>
    string GetCurrentVersion();

    /// <summary>检查更新</summary>
    Task<UpdateCheckResult> CheckForUpdatesAsync();
}
