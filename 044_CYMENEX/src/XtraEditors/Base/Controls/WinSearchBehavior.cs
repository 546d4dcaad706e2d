/*
 * Ties the shared search behavior to SearchControl and builds it with the default search-control
 * traits.
 */
using System;

namespace CYMENEX.XtraEditors.Base.Controls
{
    class WinSearchBehavior : CYMENEX.Dialogs.Core.Behaviors.SearchBehavior<SearchControl, EventHandler>
    {
        public WinSearchBehavior() : base(WinSearchControlTraits.Default) { }
    }
}
