/*
 * Find and replace form helpers: the active page, with Undefined declared last, and a
 * parameterless bool delegate.
 */
using System;

using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
    #region SearchFormActivePage
    public enum SearchFormActivePage {
        Find,
        Replace,
        Undefined
    }
    #endregion

    #region Predicate (delegate)
    /// <summary>
    /// System.Predicate&lt;T&gt; is generic, so this non-generic delegate does not clash with it
    /// under using System.
    /// </summary>
    public delegate bool Predicate();
    #endregion
}
