/*
 * Re-exposes the Config-namespace ApiConfig in the Models namespace, adding no members.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ApiConfig : LorroNex.Client.Models.Config.ApiConfig
{
}
