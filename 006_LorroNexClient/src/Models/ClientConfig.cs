/*
 * Re-exposes the Config-namespace ClientConfig under Models by inheriting it unchanged.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Models;

public class ClientConfig : LorroNex.Client.Models.Config.ClientConfig
{
}
