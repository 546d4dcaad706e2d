/*
 * Paints the horizontal strips of cells of the selection bar and the timeline. Both
 * SelectionBarPainter.Draw and TimelinePainter.Draw build paint arguments that span every cell of
 * the strip inside its bounds with horizontal orientation, and pass them to the inherited
 * DrawCells. The skinned subclass overrides per-cell drawing to choose a skin element: a selected
 * cell always uses the selected all-day-area element, and any other cell uses an element cached by
 * PrepareCachedSkinElementInfo or else the plain all-day-area element. The resource-coloured look
 * therefore depends on PrepareCachedSkinElementInfo having run before drawing.
 */
#region Using Directives
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;
#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	using System.Drawing.Drawing2D;
	#region SelectionBarPainter
	public class SelectionBarPainter : TimeCellPainter {
		/// <summary>
		/// The left border is a fixed one pixel, whatever view info is passed.
		/// </summary>
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			return 1;
		}
		/// <summary>
		/// Cells in the bar get no bottom border at all.
		/// </summary>
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) {
			return 0;
		}
		#region ViewInfo
		public SelectionBarPainter(bool isRightToLeft) : base(isRightToLeft) {
		}
		public virtual void Draw(GraphicsCache cache, SelectionBar viewInfo, SchedulerControl control) {
			DayViewColumnsPaintArgs paintArgs = new DayViewColumnsPaintArgs();
			paintArgs.FirstVisibleIndex = 0;
			// The range covers every cell; with 5 cells it runs from 0 to 4, and with none it
			// becomes 0 to -1.
			paintArgs.LastVisibleIndex = viewInfo.Cells.Count - 1;
			paintArgs.ViewPort = viewInfo.Bounds;
			paintArgs.Orientation = Orientation.Horizontal;
			DrawCells(cache, viewInfo.Cells, paintArgs, control);
		}
		/// <summary>
		/// Does nothing here; only the skin painter fills the per-cell cache.
		/// </summary>
		protected internal virtual void PrepareCachedSkinElementInfo(SelectionBar selectionBar, Color color) {
		}
		#endregion
	}
	#endregion
	#region SelectionBarSkinPainter
	public class SelectionBarSkinPainter : SelectionBarPainter {
		public SelectionBarSkinPainter(bool isRightToLeft, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel) : base(isRightToLeft) {
			LookAndFeel = lookAndFeel;
		}
		#region LookAndFeel
		public CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; set; }
		#endregion
		/// <summary>
		/// Read through SchedulerSkinManager, with a lambda that takes the boolean from the skin's
		/// properties; it decides whether PrepareCachedSkinElementInfo builds coloured elements.
		/// </summary>
		bool ShouldPaintAllDayAreaWithResourceColor { get { return SchedulerSkinManager.GetOrLoadSkinValue<bool>(LookAndFeel, SchedulerSkins.OptPaintResourceHeaderWithResourceColor, (skin) => skin.Properties.GetBoolean(SchedulerSkins.OptPaintResourceHeaderWithResourceColor)); } }
		protected override void DrawCellCore(GraphicsCache cache, SchedulerViewCellBase cell, ISupportCustomDraw customDrawProvider) {
			SelectionBarCell selectionBarCell = (SelectionBarCell)cell;
			SkinElementInfo skinElementInfo;
			// Selection takes priority, so a cached resource colour shows only on cells that are
			// not selected.
			if (selectionBarCell.Selected)
				skinElementInfo = GetSkinElementInfo(LookAndFeel, SchedulerSkins.SkinAllDayAreaSelected, cell.Bounds);
			else if (selectionBarCell.CachedSkinElementInfo != null)
					skinElementInfo = selectionBarCell.CachedSkinElementInfo;
				else
					skinElementInfo = GetSkinElementInfo(LookAndFeel, SchedulerSkins.SkinAllDayArea, cell.Bounds);
			// The border state is applied to whichever element was chosen, including a cached one.
			SkinPainterHelper.UpdateBorderState(skinElementInfo, cell);
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, skinElementInfo);
		}
		protected internal override void PrepareCachedSkinElementInfo(SelectionBar selectionBar, Color color) {
			// When the skin option is off, existing cached elements are left as they are, not
			// cleared.
			if (!ShouldPaintAllDayAreaWithResourceColor)
				return;
			// Each cell's element is built from its bounds at this moment, with the colour passed
			// in.
			foreach (SelectionBarCell cell in selectionBar.Cells) {
				cell.CachedSkinElementInfo = GetSkinElementInfo(LookAndFeel, SchedulerSkins.SkinAllDayArea, cell.Bounds, color);
			}
		}
	}
	#endregion
	#region TimelinePainter
	public class TimelinePainter : TimeCellPainter {
		#region ViewInfo
		public TimelinePainter(bool isRightToLeft) : base(isRightToLeft) {
		}
		/// <summary>
		/// Same setup as the selection bar, except the custom-draw provider is passed straight
		/// through instead of the control.
		/// </summary>
		public virtual void Draw(GraphicsCache cache, TimelineBase viewInfo, ISupportCustomDraw customDrawProvider) {
			DayViewColumnsPaintArgs paintArgs = new DayViewColumnsPaintArgs();
			paintArgs.FirstVisibleIndex = 0;
			paintArgs.LastVisibleIndex = viewInfo.Cells.Count - 1;
			paintArgs.ViewPort = viewInfo.Bounds;
			paintArgs.Orientation = Orientation.Horizontal;
			DrawCells(cache, viewInfo.Cells, paintArgs, customDrawProvider);
		}
		#endregion
	}
	#endregion
}
