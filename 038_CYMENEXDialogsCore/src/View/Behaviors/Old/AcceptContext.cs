using CYMENEX.Dialogs.Core.Items.Old;
using CYMENEX.Dialogs.Core.Properties;

namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    /// <summary>
    /// Context in which an accept is handled; Undefined means none was set.
    /// </summary>
    internal enum AcceptContext
    {
        Normal,
        Archive,
        Undefined
    }
}
