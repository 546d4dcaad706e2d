/*
 * Accepts selection updates but returns no actions for them, not even a Commit.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class SelectionUpdateProcessor : LightUpdateProcessorBase<SelectionUpdateInfo> {
        protected override IList<IUpdateAction> TypedProcess(SelectionUpdateInfo updateInfo) {
            return new List<IUpdateAction>();
        }
    }
}
