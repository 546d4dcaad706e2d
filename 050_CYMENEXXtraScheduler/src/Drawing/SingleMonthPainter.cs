/*
 * Draws every cell of a single month view through one cell painter created in the constructor,
 * handing each cell the shared header painter and custom-draw provider.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraScheduler.Drawing {
	public class SingleMonthPainter : ViewPainterBase {
		SchedulerHeaderPainter headerPainter;
		SingleMonthCellPainter cellPainter;

		public SingleMonthPainter(bool isRightToLeft, SchedulerHeaderPainter headerPainter)
			: base(isRightToLeft) {
			this.headerPainter = headerPainter;
			this.cellPainter = CreateCellPainter();
		}
		internal SchedulerHeaderPainter HeaderPainter { get { return headerPainter; } }
		internal SingleMonthCellPainter CellPainter { get { return cellPainter; } }
		/// <summary>
		/// Cells are drawn in collection order, each cast to SingleMonthCellBase; an empty
		/// collection draws nothing.
		/// </summary>
		public void Draw(GraphicsCache cache, SingleMonthViewInfo viewInfo, ISupportCustomDraw customDrawProvider) {
			SchedulerViewCellBaseCollection cells = viewInfo.Cells;
			int count = cells.Count;
			for (int i = 0; i < count; i++)
				this.cellPainter.Draw(cache, (SingleMonthCellBase)cells[i], HeaderPainter, customDrawProvider);
		}
		/// <summary>
		/// The plain painter uses the schema's Cell colour for out-of-scope days; the skin subclass
		/// overrides this.
		/// </summary>
		public virtual Color GetOutOfScopeDaysBackColor(SchedulerColorSchema colorSchema) {
			return colorSchema.Cell;
		}
		SingleMonthCellPainter CreateCellPainter() {
			return new SingleMonthCellPainter(base.IsRightToLeft);
		}
	}
}
