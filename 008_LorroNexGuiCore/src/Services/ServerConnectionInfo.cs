/*
 * Holds a server URL and node token, both empty by default.
 */
namespace LorroNex.Gui.Core.Services;
public class ServerConnectionInfo
{
    public string ServerUrl { get; set; } = string.Empty;
    public string NodeToken { get; set; } = string.Empty;
}
