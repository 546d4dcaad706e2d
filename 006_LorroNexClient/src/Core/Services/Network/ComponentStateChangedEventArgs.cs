/*
 * Event data naming a component, its old and new ComponentState, and an optional message.
 */
namespace LorroNex.Client.Core.Services.Network;

public class ComponentStateChangedEventArgs : EventArgs
{
  public string ComponentName { get; set; } = string.Empty;
  public ComponentState OldState { get; set; }
  public ComponentState NewState { get; set; }
  public string? Message { get; set; }
}
