/*
 * Re-exposes the Config-namespace DerpConfig under Models, inheriting its Servers filtering
 * unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class DerpConfig : LorroNex.Client.Models.Config.DerpConfig
{
}
