/*
 * Event data wrapping one PendingMessage; the null! initializer means Message is null until a
 * sender assigns it.
 */
namespace LorroNex.Client.Models;

public class OfflineMessageEventArgs : EventArgs
{
    public PendingMessage Message { get; set; } = null!;
}
