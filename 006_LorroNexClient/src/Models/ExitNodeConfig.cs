/*
 * Re-exposes the Config-namespace ExitNodeConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ExitNodeConfig : LorroNex.Client.Models.Config.ExitNodeConfig
{
}
