/*
 * A set of cell keys that supports reset: reset empties it, and it is in default state only when
 * it holds no keys.
 */
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    public class InvalidDataCircles : HashSet<CellKey>, ISupportsResetState {
        #region ISupportsResetState implementation
        void ISupportsResetState.Reset() {
            Clear();
        }
        bool ISupportsResetState.IsDefaultState() {
            return Count == 0;
        }
        #endregion
    }
}
