/*
 * Five creators each describe one table toolbar and its ribbon counterpart: a page group placed on
 * the shared TableLayoutRibbonPage inside the TableToolsRibbonPageCategory, plus a docked Bar and
 * a builder that supplies its items. Every Create method returns a new instance on each call, and
 * each Supported type property names the exact type its matching Create method returns. All five
 * dock in row 3, taking columns 8 through 12 in the order table, rows and columns, merge, cell
 * size, alignment.
 */
using System;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.XtraBars.Commands.Ribbon;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.UI {
	#region RichEditTableTableBarCreator
	/// <summary>
	/// Creator for the table group, first in row 3 at column 8; its bar items come from
	/// RichEditTableTableItemBuilder.
	/// </summary>
	public class RichEditTableTableBarCreator : ControlCommandBarCreator {
		/// <summary>
		/// These four type properties must stay in step with the Create methods below; changing a
		/// created class without its Supported type leaves the two naming different types.
		/// </summary>
		public override Type SupportedRibbonPageType { get { return typeof(TableLayoutRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableTableRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableTableBar); } }
		/// <summary>
		/// Row 3 is shared by all five creators in this file; only DockColumn differs between them.
		/// </summary>
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 8; } }
		public override Bar CreateBar() { return new TableTableBar(); }
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() { return new RichEditTableTableItemBuilder(); }
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() { return new TableToolsRibbonPageCategory(); }
		public override CommandBasedRibbonPage CreateRibbonPageInstance() { return new TableLayoutRibbonPage(); }
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() { return new TableTableRibbonPageGroup(); }
	}
	#endregion
	#region RichEditTableRowsAndColumnsBarCreator
	/// <summary>
	/// Creator for the rows and columns group at column 9, directly after the table bar; it reuses
	/// the same page and category types as the other creators.
	/// </summary>
	public class RichEditTableRowsAndColumnsBarCreator : ControlCommandBarCreator {
		public override Type SupportedRibbonPageType { get { return typeof(TableLayoutRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableRowsAndColumnsRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableRowsAndColumnsBar); } }
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 9; } }
		public override Bar CreateBar() { return new TableRowsAndColumnsBar(); }
		/// <summary>
		/// Items for this bar come from RichEditTableRowsAndColumnsItemBuilder, a builder no other
		/// creator here uses.
		/// </summary>
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() { return new RichEditTableRowsAndColumnsItemBuilder(); }
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() { return new TableToolsRibbonPageCategory(); }
		public override CommandBasedRibbonPage CreateRibbonPageInstance() { return new TableLayoutRibbonPage(); }
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() { return new TableRowsAndColumnsRibbonPageGroup(); }
	}
	#endregion
	#region RichEditTableMergeBarCreator
	/// <summary>
	/// Creator for the merge group at column 10; only its group, bar and builder types differ from
	/// its neighbors.
	/// </summary>
	public class RichEditTableMergeBarCreator : ControlCommandBarCreator {
		public override Type SupportedRibbonPageType { get { return typeof(TableLayoutRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableMergeRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableMergeBar); } }
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 10; } }
		public override Bar CreateBar() { return new TableMergeBar(); }
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() { return new RichEditTableMergeItemBuilder(); }
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() { return new TableToolsRibbonPageCategory(); }
		public override CommandBasedRibbonPage CreateRibbonPageInstance() { return new TableLayoutRibbonPage(); }
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() { return new TableMergeRibbonPageGroup(); }
	}
	#endregion
	#region RichEditTableCellSizeBarCreator
	/// <summary>
	/// Creator for the cell size group at column 11, between the merge and alignment bars.
	/// </summary>
	public class RichEditTableCellSizeBarCreator : ControlCommandBarCreator {
		public override Type SupportedRibbonPageType { get { return typeof(TableLayoutRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableCellSizeRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableCellSizeBar); } }
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 11; } }
		public override Bar CreateBar() { return new TableCellSizeBar(); }
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() { return new RichEditTableCellSizeItemBuilder(); }
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() { return new TableToolsRibbonPageCategory(); }
		public override CommandBasedRibbonPage CreateRibbonPageInstance() { return new TableLayoutRibbonPage(); }
		/// <summary>
		/// The only group in this file created with AllowTextClipping set to false; the other four
		/// groups use their default settings.
		/// </summary>
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() { return new TableCellSizeRibbonPageGroup() { AllowTextClipping = false }; }
	}
	#endregion
	#region RichEditTableAlignmentBarCreator
	/// <summary>
	/// Creator for the alignment group, last in row 3 at column 12; changing this column should
	/// keep it distinct from columns 8 to 11.
	/// </summary>
	public class RichEditTableAlignmentBarCreator : ControlCommandBarCreator {
		public override Type SupportedRibbonPageType { get { return typeof(TableLayoutRibbonPage); } }
		public override Type SupportedRibbonPageGroupType { get { return typeof(TableAlignmentRibbonPageGroup); } }
		public override Type SupportedRibbonPageCategoryType { get { return typeof(TableToolsRibbonPageCategory); } }
		public override Type SupportedBarType { get { return typeof(TableAlignmentBar); } }
		public override int DockRow { get { return 3; } }
		public override int DockColumn { get { return 12; } }
		public override Bar CreateBar() { return new TableAlignmentBar(); }
		public override CommandBasedBarItemBuilder CreateBarItemBuilder() { return new RichEditTableAlignmentItemBuilder(); }
		public override CommandBasedRibbonPageCategory CreateRibbonPageCategoryInstance() { return new TableToolsRibbonPageCategory(); }
		public override CommandBasedRibbonPage CreateRibbonPageInstance() { return new TableLayoutRibbonPage(); }
		public override CommandBasedRibbonPageGroup CreateRibbonPageGroupInstance() { return new TableAlignmentRibbonPageGroup(); }
	}
	#endregion
}
