/*
 * Draws the group rows of the scheduler's skinned grid as scheduler horizontal headers and sizes
 * them from a header layout. Each call fetches a new header painter from the scheduler's active
 * view, so drawing and sizing follow that view.
 */
namespace CYMENEX.XtraScheduler.Internal.Drawing {
	using System.Drawing;
	using CYMENEX.Skins;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraGrid.Skins;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraGrid.Views.Grid.Drawing;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
	public class SchedulerSkinGridGroupRowPainter : SkinGridGroupRowPainter {
		public SchedulerSkinGridGroupRowPainter(ISkinProvider provider, GridSkinElementsPainter painter):base(provider, painter) {
		}
		public override void DrawGroupRowBackground(ObjectInfoArgs e) {
			base.DrawGroupRowBackground(e);
		}
		/// <summary>
		/// Default and minimum bounds are the same: both are the measured size of a header, placed
		/// at origin (0,0).
		/// </summary>
		public override Rectangle CalcObjectDefaultBounds(ObjectInfoArgs e) {
			return CalcObjectMinBounds(((GraphicsInfoArgs)e).Cache);
		}
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			return CalcObjectMinBounds(((GraphicsInfoArgs)e).Cache);
		}
		Rectangle CalcObjectMinBounds(GraphicsCache cache) {
			SchedulerHeaderPainter painter = CreateHeaderPainter();
			// A new header with a default appearance is measured, and no row data is passed, so
			// every row gets the same size.
			SchedulerHeaderPreliminaryLayoutResult info = new AgendaGridHeader(new BaseHeaderAppearance()).CalculateHeaderPreliminaryLayout(cache, painter);
			return new Rectangle(new Point(0, 0), info.Size);
		}
		public override void DrawObject(ObjectInfoArgs e) {
			SchedulerGridView grid = ElementsPainter.View as SchedulerGridView;
			SchedulerGridGroupRowInfo groupInfo = e as SchedulerGridGroupRowInfo;
			SchedulerHeaderPainter painter = CreateHeaderPainter();
			// Only scheduler group rows carry a header to draw; any other argument falls back to
			// the base skin drawing.
			if(groupInfo != null) {
				painter.Draw(((GraphicsInfoArgs)e).Cache, groupInfo.Header, grid.Scheduler);
			} else
				base.DrawObject(e);
		}
		SchedulerHeaderPainter CreateHeaderPainter() {
			return (ElementsPainter.View as SchedulerGridView).Scheduler.ActiveView.ViewInfo.Painter.CreateHorizontalHeaderPainter();
		}
	}
}
