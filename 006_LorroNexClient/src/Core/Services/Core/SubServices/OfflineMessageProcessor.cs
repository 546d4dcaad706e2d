/*
 * Routes messages from the offline outbox to config sync, diagnostics or update handling by a
 * case-insensitive type string, and passes any other type to an optional callback. ProcessAsync
 * returns true only when the chosen handler reports success. Any exception that escapes a handler
 * is logged and turned into false. ProcessBatchAsync awaits each message in order, one at a time,
 * and counts the successes.
 */
using Serilog;
using System.Text.Json;
using LorroNex.Client.Models;

namespace LorroNex.Client.Core.Services.Core.SubServices;

/// <summary>
/// Processes messages delivered via the offline outbox.
/// Dispatches based on <see cref="PendingMessage.Type"/>:
/// - configsync / config_sync / config-sync / trafficruleupdate / traffic_rule_update → sync from server
/// - diagnostic / diagnostic_command → run diagnostics
/// - update / force_update / client_update → check &amp; apply update
/// </summary>
public sealed class OfflineMessageProcessor : IOfflineMessageProcessor
{
    private readonly IDiagnosticsService _diagnosticsService;
    private readonly IUpdateService _updateService;
    private readonly IConfigSyncService _configSyncService;
    /// <summary>
    /// Fallback for unrecognised types; when null, such messages are reported as not processed.
    /// </summary>
    private readonly Func<PendingMessage, Task>? _onUnknownMessage;

    public OfflineMessageProcessor(
        IDiagnosticsService diagnosticsService,
        IUpdateService updateService,
        IConfigSyncService configSyncService,
        Func<PendingMessage, Task>? onUnknownMessage = null)
    {
        _diagnosticsService = diagnosticsService ?? throw new ArgumentNullException(nameof(diagnosticsService));
        _updateService = updateService ?? throw new ArgumentNullException(nameof(updateService));
        _configSyncService = configSyncService ?? throw new ArgumentNullException(nameof(configSyncService));
        _onUnknownMessage = onUnknownMessage;
    }

    public async Task<bool> ProcessAsync(PendingMessage message, CancellationToken ct = default)
    {
        if (message is null)
        {
            Log.Warning("OfflineMessageProcessor: received null message, ignoring");
            return false;
        }

        try
        {
            // A null Type stays null, matches no case and falls to the unknown handler;
            // lowercasing lets "ConfigSync" and "CONFIG_SYNC" match the same branch.
            var type = message.Type?.ToLowerInvariant();
            Log.Debug("OfflineMessageProcessor: processing {Type} (id={Id})", type, message.MessageId);

            // Both the config sync spellings and the traffic rule update types trigger the same
            // full sync, and neither reads the payload.
            return type switch
            {
                "configsync" or "config_sync" or "config-sync"
                    => await HandleConfigSyncAsync(message, ct),
                "trafficruleupdate" or "traffic_rule_update"
                    => await HandleConfigSyncAsync(message, ct),
                "diagnostic" or "diagnostic_command"
                    => await HandleDiagnosticCommandAsync(message, ct),
                "update" or "force_update" or "client_update"
                    => await HandleUpdateCommandAsync(message, ct),
                _ => await HandleUnknownAsync(message, ct)
            };
        }
        catch (Exception ex)
        {
            // This also catches exceptions from the sync, update and callback paths, including
            // cancellation, so a failing message yields false and a batch moves on to the next
            // one.
            Log.Error(ex, "OfflineMessageProcessor: failed to process message {Id} (type={Type})",
                message.MessageId, message.Type);
            return false;
        }
    }

    public async Task<int> ProcessBatchAsync(
        IEnumerable<PendingMessage> messages,
        CancellationToken ct = default)
    {
        if (messages is null) return 0;
        var count = 0;
        foreach (var msg in messages)
        {
            // Cancellation is checked before each message starts, and a message already running
            // receives the token itself. For example, if 3 of 5 messages succeed, the method
            // returns 3.
            if (ct.IsCancellationRequested) break;
            var ok = await ProcessAsync(msg, ct);
            if (ok) count++;
        }
        return count;
    }

    private async Task<bool> HandleConfigSyncAsync(PendingMessage message, CancellationToken ct)
    {
        Log.Information("OfflineMessageProcessor: ConfigSync required ({Id})", message.MessageId);
        await _configSyncService.SyncFromServerAsync(ct);
        return true;
    }

    private async Task<bool> HandleDiagnosticCommandAsync(PendingMessage message, CancellationToken ct)
    {
        if (string.IsNullOrEmpty(message.Payload))
        {
            Log.Warning("OfflineMessageProcessor: DiagnosticCommand {Id} has empty payload", message.MessageId);
            return false;
        }

        try
        {
            using var doc = JsonDocument.Parse(message.Payload);
            var root = doc.RootElement;
            // A missing "command" property or a JSON null value falls back to "ping". A non-string
            // value makes GetString throw, and the local catch turns that into false.
            var command = root.TryGetProperty("command", out var cmdProp)
                ? cmdProp.GetString() ?? "ping"
                : "ping";
            // Clone keeps the element valid after the using disposes the document; when "params"
            // is absent, a default element whose ValueKind is Undefined is passed instead.
            var parameters = root.TryGetProperty("params", out var paramsProp) ? paramsProp.Clone() : default(JsonElement);

            await _diagnosticsService.ExecuteAsync(command, parameters, ct);
            Log.Information("OfflineMessageProcessor: DiagnosticCommand {Id} ({Command}) executed",
                message.MessageId, command);
            return true;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "OfflineMessageProcessor: DiagnosticCommand {Id} failed", message.MessageId);
            return false;
        }
    }

    private async Task<bool> HandleUpdateCommandAsync(PendingMessage message, CancellationToken ct)
    {
        Log.Information("OfflineMessageProcessor: UpdateCommand received ({Id})", message.MessageId);
        // A null result means no newer update was found. Either way, true is returned once the
        // check and any apply finish without throwing.
        var info = await _updateService.CheckForUpdateAsync(ct);
        if (info is not null)
        {
            await _updateService.ApplyUpdateAsync(info, ct);
        }
        return true;
    }

    private async Task<bool> HandleUnknownAsync(PendingMessage message, CancellationToken ct)
    {
        Log.Debug("OfflineMessageProcessor: unknown message type {Type}, delegating to NodeManager", message.Type);
        if (_onUnknownMessage is not null)
        {
            // The callback receives no cancellation token, and its exceptions reach ProcessAsync's
            // catch.
            await _onUnknownMessage(message);
            return true;
        }
        return false;
    }
}
