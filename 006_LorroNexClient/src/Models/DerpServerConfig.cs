/*
 * Re-exposes the Config-namespace DerpServerConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class DerpServerConfig : LorroNex.Client.Models.Config.DerpServerConfig
{
}
