/*
 * Implements the toggle for the right border of selected table cells. It decides which border
 * objects go into the list that the base border command works on: the right border of cells in the
 * last selected column and the table's own right border. Borders from neighbouring cells are never
 * added.
 */
#region Using Directives

using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;
#endregion
namespace CYMENEX.IxriVik.Commands {
	#region ToggleTableCellsRightBorderCommand
	public class ToggleTableCellsRightBorderCommand : ToggleTableCellsBordersCommandBase {
		public ToggleTableCellsRightBorderCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsRightBorderCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsRightBorder; } }
		[System.ComponentModel.DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsRightBorderDescription; } }
		[System.ComponentModel.DescriptionAttribute("Gets the ID of the ToggleTableCellsRightBorderCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsRightBorder; } }
		[System.ComponentModel.DescriptionAttribute("Gets the name of the resource image corresponding to ToggleTableCellsRightBorderCommand.")]
		public override string ImageName { get { return "BorderRight"; } }
		/// <summary>
		/// Only cells flagged as being in the last selected column add their right border. In a
		/// selection three columns wide, cells in the first two columns add nothing, so the
		/// vertical edges inside the selection are not collected.
		/// </summary>
		protected internal override void CollectBorders(ITableCellBorders cellBorders, SelectedTableCellPositionInfo cellPositionInfo, List<BorderBase> borders) {
			if (cellPositionInfo.LastSelectedColumn)
				borders.Add(cellBorders.RightBorder);
		}
		/// <summary>
		/// The table-level right border is added on every call, whichever cells are selected.
		/// </summary>
		protected override void CollectTableBorders(TableBorders tableBorders, List<BorderBase> borders) {
			borders.Add(tableBorders.RightBorder);
		}
		/// <summary>
		/// The left, top and bottom neighbour collectors are overridden with empty bodies, so this
		/// command adds no borders from adjacent cells.
		/// </summary>
		protected internal override void CollectLeftNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) {
		}
		protected internal override void CollectTopNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) {
		}
		protected internal override void CollectBottomNeighbourBorders(SelectedCellsIntervalInRow cellsInRow, List<BorderBase> borders) {
		}
	}
	#endregion
}
