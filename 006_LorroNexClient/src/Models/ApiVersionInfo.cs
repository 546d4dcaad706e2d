/*
 * Re-exposes the Config-namespace ApiVersionInfo under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ApiVersionInfo : LorroNex.Client.Models.Config.ApiVersionInfo
{
}
