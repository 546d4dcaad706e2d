/*
 * Holds one ICE connection candidate and converts it to and from a space-separated candidate line.
 * ToString writes the core fields, then "typ", then raddr/rport when both are present. Parse reads
 * that same layout back, so the two round-trip those fields. TcpType, timestamps and validation
 * state are not written by ToString and not read by Parse. CalculatePriority produces the Priority
 * value from a candidate type, a local preference and a component ID.
 */
using System.Net.Sockets;

namespace LorroNex.Shared.Models;

/// <summary>
/// ICE候选地址
/// 用于NAT穿透的连接候选信息
/// </summary>
public class IceCandidate
{
    /// <summary>
    /// 候选ID，唯一标识候选地址
    /// </summary>
    public string Foundation { get; set; } = string.Empty;

    /// <summary>
    /// 组件ID，1=RTP，2=RTCP
    /// </summary>
    public int ComponentId { get; set; } = 1;

    /// <summary>
    /// 传输协议（UDP/TCP）
    /// </summary>
    public string Protocol { get; set; } = "udp";

    /// <summary>
    /// 优先级，值越大优先级越高
    /// </summary>
    public uint Priority { get; set; }

    /// <summary>
    /// IP地址
    /// </summary>
    public string Address { get; set; } = string.Empty;

    /// <summary>
    /// 端口号
    /// </summary>
    public int Port { get; set; }

    /// <summary>
    /// 候选类型
    /// </summary>
    public CandidateType Type { get; set; }

    /// <summary>
    /// 相关地址（用于srflx候选，关联的host地址）
    /// </summary>
    public string? RelatedAddress { get; set; }

    /// <summary>
    /// 相关端口
    /// </summary>
    public int? RelatedPort { get; set; }

    /// <summary>
    /// TCP类型（active/passive/so）
    /// </summary>
    public string? TcpType { get; set; }

    /// <summary>
    /// 候选生成时间
    /// </summary>
    public DateTime GeneratedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// 候选验证时间（最后一次成功通信）
    /// </summary>
    public DateTime? LastValidatedAt { get; set; }

    /// <summary>
    /// 候选是否被验证（至少有一次成功通信）
    /// </summary>
    public bool IsValidated { get; set; }

    /// <summary>
    /// 地址族（IPv4或IPv6）
    /// </summary>
    public AddressFamily AddressFamily => 
        System.Net.IPAddress.TryParse(Address, out var ip) ? ip.AddressFamily : 
        AddressFamily.InterNetwork;

    /// <summary>
    /// 将候选转换为ICE候选行格式
    /// 格式：&lt;foundation&gt; &lt;component-id&gt; &lt;protocol&gt; &lt;priority&gt; &lt;ip&gt; &lt;port&gt; typ &lt;type&gt;
    /// </summary>
    public override string ToString()
    {
        // Any enum value without its own arm is written as "host", so such a value comes back from
        // Parse as Host.
        var typeStr = Type switch
        {
            CandidateType.Host => "host",
            CandidateType.ServerReflexive => "srflx",
            CandidateType.PeerReflexive => "prflx",
            CandidateType.Relay => "relay",
            _ => "host"
        };

        var result = $"{Foundation} {ComponentId} {Protocol} {Priority} {Address} {Port} typ {typeStr}";
        
        // Both parts are required: a RelatedAddress without a RelatedPort is dropped from the
        // line.
        if (!string.IsNullOrEmpty(RelatedAddress) && RelatedPort.HasValue)
        {
            // If only one of raddr and rport is present, the line still round-trips its other
            // fields.
            result += $" raddr {RelatedAddress} rport {RelatedPort}";
        }

        return result;
    }

    /// <summary>
    /// 从ICE候选行解析候选
    /// </summary>
    public static IceCandidate? Parse(string candidateLine)
    {
        try
        {
            var parts = candidateLine.Split(' ');
            // Eight tokens is the shortest line ToString can emit: six fixed fields, "typ" and the
            // type name. The split is on single spaces, so a doubled space creates an empty token
            // that shifts the fixed positions.
            if (parts.Length < 8)
            {
                return null;
            }

            // Positions 0 to 5 are fixed. A non-numeric component ID, priority or port throws, and
            // the catch below turns that into a null result.
            var candidate = new IceCandidate
            {
                Foundation = parts[0],
                ComponentId = int.Parse(parts[1]),
                Protocol = parts[2],
                Priority = uint.Parse(parts[3]),
                Address = parts[4],
                Port = int.Parse(parts[5])
            };

            // 解析类型
            var typeIndex = Array.IndexOf(parts, "typ");
            // IndexOf returns the first "typ" token anywhere in the line. When it is missing or is
            // the last token, Type keeps its default value.
            if (typeIndex >= 0 && typeIndex + 1 < parts.Length)
            {
                // Unrecognised type names fall back to Host, the same fallback ToString uses.
                candidate.Type = parts[typeIndex + 1] switch
                {
                    "host" => CandidateType.Host,
                    "srflx" => CandidateType.ServerReflexive,
                    "prflx" => CandidateType.PeerReflexive,
                    "relay" => CandidateType.Relay,
                    _ => CandidateType.Host
                };
            }

            // 解析相关地址
            var raddrIndex = Array.IndexOf(parts, "raddr");
            if (raddrIndex >= 0 && raddrIndex + 1 < parts.Length)
            {
                candidate.RelatedAddress = parts[raddrIndex + 1];
            }

            var rportIndex = Array.IndexOf(parts, "rport");
            if (rportIndex >= 0 && rportIndex + 1 < parts.Length)
            {
                // A non-numeric rport makes the whole parse return null, not just this field.
                candidate.RelatedPort = int.Parse(parts[rportIndex + 1]);
            }

            return candidate;
        }
        catch
        {
            // Callers only get null here; they cannot tell a short line from a bad number.
            return null;
        }
    }

    /// <summary>
    /// 计算候选优先级
    /// 公式：(2^24) * typePreference + 2^8 * localPreference + 256 - componentId
    /// </summary>
    public static uint CalculatePriority(CandidateType type, int localPreference = 65535, int componentId = 1)
    {
        // Host is preferred over peer-reflexive, then server-reflexive, and relay is lowest.
        var typePreference = type switch
        {
            CandidateType.Host => 126,
            CandidateType.PeerReflexive => 110,
            CandidateType.ServerReflexive => 100,
            CandidateType.Relay => 0,
            _ => 0
        };

        // Type sits in bits 24 and up, local preference in bits 8 to 23, and 256 minus the
        // component ID in the low byte. For example, Host with the defaults gives 126<<24 =
        // 2113929216, plus 65535<<8 = 16776960, plus 255, which is 2130706431. Relay with the same
        // defaults gives 16777215. A localPreference above 65535 would spill into the type bits.
        return (uint)((typePreference << 24) + (localPreference << 8) + (256 - componentId));
    }
}
