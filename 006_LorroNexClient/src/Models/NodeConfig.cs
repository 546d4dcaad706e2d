/*
 * Re-exposes the Config-namespace NodeConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class NodeConfig : LorroNex.Client.Models.Config.NodeConfig
{
}
