namespace LorroNex.Gui.Core.Services;

/// <summary>Registered by AddLorroNexGuiCoreServices; no code asks anything of it yet.</summary>
public interface IHttpPingService
{
}

public sealed class HttpPingService : IHttpPingService
{
}
