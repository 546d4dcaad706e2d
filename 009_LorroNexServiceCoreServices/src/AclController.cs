/*
 * Exposes HTTP endpoints under api/acl for listing, creating, updating, deleting and toggling
 * local ACL rules, and keeps them in AclRuleStore as one JSON file. The controller checks the
 * name, normalizes action and direction, and passes the rule to the store. For each change, the
 * store takes a lock, re-reads the whole file, edits the list in memory and writes it back. Reads
 * treat a missing or unreadable file as having no rules, while writes load strictly, so a bad file
 * makes the request fail instead of being replaced.
 */
using LorroNex.Client.Services;
using Microsoft.AspNetCore.Mvc;
using Serilog;
using System.Text.Json;

namespace LorroNex.Service.Core.Services;

/// <summary>本机访问控制（ACL）规则 API，供客户端管理规则。</summary>
[ApiController]
[Route("api/acl")]
public class AclController : ControllerBase
{
    private readonly AclRuleStore _store;

    public AclController(AclRuleStore store)
    {
        _store = store;
    }

    [HttpGet("rules")]
    public IActionResult GetRules()
    {
        try
        {
            return Ok(_store.GetAll());
        }
        catch (Exception ex)
        {
            Log.Error(ex, "[ACL] 读取规则失败");
            return StatusCode(500, new { Message = "读取 ACL 规则失败" });
        }
    }

    [HttpPost("rules")]
    public IActionResult CreateRule([FromBody] AclCreateDto request)
    {
        // A null body, or a name that is blank or only whitespace, is rejected before the file is
        // touched.
        if (request == null || string.IsNullOrWhiteSpace(request.Name))
        {
            return BadRequest(new { Message = "规则名称不能为空" });
        }

        try
        {
            // New rules always start enabled, and the store assigns the Id left empty here. The
            // name is trimmed, while the protocol, port and IP fields are copied exactly as given.
            var rule = new AclRuleDto
            {
                Name = request.Name.Trim(),
                Action = NormalizeAction(request.Action),
                Direction = NormalizeDirection(request.Direction),
                Protocol = request.Protocol,
                SourcePort = request.SourcePort,
                DestinationPort = request.DestinationPort,
                SourceIp = request.SourceIp,
                DestinationIp = request.DestinationIp,
                IsEnabled = true
            };

            // Add returns this same object with its generated Id set, so the response carries the
            // Id that later update, delete and toggle calls need.
            var created = _store.Add(rule);
            return Ok(created);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "[ACL] 新增规则失败");
            return StatusCode(500, new { Message = "新增 ACL 规则失败" });
        }
    }

    [HttpPut("rules/{id}")]
    public IActionResult UpdateRule(string id, [FromBody] AclCreateDto request)
    {
        if (request == null || string.IsNullOrWhiteSpace(request.Name))
        {
            return BadRequest(new { Message = "规则名称不能为空" });
        }

        // The request is normalized in place because the store copies its fields directly onto the
        // existing rule.
        request.Action = NormalizeAction(request.Action);
        request.Direction = NormalizeDirection(request.Direction);

        // A false result means no rule had that id, which is reported as 404; success returns 204
        // with no body.
        return _store.Update(id, request) ? NoContent() : NotFound(new { Message = "规则不存在" });
    }

    [HttpDelete("rules/{id}")]
    public IActionResult DeleteRule(string id)
    {
        return _store.Delete(id) ? NoContent() : NotFound(new { Message = "规则不存在" });
    }

    [HttpPost("rules/{id}/enable")]
    public IActionResult EnableRule(string id)
    {
        return SetEnabled(id, true);
    }

    [HttpPost("rules/{id}/disable")]
    public IActionResult DisableRule(string id)
    {
        return SetEnabled(id, false);
    }

    /// <summary>
    /// Shared by the enable and disable endpoints, which differ only in the flag they pass.
    /// </summary>
    private IActionResult SetEnabled(string id, bool enabled)
    {
        return _store.SetEnabled(id, enabled)
            ? NoContent()
            : NotFound(new { Message = "规则不存在" });
    }

    /// <summary>
    /// Only "deny" survives, matched after trimming and ignoring case; every other value, null or
    /// an unknown word included, becomes "allow". For example, " DENY " gives "deny" and "block"
    /// gives "allow".
    /// </summary>
    private static string NormalizeAction(string action)
    {
        return string.Equals(action?.Trim(), "deny", StringComparison.OrdinalIgnoreCase)
            ? "deny"
            : "allow";
    }

    /// <summary>
    /// Follows the same rule as NormalizeAction: only "inbound" is kept, and anything else, null
    /// included, becomes "outbound".
    /// </summary>
    private static string NormalizeDirection(string direction)
    {
        return string.Equals(direction?.Trim(), "inbound", StringComparison.OrdinalIgnoreCase)
            ? "inbound"
            : "outbound";
    }
}

/// <summary>ACL 规则 DTO。</summary>
public sealed class AclRuleDto
{
    /// <summary>
    /// Stays empty until AclRuleStore.Add sets it to a new GUID written as 32 hex digits without
    /// hyphens.
    /// </summary>
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Action { get; set; } = "allow";
    public string Direction { get; set; } = "outbound";
    public string? Protocol { get; set; }
    public string? SourcePort { get; set; }
    public string? DestinationPort { get; set; }
    public string? SourceIp { get; set; }
    public string? DestinationIp { get; set; }
    public bool IsEnabled { get; set; } = true;
}

