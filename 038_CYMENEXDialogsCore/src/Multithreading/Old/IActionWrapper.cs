/*
 * The same contract in the Old namespace: an action run by Invoke.
 */
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.Multithreading.Old
{
    internal interface IActionWrapper
    {
        void Invoke();
    }
}
