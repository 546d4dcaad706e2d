/*
 * Supplies eight grid paint styles, each derived from a different base grid style: default,
 * Windows XP, 3D, UltraFlat, Office 2003, mixed XP, Web and skin. Each one overrides only
 * CreateElementsPainter. When the grid asks a style for an elements painter, it gets a
 * scheduler-specific painter built around the requesting view. The base style otherwise keeps its
 * own behavior, so choosing one of these styles changes only which painter draws the elements.
 */
using CYMENEX.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraGrid.Drawing;
using CYMENEX.XtraGrid.Registrator;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.Drawing;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo;

namespace CYMENEX.XtraScheduler.Internal {
	#region SchedulerGridPaintStyle
	public class SchedulerGridPaintStyle : GridPaintStyle {
		#region Protected methods
		/// <summary>
		/// Builds a new painter on every call and passes the given view to its constructor. Nothing
		/// is cached here, so each painter belongs to the one view it was made for.
		/// </summary>
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGridWindowsXPPaintStyle
	public class SchedulerGridWindowsXPPaintStyle : GridWindowsXPPaintStyle {
		#region Protected methods
		/// <summary>
		/// Follows the same pattern as the default style, with the XP-themed scheduler painter
		/// returned in place of the base painter.
		/// </summary>
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridWindowsXPElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGrid3DPaintStyle
	public class SchedulerGrid3DPaintStyle : Grid3DPaintStyle {
		#region Protected methods
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridStyle3DElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGridUltraFlatPaintStyle
	public class SchedulerGridUltraFlatPaintStyle : GridUltraFlatPaintStyle {
		#region Protected methods
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridUltraFlatElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGridOffice2003PaintStyle
	public class SchedulerGridOffice2003PaintStyle : GridOffice2003PaintStyle {
		#region Protected methods
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridOffice2003ElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGridMixedXPPaintStyle
	public class SchedulerGridMixedXPPaintStyle : GridMixedXPPaintStyle {
		#region Protected methods
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridMixedXPElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGridWebPaintStyle
	public class SchedulerGridWebPaintStyle : GridWebPaintStyle {
		#region Protected methods
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridWebElementsPainter(view);
		}
		#endregion
	}
	#endregion
	#region SchedulerGridSkinPaintStyle
	/// <summary>
	/// This is the variant used under skinned look-and-feel. Its painter is the skin-specific
	/// scheduler painter, while everything else is inherited from GridSkinPaintStyle.
	/// </summary>
	public class SchedulerGridSkinPaintStyle : GridSkinPaintStyle {
		#region Protected methods
		public override GridElementsPainter CreateElementsPainter(CYMENEX.XtraGrid.Views.Base.BaseView view) {
			return new XtraScheduler.Internal.Drawing.SchedulerGridSkinElementsPainter(view);
		}
		#endregion
	}
	#endregion
}
