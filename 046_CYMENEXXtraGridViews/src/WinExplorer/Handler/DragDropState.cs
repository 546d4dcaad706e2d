/*
 * Names the three stages a drag-and-drop operation can be in, for the WinExplorer view's handler
 * namespace; as an internal type it is visible only inside its own assembly.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Extenstions;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraGrid.Handler;
using CYMENEX.XtraGrid.Extensions;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout.Items;
using CYMENEX.XtraLayout.Items.WinExplorer;
using CYMENEX.XtraLayout.Extensions;
using CYMENEX.XtraEditors.Events;
using CYMENEX.Printing.BaseHandlers;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo;
using innerDrag = CYMENEX.XtraGrid.Views.WinExplorer.WinExplorerDragImage;
using innerDragAttributes = CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo.WinExplorerDragImageStruct;
using CYMENEX.XtraGrid.WinExplorer;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Helpers;

namespace CYMENEX.XtraGrid.Views.WinExplorer.Handler {
	internal enum DragDropState {
		/// <summary>
		/// None is zero, so a field of this type starts here until something assigns it.
		/// </summary>
		None,
		/// <summary>
		/// The values are 0, 1 and 2 in declaration order, so reordering members changes their
		/// numbers.
		/// </summary>
		InProgress,
		Done
	}
}
