/*
 * Toggles the borders between cells inside a selected table block and leaves the block's outer
 * edge alone. CollectBorders adds only the sides of each given cell that face another selected
 * cell. The table-level and neighbour-cell collectors are all left empty. As a result, the list
 * this command gathers never includes the selection's outline or any borders of cells outside it.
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
	public class ToggleTableCellsInsideBorderCommand : ToggleTableCellsBordersCommandBase {
		public ToggleTableCellsInsideBorderCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsInsideBorderCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsInsideBorder; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsInsideBorderDescription; } }
		[Description("Gets the ID of the ToggleTableCellsInsideBorderCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsInsideBorder; } }
		[Description("Gets the name of the resource image corresponding to ToggleTableCellsInsideBorderCommand.")]
		public override string ImageName { get { return "BordersInside"; } }
		#endregion
		/// <summary>
		/// For a selection of two rows and three columns, the top-left cell adds its right and
		/// bottom borders, and the top middle cell adds left, right and bottom. A lone selected
		/// cell adds nothing, because it is both first and last in each direction.
		/// </summary>
		protected internal override void CollectBorders(ITableCellBorders cellBorders, SelectedTableCellPositionInfo cellPositionInfo, List<BorderBase> borders) {
			if (!cellPositionInfo.FirstSelectedColumn)
				borders.Add(cellBorders.LeftBorder);
			if (!cellPositionInfo.LastSelectedColumn)
				borders.Add(cellBorders.RightBorder);
			if (!cellPositionInfo.FirstSelectedRow)
				borders.Add(cellBorders.TopBorder);
			if (!cellPositionInfo.LastSelectedRow)
				borders.Add(cellBorders.BottomBorder);
		}
		/// <summary>
		/// This command takes no borders from the table level or from neighbouring cells, only the
		/// inner sides collected above.
		/// </summary>
		protected override void CollectTableBorders(TableBorders tableBorders, List<BorderBase> borders) { }
		protected internal override void CollectLeftNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectRightNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectTopNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
		protected internal override void CollectBottomNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) { }
	}
}
