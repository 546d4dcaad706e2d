/*
 * Table view-info manager for a simple view. It turns off fixing column overflow after a table is
 * finished and returns null instead of horizontal border info for split anchors.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class SimpleViewTableViewInfoManager : TableViewInfoManager {
		public SimpleViewTableViewInfoManager(TableViewInfoManager parentTableViewInfoManager, TablesController tablesController)
			: base(parentTableViewInfoManager, tablesController) {
		}
		protected override bool FixColumnOverflowAfterFinishTable { get { return false; } }
		protected internal override List<HorizontalCellBordersInfo> GetSplitAnchorHorizontalCellBorders(TableCellVerticalAnchor splitAnchor) {
			return null;
		}
	}
}
