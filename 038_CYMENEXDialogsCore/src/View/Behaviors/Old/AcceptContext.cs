/*
 * Three contexts an accept action can run in: Normal, Archive or Undefined.
 */
using CYMENEX.Dialogs.Core.Items.Old;

namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    internal enum AcceptContext
    {
        Normal,
        Archive,
        Undefined
    }
}
