/*
 * Callbacks the interceptor uses to report drag moves, drops and keys.
 */
using System;

namespace CYMENEX.Utils.DragDrop.Internal
{
    public interface IDragDropListener
    {
        bool OnProcessDrag(IntPtr target);

        bool OnProcessDrop();

        bool OnProcessContinue(int key);
    }
}
