/*
 * Lists the four choices for when item hover borders are shown; Default comes first, so it is zero
 * and is what an unassigned field of this type holds.
 */
using System.Windows.Forms;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraPrinting.Exports;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraGrid.Views.WinExplorer.Handler;
using CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo;
using CYMENEX.XtraEditors.Filtering;

namespace CYMENEX.XtraGrid.WinExplorer {
	public enum ItemHoverBordersShowMode {
		Default,
		Always,
		Never,
		ContextButtons
	}
}
