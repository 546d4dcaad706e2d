/*
 * Internal contract for bar items bound to a rich edit command: each exposes its command ID and a
 * keyboard shortcut that can be read and set.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.UI {
	using System.Windows.Forms;
	using CYMENEX.XtraBars;
	using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Commands.Internal;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.XtraEditors;

    internal interface IRichEditCommandBarItem {
        RichEditCommandId CommandId { get; }
        BarShortcut ItemShortcut { get; set; }
    }
}

#pragma warning restore 1591
