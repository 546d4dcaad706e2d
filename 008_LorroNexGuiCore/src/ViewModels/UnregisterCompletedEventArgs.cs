using LorroNex.Gui.Core.Models;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// Event arguments for unregister operation completion.
/// </summary>
public class UnregisterCompletedEventArgs : EventArgs
{
    /// <summary>
    /// Hands the unregister outcome to subscribers.
    /// </summary>
    public UnregisterCompletedEventArgs(OperationResult result)
    {
        Result = result;
    }

    public OperationResult Result { get; }
}
