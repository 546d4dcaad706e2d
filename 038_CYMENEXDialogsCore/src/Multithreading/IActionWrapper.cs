/*
 * Wraps an action that runs when Invoke is called.
 */
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.Multithreading
{
    internal interface IActionWrapper
    {
        void Invoke();
    }
}
