/*
 * Re-exposes the Config-namespace ConnectionConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ConnectionConfig : LorroNex.Client.Models.Config.ConnectionConfig
{
}
