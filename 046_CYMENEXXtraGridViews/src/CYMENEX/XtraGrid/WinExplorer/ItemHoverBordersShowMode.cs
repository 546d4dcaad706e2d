using CYMENEX.XtraGrid.Base;
using CYMENEX.XtraGrid.Layout;
using CYMENEX.XtraGrid.Helpers;
using System.Windows.Forms;
using CYMENEX.Printing.Native;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.XtraGrid.Printing;
using CYMENEX.Printing.BaseHandlers;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.XtraGrid.Localization;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraPrinting.Exports;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraGrid.Handler;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.Utils;
using CYMENEX.XtraGrid.Filter;
using CYMENEX.XtraGrid.Registrator;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Controls.Keyboard;
using CYMENEX.XtraGrid.Drawing;
using CYMENEX.XtraGrid.Editors;
using CYMENEX.XtraEditors.Filtering.ViewInfo;
using CYMENEX.XtraGrid.Drawing.WinExplorer;
using CYMENEX.XtraGrid.Views.WinExplorer.Handler;
using CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraGrid.Views.Helpers;
using CYMENEX.XtraGrid.Editors.ExtendedEditors;
using CYMENEX.XtraEditors.Placement;
using CYMENEX.XtraEditors.ViewInfo.Helpers;

namespace CYMENEX.XtraGrid.WinExplorer {
	/// <summary>
	/// Members are numbered by order, from Default as zero to ContextButtons as three, and an unset
	/// field reads as Default. Reordering or inserting members changes the number behind each name.
	/// </summary>
	public enum ItemHoverBordersShowMode {
		Default,
		Always,
		Never,
		ContextButtons
	}
}
