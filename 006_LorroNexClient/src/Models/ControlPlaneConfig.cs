/*
 * Re-exposes the Config-namespace ControlPlaneConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ControlPlaneConfig : LorroNex.Client.Models.Config.ControlPlaneConfig
{
}
