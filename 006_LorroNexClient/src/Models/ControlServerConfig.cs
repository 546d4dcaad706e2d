/*
 * Re-exposes the Config-namespace ControlServerConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ControlServerConfig : LorroNex.Client.Models.Config.ControlServerConfig
{
}
