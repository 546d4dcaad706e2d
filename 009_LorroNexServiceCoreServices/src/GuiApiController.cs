using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using LorroNex.Shared.Models;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// The two routes the local API answers without X-Auth-Token: the GUI's heartbeat and the token
/// itself for a GUI that cannot read the token file.
/// </summary>
[ApiController]
public class GuiApiController : ControllerBase
{
    private readonly IGuiHeartbeatTracker _heartbeatTracker;
    private readonly LocalApiAuthProvider _authProvider;

    public GuiApiController(CliServiceAccessor accessor, LocalApiAuthProvider authProvider)
    {
        _heartbeatTracker = accessor.Services.GetRequiredService<IGuiHeartbeatTracker>();
        _authProvider = authProvider;
    }

    [HttpPost(LocalApiRoutes.GuiHeartbeat)]
    public IActionResult Heartbeat()
    {
        _heartbeatTracker.Touch();
        return NoContent();
    }

    [HttpGet(LocalApiRoutes.LocalToken)]
    public IActionResult GetLocalToken() => Ok(new { token = _authProvider.Token });
}
