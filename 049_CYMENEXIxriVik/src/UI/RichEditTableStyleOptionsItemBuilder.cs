/*
 * Fills a bar item list with toggle items for table style options, one item per table look flag.
 * Each toggle subclass only fixes which RichEditCommandId its ToggleTableLookItem base works with.
 */
using CYMENEX.XtraBars.Commands;
using System.Collections.Generic;
using CYMENEX.XtraBars.Commands.Internal;
namespace CYMENEX.IxriVik.UI {
    public class RichEditTableStyleOptionsItemBuilder : CommandBasedBarItemBuilder {
        /// <summary>
        /// This adds six items in a fixed order, the three row toggles (first, last, banded) before
        /// the three column toggles. The new items are appended after any already in the list, and
        /// creationContext is not used.
        /// </summary>
        public override void PopulateItems(List<CYMENEX.XtraBars.BarItem> items, BarCreationContextBase creationContext) {
            items.Add(new ToggleFirstRowItem());
            items.Add(new ToggleLastRowItem());
            items.Add(new ToggleBandedRowsItem());
            items.Add(new ToggleFirstColumnItem());
            items.Add(new ToggleLastColumnItem());
            items.Add(new ToggleBandedColumnsItem());
        }
    }
    /// <summary>
    /// Each subclass below differs only in the command id it returns.
    /// </summary>
    public class ToggleFirstRowItem : ToggleTableLookItem {
        protected override Commands.RichEditCommandId CommandId { get { return Commands.RichEditCommandId.ToggleFirstRow; } }
    }
    public class ToggleLastRowItem : ToggleTableLookItem {
        protected override Commands.RichEditCommandId CommandId { get { return Commands.RichEditCommandId.ToggleLastRow; } }
    }
    public class ToggleFirstColumnItem : ToggleTableLookItem {
        protected override Commands.RichEditCommandId CommandId { get { return Commands.RichEditCommandId.ToggleFirstColumn; } }
    }
    public class ToggleLastColumnItem : ToggleTableLookItem {
        protected override Commands.RichEditCommandId CommandId { get { return Commands.RichEditCommandId.ToggleLastColumn; } }
    }
    public class ToggleBandedRowsItem : ToggleTableLookItem {
        protected override Commands.RichEditCommandId CommandId { get { return Commands.RichEditCommandId.ToggleBandedRows; } }
    }
}
