/*
 * Supplies the "all borders" variant of the table-cell border toggle. It overrides two hooks of
 * its base class that fill a list with the borders to toggle. Here every side of each selected
 * cell and every outer side of the table is added. The remaining members only return this
 * command's caption, description, id and image name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;


namespace CYMENEX.IxriVik.Commands {
    public class ToggleTableCellsAllBordersCommand : ToggleTableCellsBordersCommandBase {
        public ToggleTableCellsAllBordersCommand(IRichEditControl control)
            : base(control) {
        }
        #region Properties

        [Description("Gets a string resource identifier of a menu caption corresponding to ToggleTableCellsAllBordersCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsAllBorders; } }

        [Description("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleTableCellsAllBordersDescription; } }

        [Description("Gets the ID of the ToggleTableCellsAllBordersCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ToggleTableCellsAllBorders; } }

        [Description("Gets the name of the resource image corresponding to ToggleTableCellsAllBordersCommand.")]
        public override string ImageName { get { return "BordersAll"; } }

        #endregion
        /// <summary>
        /// Adds all four sides of the cell whatever its position in the selection, so edges shared
        /// between neighbouring cells are included too; cellPositionInfo is not read. The order is
        /// left, right, top, bottom.
        /// </summary>
        protected internal override void CollectBorders(ITableCellBorders cellBorders, SelectedTableCellPositionInfo cellPositionInfo, List<BorderBase> borders) {
            borders.Add(cellBorders.LeftBorder);
            borders.Add(cellBorders.RightBorder);
            borders.Add(cellBorders.TopBorder);
            borders.Add(cellBorders.BottomBorder);
        }
        /// <summary>
        /// Adds the four outer table borders in the order left, top, right, bottom, which differs
        /// from the cell order above; no inside table borders are added.
        /// </summary>
        protected override void CollectTableBorders(TableBorders tableBorders, List<BorderBase> borders) {
            borders.Add(tableBorders.LeftBorder);
            borders.Add(tableBorders.TopBorder);
            borders.Add(tableBorders.RightBorder);
            borders.Add(tableBorders.BottomBorder);
        }
    }
}
