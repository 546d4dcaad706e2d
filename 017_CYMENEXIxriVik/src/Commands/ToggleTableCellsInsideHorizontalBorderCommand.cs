/*
 * Toggles only the horizontal borders between the rows of a selected table block. CollectBorders
 * takes the top and bottom sides of each cell that face another selected row and ignores left and
 * right sides. The table-level and neighbour-cell collectors add nothing, so the selection's top
 * and bottom edges and all vertical lines are never gathered.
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
	public class ToggleTableCellsInsideHorizontalBorderCommand : ToggleTableCellsBordersCommandBase {
		public ToggleTableCellsInsideHorizontalBorderCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsInsideHorizontalBorderCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsInsideHorizontalBorder; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsInsideHorizontalBorderDescription; } }
		[Description("Gets the ID of the ToggleTableCellsInsideHorizontalBorderCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsInsideHorizontalBorder; } }
		[Description("Gets the name of the resource image corresponding to ToggleTableCellsInsideHorizontalBorderCommand.")]
		public override string ImageName { get { return "BorderInsideHorizontal"; } }
		#endregion
		/// <summary>
		/// With three rows selected, a first-row cell adds its bottom border, a middle-row cell
		/// adds top and bottom, and a last-row cell adds its top. A single-row selection adds
		/// nothing at all. For two adjacent selected rows, both the upper cell's bottom border and
		/// the lower cell's top border are added.
		/// </summary>
		protected internal override void CollectBorders(ITableCellBorders cellBorders, SelectedTableCellPositionInfo cellPositionInfo, List<BorderBase> borders) {
			if (!cellPositionInfo.FirstSelectedRow)
				borders.Add(cellBorders.TopBorder);
			if (!cellPositionInfo.LastSelectedRow)
				borders.Add(cellBorders.BottomBorder);
		}
		/// <summary>
		/// No table-level or neighbour borders are added, so nothing outside the selected rows'
		/// inner edges reaches the list.
		/// </summary>
		protected override void CollectTableBorders(TableBorders tableBorders, List<BorderBase> borders) { }
		protected internal override void CollectLeftNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectRightNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectTopNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectBottomNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
	}
}
