/*
 * Keeps drag-drop behaviors by weak reference, so being registered here does not keep a behavior
 * alive, and finds one by its source object or by a window handle. AddBehavior and RemoveBehavior
 * drop entries whose targets have been collected as they scan.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Utils.DragDrop.Internal {
    sealed class DragDropBehaviorCollection {
        readonly List<WeakReference<IDragDropBehavior>> behaviorsCore;
        public DragDropBehaviorCollection() {
            behaviorsCore = new List<WeakReference<IDragDropBehavior>>(4);
        }
        public bool AddBehavior(IDragDropBehavior behavior) {
            if(behavior == null) return false;
            // The scan runs backwards so that RemoveAt does not shift entries that are still
            // unvisited. A dead entry yields a null item, which never equals the non-null
            // behavior. A duplicate returns false early, so entries before it are not pruned on
            // that call.
            for(int i = behaviorsCore.Count - 1; i >= 0; i--) {
                IDragDropBehavior item;
                if(!behaviorsCore[i].TryGetTarget(out item))
                    behaviorsCore.RemoveAt(i);
                if(item == behavior)
                    return false;
            }
            behaviorsCore.Add(new WeakReference<IDragDropBehavior>(behavior));
            return true;
        }
        public bool RemoveBehavior(IDragDropBehavior behavior) {
            if(behavior == null) return false;
            bool result = false;
            for(int i = behaviorsCore.Count - 1; i >= 0; i--) {
                IDragDropBehavior item;
                // Collected entries are removed together with the match, so the result is also
                // true when only a dead entry was pruned.
                if(!behaviorsCore[i].TryGetTarget(out item) || item == behavior) {
                    behaviorsCore.RemoveAt(i);
                    result = true;
                }
            }
            return result;
        }
        public bool TryGetBehavior(object sourceOrHandle, out IDragDropBehavior behavior) {
            behavior = null;
            if(behaviorsCore == null || sourceOrHandle == null) return false;
            WeakReference<IDragDropBehavior> reference = behaviorsCore.Find(r => {
                IDragDropBehavior target;
                // A boxed IntPtr is compared with the behavior's Handle, and any other object is
                // compared with == against its Source. Behaviors with a null Source are skipped,
                // and the first match wins.
                return r.TryGetTarget(out target) && target.Source != null && (sourceOrHandle is IntPtr ? target.Handle == (IntPtr)sourceOrHandle : target.Source == sourceOrHandle);
            });
            return reference != null && reference.TryGetTarget(out behavior);
        }
        public void Clear() {
            behaviorsCore.Clear();
        }
    }
}
