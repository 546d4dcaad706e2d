/*
 * A day header for the agenda grid that behaves like DayHeader, except that it always reports no
 * top border. Its empty setter discards any attempt to turn the top border on.
 */
#region Using Directives

using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Selection;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region AgendaGridHeader
	public class AgendaGridHeader : DayHeader {
		public AgendaGridHeader(BaseHeaderAppearance appearance)
			: base(appearance) {
		}
		protected internal override bool ShouldHaveTopBorder { get { return false; } set { } }
	}
	#endregion
} // namespace CYMENEX.XtraScheduler.Drawing