/// <summary>创建 ACL 规则的请求体。</summary>
public sealed class AclCreateDto
{
    /// <summary>
    /// Used as the body for both create and update; it has no Id or IsEnabled, so an update never
    /// changes a rule's enabled state.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public string Action { get; set; } = "allow";
    public string Direction { get; set; } = "outbound";
    public string? Protocol { get; set; }
    public string? SourcePort { get; set; }
    public string? DestinationPort { get; set; }
    public string? SourceIp { get; set; }
    public string? DestinationIp { get; set; }
}

/// <summary>
/// ACL 规则持久化仓储（JSON 文件）。
/// 提供规则的增删改查与启用状态管理。
/// </summary>
public sealed class AclRuleStore
{
    /// <summary>
    /// Indented output keeps the file readable, and case-insensitive names let it load even if the
    /// property casing differs from the C# names.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNameCaseInsensitive = true
    };

    private readonly string _filePath;
    /// <summary>
    /// Every public method holds this lock across its read-modify-write of the file, so calls on
    /// the same instance cannot interleave and lose each other's changes.
    /// </summary>
    private readonly object _gate = new();

    public AclRuleStore(string? dataDirectory = null)
    {
        // When no directory is given, the client's data directory is used; it is created if absent
        // so the first save has somewhere to write.
        var dir = dataDirectory ?? ClientPaths.ResolveDataDirectory();
        Directory.CreateDirectory(dir);
        _filePath = Path.Combine(dir, "acl-rules.json");
    }

    public string FilePath => _filePath;

    public IReadOnlyList<AclRuleDto> GetAll()
    {
        lock (_gate)
        {
            // Rules come back sorted by name ignoring case, while the file itself keeps insertion
            // order.
            return Load().OrderBy(r => r.Name, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }

    public AclRuleDto? Get(string id)
    {
        lock (_gate)
        {
            // Ids are matched ignoring case; null is returned when nothing matches or the file
            // cannot be read.
            return Load().FirstOrDefault(r => string.Equals(r.Id, id, StringComparison.OrdinalIgnoreCase));
        }
    }

    public AclRuleDto Add(AclRuleDto rule)
    {
        lock (_gate)
        {
            // Writes use LoadStrict because Load would turn an unparsable file into an empty list,
            // and saving that list would overwrite every stored rule.
            var all = LoadStrict();
            rule.Id = Guid.NewGuid().ToString("N");
            all.Add(rule);
            Save(all);
            return rule;
        }
    }

    public bool Update(string id, AclCreateDto patch)
    {
        lock (_gate)
        {
            var all = LoadStrict();
            // Every editable field is replaced, so a field left out of the request is cleared to
            // its default instead of kept.
            var existing = all.FirstOrDefault(r => string.Equals(r.Id, id, StringComparison.OrdinalIgnoreCase));
            if (existing == null)
            {
                return false;
            }

            existing.Name = patch.Name;
            existing.Action = patch.Action;
            existing.Direction = patch.Direction;
            existing.Protocol = patch.Protocol;
            existing.SourcePort = patch.SourcePort;
            existing.DestinationPort = patch.DestinationPort;
            existing.SourceIp = patch.SourceIp;
            existing.DestinationIp = patch.DestinationIp;
            Save(all);
            return true;
        }
    }

    public bool Delete(string id)
    {
        lock (_gate)
        {
            var all = LoadStrict();
            // RemoveAll deletes every entry with a matching Id; when nothing matches, the file is
            // not rewritten.
            var removed = all.RemoveAll(r => string.Equals(r.Id, id, StringComparison.OrdinalIgnoreCase));
            if (removed == 0)
            {
                return false;
            }

            Save(all);
            return true;
        }
    }

    public bool SetEnabled(string id, bool enabled)
    {
        lock (_gate)
        {
            var all = LoadStrict();
            var existing = all.FirstOrDefault(r => string.Equals(r.Id, id, StringComparison.OrdinalIgnoreCase));
            if (existing == null)
            {
                return false;
            }

            existing.IsEnabled = enabled;
            Save(all);
            return true;
        }
    }

    /// <summary>
    /// Any failure, including malformed JSON or an I/O error, yields an empty list; only the
    /// read-only GetAll and Get use this.
    /// </summary>
    private List<AclRuleDto> Load()
    {
        try
        {
            if (!File.Exists(_filePath))
            {
                return [];
            }

            var json = File.ReadAllText(_filePath);
            return JsonSerializer.Deserialize<List<AclRuleDto>>(json, JsonOptions) ?? [];
        }
        catch (Exception)
        {
            return [];
        }
    }

    /// <summary>
    /// A missing file or a JSON null yields an empty list; read or parse errors are thrown.
    /// </summary>
    private List<AclRuleDto> LoadStrict()
    {
        if (!File.Exists(_filePath))
        {
            return [];
        }

        var json = File.ReadAllText(_filePath);
        return JsonSerializer.Deserialize<List<AclRuleDto>>(json, JsonOptions) ?? [];
    }

    private void Save(List<AclRuleDto> rules)
    {
        // The new content goes to a side file first and is then moved over the real one, so a
        // failed write leaves the previous file whole.
        var tmp = _filePath + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(rules, JsonOptions));
        File.Move(tmp, _filePath, overwrite: true);
    }
}
