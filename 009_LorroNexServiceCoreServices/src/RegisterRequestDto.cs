/*
 * Registration input: server URL, optional network ID or code, a force flag and an optional user
 * token.
 */
namespace LorroNex.Service.Core.Services;

public class RegisterRequestDto
{
    public string ServerUrl { get; set; } = string.Empty;
    public string? NetworkId { get; set; }
    public string? NetworkCode { get; set; }
    public bool Force { get; set; }
    public string? UserToken { get; set; }
}
