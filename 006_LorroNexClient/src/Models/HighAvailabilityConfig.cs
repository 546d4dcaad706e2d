/*
 * Re-exposes the Config-namespace HighAvailabilityConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class HighAvailabilityConfig : LorroNex.Client.Models.Config.HighAvailabilityConfig
{
}
