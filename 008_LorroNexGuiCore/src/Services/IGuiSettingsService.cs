/*
 * Holds persisted GUI settings as mutable properties; LoadAsync and SaveAsync move them to and
 * from storage, while NotifyChanged and SettingsChanged form the change signal for other
 * components.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorroNex.Gui.Core.Services;

/// <summary>桌面端持久化设置（登录后地址、网络标识、语言、主题等）。</summary>
public interface IGuiSettingsService
{
    string? RegisterServerUrl { get; set; }
    string? RegisterNetworkIdOrCode { get; set; }
    string Language { get; set; }
    string Theme { get; set; }
    Task LoadAsync(CancellationToken cancellationToken = default);
    Task SaveAsync(CancellationToken cancellationToken = default);
    void NotifyChanged();
    event EventHandler? SettingsChanged;
}
