using System.Text.Json;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// The GUI's user-visible strings. The English table is the embedded resource
/// LorroNex.Gui.Core.strings.en.json (key to text); a key missing from it is shown as itself.
/// Views bind the properties below (one per key they use) or the indexer; code calls <see cref="T"/>.
/// </summary>
public sealed class LocalizationService
{
    private const string TableResource = "LorroNex.Gui.Core.strings.en.json";

    private static readonly IReadOnlyDictionary<string, string> Table = LoadTable();

    public static LocalizationService Instance { get; } = new();

    /// <summary>Raised with the language code when the language changes.</summary>
    public event EventHandler<string>? LanguageChanged;

    public string T(string key) => Table.TryGetValue(key, out var text) ? text : key;

    public string this[string key] => T(key);

    /// <summary>Lets a view bind <c>Loc[key]</c> on the instance.</summary>
    public LocalizationService Loc => this;

    public string Logs_OpenDirectoryFailed(string error) => string.Format(T(nameof(Logs_OpenDirectoryFailed)), error);

    public string AclColumnAction => T(nameof(AclColumnAction));
    public string AclColumnDestinationPort => T(nameof(AclColumnDestinationPort));
    public string AclColumnDirection => T(nameof(AclColumnDirection));
    public string AclColumnName => T(nameof(AclColumnName));
    public string AclColumnProtocol => T(nameof(AclColumnProtocol));
    public string AclColumnSource => T(nameof(AclColumnSource));
    public string AclColumnSourcePort => T(nameof(AclColumnSourcePort));
    public string AclDelete => T(nameof(AclDelete));
    public string AclDestinationPortWatermark => T(nameof(AclDestinationPortWatermark));
    public string AclDestinationWatermark => T(nameof(AclDestinationWatermark));
    public string AclDisable => T(nameof(AclDisable));
    public string AclEditorTitle => T(nameof(AclEditorTitle));
    public string AclEnable => T(nameof(AclEnable));
    public string AclNameWatermark => T(nameof(AclNameWatermark));
    public string AclProtocolWatermark => T(nameof(AclProtocolWatermark));
    public string AclRefresh => T(nameof(AclRefresh));
    public string AclSave => T(nameof(AclSave));
    public string AclSourcePortWatermark => T(nameof(AclSourcePortWatermark));
    public string AclSourceWatermark => T(nameof(AclSourceWatermark));
    public string AclSubtitle => T(nameof(AclSubtitle));
    public string AclTitle => T(nameof(AclTitle));
    public string AclUpdate => T(nameof(AclUpdate));
    public string Ai_Apply => T(nameof(Ai_Apply));
    public string Ai_NewChat => T(nameof(Ai_NewChat));
    public string Ai_Send => T(nameof(Ai_Send));
    public string Cmd_Connect => T(nameof(Cmd_Connect));
    public string Cmd_Disconnect => T(nameof(Cmd_Disconnect));
    public string Cmd_NavSettingsHint => T(nameof(Cmd_NavSettingsHint));
    public string Cmd_NavTrafficHint => T(nameof(Cmd_NavTrafficHint));
    public string Cmd_NoMatches => T(nameof(Cmd_NoMatches));
    public string Cmd_ToggleNotifications => T(nameof(Cmd_ToggleNotifications));
    public string Cmd_Unregister => T(nameof(Cmd_Unregister));
    public string Common_Refresh => T(nameof(Common_Refresh));
    public string Common_RestartService => T(nameof(Common_RestartService));
    public string ConfigSubtitle => T(nameof(ConfigSubtitle));
    public string ConfigTitle => T(nameof(ConfigTitle));
    public string Config_Add => T(nameof(Config_Add));
    public string Config_AdvancedNetwork => T(nameof(Config_AdvancedNetwork));
    public string Config_Environments => T(nameof(Config_Environments));
    public string Config_GenerateKeyPair => T(nameof(Config_GenerateKeyPair));
    public string Config_Import => T(nameof(Config_Import));
    public string Config_KeyGenWarning => T(nameof(Config_KeyGenWarning));
    public string Config_SetActive => T(nameof(Config_SetActive));
    public string ConnectingText => T(nameof(ConnectingText));
    public string Continue => T(nameof(Continue));
    public string DashboardConnectionStatus => T(nameof(DashboardConnectionStatus));
    public string DashboardDownload => T(nameof(DashboardDownload));
    public string DashboardModeLabel => T(nameof(DashboardModeLabel));
    public string DashboardNetworkLabel => T(nameof(DashboardNetworkLabel));
    public string DashboardOf => T(nameof(DashboardOf));
    public string DashboardOnlinePeers => T(nameof(DashboardOnlinePeers));
    public string DashboardPeers => T(nameof(DashboardPeers));
    public string DashboardRegisteredNodes => T(nameof(DashboardRegisteredNodes));
    public string DashboardServerLabel => T(nameof(DashboardServerLabel));
    public string DashboardStatusLabel => T(nameof(DashboardStatusLabel));
    public string DashboardSubtitle => T(nameof(DashboardSubtitle));
    public string DashboardTitle => T(nameof(DashboardTitle));
    public string DashboardTotalPeers => T(nameof(DashboardTotalPeers));
    public string DashboardTrafficDescription => T(nameof(DashboardTrafficDescription));
    public string DashboardTrafficTitle => T(nameof(DashboardTrafficTitle));
    public string DashboardTrafficWindow => T(nameof(DashboardTrafficWindow));
    public string DashboardUpload => T(nameof(DashboardUpload));
    public string DashboardUptimeLabel => T(nameof(DashboardUptimeLabel));
    public string DashboardVirtualIpLabel => T(nameof(DashboardVirtualIpLabel));
    public string DiagChecks => T(nameof(DiagChecks));
    public string DiagCopyReport => T(nameof(DiagCopyReport));
    public string DiagDnsLookup => T(nameof(DiagDnsLookup));
    public string DiagExportReport => T(nameof(DiagExportReport));
    public string DiagHolePunching => T(nameof(DiagHolePunching));
    public string DiagHostname => T(nameof(DiagHostname));
    public string DiagLogFile => T(nameof(DiagLogFile));
    public string DiagMtu => T(nameof(DiagMtu));
    public string DiagNat => T(nameof(DiagNat));
    public string DiagNetcheck => T(nameof(DiagNetcheck));
    public string DiagPaths => T(nameof(DiagPaths));
    public string DiagPeers => T(nameof(DiagPeers));
    public string DiagPing => T(nameof(DiagPing));
    public string DiagPublicEndpoint => T(nameof(DiagPublicEndpoint));
    public string DiagRelay => T(nameof(DiagRelay));
    public string DiagRelayServers => T(nameof(DiagRelayServers));
    public string DiagRun => T(nameof(DiagRun));
    public string DiagRunAll => T(nameof(DiagRunAll));
    public string DiagSpeedTest => T(nameof(DiagSpeedTest));
    public string DiagSystem => T(nameof(DiagSystem));
    public string DiagTitle => T(nameof(DiagTitle));
    public string DiagTools => T(nameof(DiagTools));
    public string DiagTraceroute => T(nameof(DiagTraceroute));
    public string Diagnostics_Check_ApiAvailable => T(nameof(Diagnostics_Check_ApiAvailable));
    public string Diagnostics_Check_ClientVersion => T(nameof(Diagnostics_Check_ClientVersion));
    public string Diagnostics_Check_ConnectionTime => T(nameof(Diagnostics_Check_ConnectionTime));
    public string Diagnostics_Check_NetworkInterface => T(nameof(Diagnostics_Check_NetworkInterface));
    public string Diagnostics_Check_NodeId => T(nameof(Diagnostics_Check_NodeId));
    public string Diagnostics_Check_Server => T(nameof(Diagnostics_Check_Server));
    public string Diagnostics_Check_ServiceProcess => T(nameof(Diagnostics_Check_ServiceProcess));
    public string Diagnostics_Check_VirtualIp => T(nameof(Diagnostics_Check_VirtualIp));
    public string Diagnostics_Check_WireGuard => T(nameof(Diagnostics_Check_WireGuard));
    public string Diagnostics_NetcheckDirect => T(nameof(Diagnostics_NetcheckDirect));
    public string Diagnostics_NetcheckRelayed => T(nameof(Diagnostics_NetcheckRelayed));
    public string DnsClearCache => T(nameof(DnsClearCache));
    public string DnsEmpty => T(nameof(DnsEmpty));
    public string DnsSearchWatermark => T(nameof(DnsSearchWatermark));
    public string DnsSecondsUnit => T(nameof(DnsSecondsUnit));
    public string DnsSubtitle => T(nameof(DnsSubtitle));
    public string DnsTitle => T(nameof(DnsTitle));
    public string DnsTtlLabel => T(nameof(DnsTtlLabel));
    public string EmailLabel => T(nameof(EmailLabel));
    public string ExitNode => T(nameof(ExitNode));
    public string Expired => T(nameof(Expired));
    public string InviteCodeLabel => T(nameof(InviteCodeLabel));
    public string JoinButton => T(nameof(JoinButton));
    public string LoginSubtitle => T(nameof(LoginSubtitle));
    public string LoginTabAccount => T(nameof(LoginTabAccount));
    public string LoginTabInvite => T(nameof(LoginTabInvite));
    public string LoginTitle => T(nameof(LoginTitle));
    public string Logs_AutoRefreshing => T(nameof(Logs_AutoRefreshing));
    public string Logs_AutoScroll => T(nameof(Logs_AutoScroll));
    public string Logs_Empty => T(nameof(Logs_Empty));
    public string Logs_Entries => T(nameof(Logs_Entries));
    public string Logs_Export => T(nameof(Logs_Export));
    public string Logs_ExportTooltip => T(nameof(Logs_ExportTooltip));
    public string Logs_LastUpdated => T(nameof(Logs_LastUpdated));
    public string Logs_LevelFilter => T(nameof(Logs_LevelFilter));
    public string Logs_OpenFolder => T(nameof(Logs_OpenFolder));
    public string Logs_Subtitle => T(nameof(Logs_Subtitle));
    public string Logs_Title => T(nameof(Logs_Title));
    public string Logs_Total => T(nameof(Logs_Total));
    public string Menu_Acl => T(nameof(Menu_Acl));
    public string Menu_AiAssistant => T(nameof(Menu_AiAssistant));
    public string Menu_Config => T(nameof(Menu_Config));
    public string Menu_Dashboard => T(nameof(Menu_Dashboard));
    public string Menu_Diagnostics => T(nameof(Menu_Diagnostics));
    public string Menu_Dns => T(nameof(Menu_Dns));
    public string Menu_Logs => T(nameof(Menu_Logs));
    public string Menu_NetworkCheck => T(nameof(Menu_NetworkCheck));
    public string Menu_Nodes => T(nameof(Menu_Nodes));
    public string Menu_Peers => T(nameof(Menu_Peers));
    public string Menu_Settings => T(nameof(Menu_Settings));
    public string Menu_Traffic => T(nameof(Menu_Traffic));
    public string NetworkSelectionSubtitle => T(nameof(NetworkSelectionSubtitle));
    public string NetworkSelectionTitle => T(nameof(NetworkSelectionTitle));
    public string Network_Codes => T(nameof(Network_Codes));
    public string Network_Header => T(nameof(Network_Header));
    public string Network_Interface => T(nameof(Network_Interface));
    public string Network_LinuxAccess => T(nameof(Network_LinuxAccess));
    public string Network_Recheck => T(nameof(Network_Recheck));
    public string Network_Refresh => T(nameof(Network_Refresh));
    public string Network_RepairAccess => T(nameof(Network_RepairAccess));
    public string Network_RepairHint => T(nameof(Network_RepairHint));
    public string Network_RepairTitle => T(nameof(Network_RepairTitle));
    public string Network_Status => T(nameof(Network_Status));
    public string Network_Subtitle => T(nameof(Network_Subtitle));
    public string NoNodesFound => T(nameof(NoNodesFound));
    public string NodeDetailClose => T(nameof(NodeDetailClose));
    public string NodeDetailConnection => T(nameof(NodeDetailConnection));
    public string NodeDetailCopy => T(nameof(NodeDetailCopy));
    public string NodeDetailDevice => T(nameof(NodeDetailDevice));
    public string NodeDetailExitNode => T(nameof(NodeDetailExitNode));
    public string NodeDetailIpV4Address => T(nameof(NodeDetailIpV4Address));
    public string NodeDetailIpV6Address => T(nameof(NodeDetailIpV6Address));
    public string NodeDetailLastSeen => T(nameof(NodeDetailLastSeen));
    public string NodeDetailNetwork => T(nameof(NodeDetailNetwork));
    public string NodeDetailOs => T(nameof(NodeDetailOs));
    public string NodeDetailReceived => T(nameof(NodeDetailReceived));
    public string NodeDetailSelf => T(nameof(NodeDetailSelf));
    public string NodeDetailSent => T(nameof(NodeDetailSent));
    public string NodeDetailStatus => T(nameof(NodeDetailStatus));
    public string NodeDetailSubnetRouter => T(nameof(NodeDetailSubnetRouter));
    public string NodeDetailTitle => T(nameof(NodeDetailTitle));
    public string NodeDetailTraffic => T(nameof(NodeDetailTraffic));
    public string NodeDetailVersion => T(nameof(NodeDetailVersion));
    public string NodesSubtitle => T(nameof(NodesSubtitle));
    public string NodesTitle => T(nameof(NodesTitle));
    public string Notify_ClearAll => T(nameof(Notify_ClearAll));
    public string PasswordLabel => T(nameof(PasswordLabel));
    public string Refresh => T(nameof(Refresh));
    public string SearchNodesPlaceholder => T(nameof(SearchNodesPlaceholder));
    public string ServerUrlLabel => T(nameof(ServerUrlLabel));
    public string Service_Running => T(nameof(Service_Running));
    public string Service_Starting => T(nameof(Service_Starting));
    public string Service_StatusTip_Running => T(nameof(Service_StatusTip_Running));
    public string Service_StatusTip_Stopped => T(nameof(Service_StatusTip_Stopped));
    public string Service_Stopped => T(nameof(Service_Stopped));
    public string Settings_AlwaysOn => T(nameof(Settings_AlwaysOn));
    public string Settings_AlwaysOnHint => T(nameof(Settings_AlwaysOnHint));
    public string Settings_NetworkIdOrCode => T(nameof(Settings_NetworkIdOrCode));
    public string Settings_Save => T(nameof(Settings_Save));
    public string Settings_SwitchNetwork => T(nameof(Settings_SwitchNetwork));
    public string SignInButton => T(nameof(SignInButton));
    public string ThisDevice => T(nameof(ThisDevice));

    private static IReadOnlyDictionary<string, string> LoadTable()
    {
        using var stream = typeof(LocalizationService).Assembly.GetManifestResourceStream(TableResource)
            ?? throw new InvalidOperationException($"Missing resource {TableResource}");
        return JsonSerializer.Deserialize<Dictionary<string, string>>(stream) ?? new Dictionary<string, string>();
    }
}
