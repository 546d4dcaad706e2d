/*
 * Keeps four GUI settings in memory and stores them as JSON in a per-user application data folder.
 * LoadAsync and SaveAsync share a single-slot semaphore, so a read and a write never touch the
 * file at the same time. Loading keeps the current values for fields that are missing or blank,
 * and logs any failure without throwing. Saving writes a temporary file and then moves it over the
 * target, and passes any failure on to the caller. SettingsChanged fires only when a caller
 * invokes NotifyChanged; neither load nor save raises it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 本地 GUI 设置服务（文件系统 JSON 存储，完全本地，不依赖后端服务）
/// <para>
/// 存储位置：%APPDATA%\LorroNex\gui-settings.json
/// </para>
/// </summary>
public sealed class GuiSettingsService : IGuiSettingsService, IDisposable
{
    private readonly ILogger<GuiSettingsService>? _logger;
    private readonly string _filePath;
    private readonly SemaphoreSlim _ioLock = new(1, 1);
    private bool _disposed;

    /// <summary>
    /// These initial values stay in effect until LoadAsync finds non-blank replacements in the
    /// file.
    /// </summary>
    public string RegisterServerUrl { get; set; } = string.Empty;
    public string RegisterNetworkIdOrCode { get; set; } = string.Empty;
    public string Language { get; set; } = "zh-CN";
    public string Theme { get; set; } = string.Empty;

    public GuiSettingsService(ILogger<GuiSettingsService>? logger = null)
    {
        _logger = logger;
        _filePath = ResolveFilePath();
    }

    /// <summary>
    /// 文件路径：%APPDATA%\LorroNex\gui-settings.json
    /// </summary>
    private static string ResolveFilePath()
    {
        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        // When the platform reports no application data folder, a ".lorronex" folder under the
        // user profile is used instead.
        if (string.IsNullOrEmpty(appData))
        {
            appData = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                ".lorronex");
        }

        var dir = Path.Combine(appData, "LorroNex");
        // The directory is created in the constructor, so a later save never fails because the
        // folder is missing.
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, "gui-settings.json");
    }

    public event EventHandler? SettingsChanged;

    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        await _ioLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            // With no file yet, the property defaults remain unchanged.
            if (!File.Exists(_filePath)) return;

            await using var fs = File.OpenRead(_filePath);
            var dto = await JsonSerializer.DeserializeAsync<GuiSettingsDto>(fs, JsonOptions, cancellationToken)
                .ConfigureAwait(false);

            if (dto is null) return;

            if (!string.IsNullOrWhiteSpace(dto.RegisterServerUrl))
                RegisterServerUrl = dto.RegisterServerUrl;
            // Only null is skipped here, so a saved empty string clears this value; the other
            // three fields need non-whitespace text to replace the current value.
            if (dto.RegisterNetworkIdOrCode is not null)
                RegisterNetworkIdOrCode = dto.RegisterNetworkIdOrCode;
            if (!string.IsNullOrWhiteSpace(dto.Language))
                Language = dto.Language;
            if (!string.IsNullOrWhiteSpace(dto.Theme))
                Theme = dto.Theme;
        }
        catch (Exception ex)
        {
            // Corrupt JSON or an I/O error ends up here. Assignments happen only after
            // deserialization succeeds, so a bad file changes nothing.
            _logger?.LogWarning(ex, "Failed to load local GUI settings, using defaults");
        }
        finally
        {
            _ioLock.Release();
        }
    }

    public async Task SaveAsync(CancellationToken cancellationToken = default)
    {
        await _ioLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            var dto = new GuiSettingsDto
            {
                RegisterServerUrl = RegisterServerUrl,
                RegisterNetworkIdOrCode = RegisterNetworkIdOrCode,
                Language = Language,
                Theme = Theme
            };

            // If writing the temporary file fails, the previous settings file is left intact.
            var tmpPath = _filePath + ".tmp";
            await using (var fs = File.Create(tmpPath))
            {
                await JsonSerializer.SerializeAsync(fs, dto, JsonOptions, cancellationToken).ConfigureAwait(false);
            }

            File.Move(tmpPath, _filePath, overwrite: true);
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "Failed to save local GUI settings");
            // Unlike LoadAsync, save errors reach the caller after being logged.
            throw;
        }
        finally
        {
            _ioLock.Release();
        }
    }

    public void NotifyChanged()
    {
        SettingsChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Dispose()
    {
        if (_disposed) return;
        _disposed = true;
        _ioLock.Dispose();
    }

    /// <summary>
    /// Case-insensitive matching lets the loader accept property names in any casing.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    /// <summary>
    /// 内部序列化用 DTO（仅包含 GuiSettingsService 实际使用的属性）
    /// </summary>
    private sealed class GuiSettingsDto
    {
        public string? RegisterServerUrl { get; set; }
        public string? RegisterNetworkIdOrCode { get; set; }
        public string? Language { get; set; }
        public string? Theme { get; set; }
    }
}
