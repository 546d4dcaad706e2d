/*
 * Toggles only the vertical borders between the columns of a selected table block. CollectBorders
 * takes the left and right sides of each cell that face another selected column and ignores top
 * and bottom sides. The table-level and neighbour-cell collectors add nothing, so the selection's
 * left and right edges and all horizontal lines are never gathered.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;

namespace CYMENEX.IxriVik.Commands {
	public class ToggleTableCellsInsideVerticalBorderCommand : ToggleTableCellsBordersCommandBase {
		public ToggleTableCellsInsideVerticalBorderCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsInsideVerticalBorderCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsInsideVerticalBorder; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsInsideVerticalBorderDescription; } }
		[Description("Gets the ID of the ToggleTableCellsInsideVerticalBorderCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsInsideVerticalBorder; } }
		[Description("Gets the name of the resource image corresponding to ToggleTableCellsInsideVerticalBorderCommand.")]
		public override string ImageName { get { return "BorderInsideVertical"; } }
		#endregion
		/// <summary>
		/// With three columns selected, a first-column cell adds its right border, a middle-column
		/// cell adds left and right, and a last-column cell adds its left. A single-column
		/// selection adds nothing at all. For two adjacent selected columns, both the left cell's
		/// right border and the right cell's left border are added.
		/// </summary>
		protected internal override void CollectBorders(ITableCellBorders cellBorders, SelectedTableCellPositionInfo cellPositionInfo, List<BorderBase> borders) {
			if (!cellPositionInfo.FirstSelectedColumn)
				borders.Add(cellBorders.LeftBorder);
			if (!cellPositionInfo.LastSelectedColumn)
				borders.Add(cellBorders.RightBorder);
		}
		/// <summary>
		/// No table-level or neighbour borders are added, so nothing outside the selected columns'
		/// inner edges reaches the list.
		/// </summary>
		protected override void CollectTableBorders(TableBorders tableBorders, List<BorderBase> borders) { }
		protected internal override void CollectLeftNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectRightNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectTopNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectBottomNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
	}
}
