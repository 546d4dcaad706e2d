/*
 * Builds the ribbon entries for table layout and for floating shapes as plain descriptor objects.
 * Each method is an expression-bodied factory that allocates a new descriptor per call, so one
 * caller's changes to a returned item never reach another, and no state is shared between methods.
 * Every item and sub-item gets its Name by passing a RichEditClientCommand value through ToStr,
 * which ties the control to a client command. LocalizationId picks the label text, and Icon picks
 * a CSS icon class. None of the methods depends on another or on call order.
 */
using System.Collections.ObjectModel;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.RichEdit.Internal {
    public static partial class RibbonItemsData {
        /// <summary>
        /// The menu's own Name is the InsertMenu command, and the four sub-items carry the actual
        /// insert commands: rows above and below, then columns left and right. The menu icon
        /// repeats the "rows below" entry's icon. The menu label id comes from the ASPxRichEdit
        /// string set, while the sub-items use the IxriVik set.
        /// </summary>
        public static RibbonMenuItemInfo GetInsertTableRowsColumnsItemInfo() => new RibbonMenuItemInfo {
            Name = ToStr(RichEditClientCommand.InsertMenu),
            LocalizationId = "ASPxRichEditStringId.InsertButton",
            Icon = "dxre-icon-InsertTableRowsBelow",
            AlwaysShowText = true,
            Items = new Collection<RibbonMenuSubItemInfo> {
                new() { LocalizationId = "IxriVikStringId.MenuCmd_InsertTableRowAbove", Icon = "dxre-icon-InsertTableRowsAbove", Name = ToStr(RichEditClientCommand.InsertTableRowAbove) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_InsertTableRowBelow", Icon = "dxre-icon-InsertTableRowsBelow", Name = ToStr(RichEditClientCommand.InsertTableRowBelow) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_InsertTableColumnToTheLeft", Icon = "dxre-icon-InsertTableColumnsToTheLeft", Name = ToStr(RichEditClientCommand.InsertTableColumnToTheLeft) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_InsertTableColumnToTheRight", Icon = "dxre-icon-InsertTableColumnsToTheRight", Name = ToStr(RichEditClientCommand.InsertTableColumnToTheRight) }
            }
        };

        /// <summary>
        /// Sets BeginGroup, unlike the split button below, which leaves it unset. AlwaysShowText
        /// keeps the label visible next to the icon.
        /// </summary>
        public static RibbonButtonItemInfo GetMergeTableCellsItemInfo() => new() {
            LocalizationId = "IxriVikStringId.MenuCmd_MergeTableCells",
            Icon = "dxre-icon-MergeTableCells",
            AlwaysShowText = true,
            Name = ToStr(RichEditClientCommand.MergeTableCells),
            BeginGroup = true
        };

        /// <summary>
        /// The Name comes from ShowSplitTableCellsForm rather than from a command named like the
        /// label. The icon class is the generic SplitTable one, not a cell-specific icon.
        /// </summary>
        public static RibbonButtonItemInfo GetSplitTableCellsItemInfo() => new() {
            LocalizationId = "IxriVikStringId.MenuCmd_SplitTableCellsMenuItem",
            Icon = "dxre-icon-SplitTable",
            AlwaysShowText = true,
            Name = ToStr(RichEditClientCommand.ShowSplitTableCellsForm)
        };

        /// <summary>
        /// The menu's label id is a placeholder id, separate from the ids of its three entries. The
        /// menu icon repeats the first entry's icon (auto-fit contents). The entries are, in order,
        /// fit to contents, fit to window and fixed column width.
        /// </summary>
        public static RibbonMenuItemInfo GetTableAutoFitItemInfo() => new() {
            Name = ToStr(RichEditClientCommand.AutoFitMenu),
            LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableAutoFitPlaceholder",
            Icon = "dxre-icon-TableAutoFitContents",
            BeginGroup = true,
            AlwaysShowText = true,
            Items = new Collection<RibbonMenuSubItemInfo> {
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableAutoFitContents", Icon = "dxre-icon-TableAutoFitContents", Name = ToStr(RichEditClientCommand.SetAutoFitContents) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableAutoFitWindow", Icon = "dxre-icon-TableAutoFitWindow", Name = ToStr(RichEditClientCommand.SetAutoFitWindow) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableFixedColumnWidth", Icon = "dxre-icon-TableFixedColumnWidth", Name = ToStr(RichEditClientCommand.SetFixedColumnWidth) }
            }
        };

        /// <summary>
        /// The nine entries form a three-by-three grid in row-major order: top, middle, bottom,
        /// each running left, center, right. BeginGroup on the middle-left and bottom-left entries
        /// splits the list into three groups of three, one per vertical position. The menu icon
        /// repeats the top-left entry's icon.
        /// </summary>
        public static RibbonMenuItemInfo GetTableCellAlignItemInfo() => new() {
            Name = ToStr(RichEditClientCommand.AlignmentMenu),
            LocalizationId = "ASPxRichEditStringId.Alignment",
            Icon = "dxre-icon-AlignTopLeft",
            BeginGroup = true,
            AlwaysShowText = true,
            Items = new Collection<RibbonMenuSubItemInfo> {
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsTopLeftAlignment", Icon = "dxre-icon-AlignTopLeft", Name = ToStr(RichEditClientCommand.TableCellAlignTopLeft) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsTopCenterAlignment", Icon = "dxre-icon-AlignTopCenter", Name = ToStr(RichEditClientCommand.TableCellAlignTopCenter) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsTopRightAlignment", Icon = "dxre-icon-AlignTopRight", Name = ToStr(RichEditClientCommand.TableCellAlignTopRight) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsMiddleLeftAlignment", Icon = "dxre-icon-AlignMiddleLeft", Name = ToStr(RichEditClientCommand.TableCellAlignMiddleLeft), BeginGroup = true },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsMiddleCenterAlignment", Icon = "dxre-icon-AlignMiddleCenter", Name = ToStr(RichEditClientCommand.TableCellAlignMiddleCenter) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsMiddleRightAlignment", Icon = "dxre-icon-AlignMiddleRight", Name = ToStr(RichEditClientCommand.TableCellAlignMiddleRight) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsBottomLeftAlignment", Icon = "dxre-icon-AlignBottomLeft", Name = ToStr(RichEditClientCommand.TableCellAlignBottomLeft), BeginGroup = true },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsBottomCenterAlignment", Icon = "dxre-icon-AlignBottomCenter", Name = ToStr(RichEditClientCommand.TableCellAlignBottomCenter) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_ToggleTableCellsBottomRightAlignment", Icon = "dxre-icon-AlignBottomRight", Name = ToStr(RichEditClientCommand.TableCellAlignBottomRight) }
            }
        };

        /// <summary>
        /// Value is the color the box starts with, given as CSS short hex ("#fff", white). The box
        /// has no Icon or AlwaysShowText, unlike the menu items.
        /// </summary>
        public static RibbonColorBoxItemInfo GetShapeFillColorItemInfo() => new() {
            LocalizationId = "IxriVikStringId.MenuCmd_ChangeFloatingObjectFillColor",
            Value = "#fff",
            Name = ToStr(RichEditClientCommand.ChangeFloatingObjectFillColor),
            BeginGroup = true
        };

        /// <summary>
        /// Starts at "#000" (black), in contrast to the white fill default above. It also sets
        /// BeginGroup, so it opens its own group instead of joining the fill color box.
        /// </summary>
        public static RibbonColorBoxItemInfo GetShapeOutlineColorItemInfo() => new() {
            LocalizationId = "IxriVikStringId.MenuCmd_ChangeFloatingObjectOutlineColor",
            Value = "#000",
            Name = ToStr(RichEditClientCommand.ChangeFloatingObjectOutlineColor),
            BeginGroup = true
        };

        /// <summary>
        /// Each entry pairs a display label with an integer value equal to twenty times the point
        /// figure, that is, twentieths of a point (twips). For example, "1.5 pt" maps to 1.5 × 20 =
        /// 30, and "0.25 pt" to 5. The ten entries rise from 0 to 6 pt (value 120). A new size
        /// needs both its label and value written to this scale, or the shown text and the applied
        /// width will disagree. Width sets the select box at 110 and is the only item in this file
        /// that sets a width. The box has no LocalizationId, so its entries show the literal labels
        /// given here.
        /// </summary>
        public static RibbonSelectBoxItemInfo GetShapeOutlineWidthItemInfo() => new() {
            Width = 110,
            Name = ToStr(RichEditClientCommand.ChangeFloatingObjectOutlineWidth),
            DataSource = new Collection<RibbonSelectBoxSubItemInfo> {
                new("0 pt", 0),
                new("0.25 pt", 5),
                new("0.5 pt", 10),
                new("0.75 pt", 15),
                new("1 pt", 20),
                new("1.5 pt", 30),
                new("2.25 pt", 45),
                new("3 pt", 60),
                new("4.5 pt", 90),
                new("6 pt", 120),
            },
            BeginGroup = true,
        };

        /// <summary>
        /// Inline comes first, and its label id comes from the ASPxRichEdit string set rather than
        /// the IxriVik set used by the others. The remaining entries run from square wrapping
        /// to in front of text. The menu icon matches the square entry.
        /// </summary>
        public static RibbonMenuItemInfo GetShapeTextWrapItemInfo() => new() {
            Name = ToStr(RichEditClientCommand.WrapTextMenu),
            LocalizationId = "IxriVikStringId.MenuCmd_ChangeFloatingObjectTextWrapType",
            BeginGroup = true,
            Icon = "dxre-icon-TextWrapSquare",
            AlwaysShowText = true,
            Items = new Collection<RibbonMenuSubItemInfo> {
                new() { LocalizationId = "ASPxRichEditStringId.LayoutOptions_Inline", Icon = "dxre-icon-TextWrapInline", Name = ToStr(RichEditClientCommand.SetFloatingObjectInlineTextWrapType) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectSquareTextWrapType", Icon = "dxre-icon-TextWrapSquare", Name = ToStr(RichEditClientCommand.SetFloatingObjectSquareTextWrapType) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectTightTextWrapType", Icon = "dxre-icon-TextWrapTight", Name = ToStr(RichEditClientCommand.SetFloatingObjectTightTextWrapType) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectThroughTextWrapType", Icon = "dxre-icon-TextWrapThrough", Name = ToStr(RichEditClientCommand.SetFloatingObjectThroughTextWrapType) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectTopAndBottomTextWrapType", Icon = "dxre-icon-TextWrapTopAndBottom", Name = ToStr(RichEditClientCommand.SetFloatingObjectTopAndBottomTextWrapType) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectBehindTextWrapType", Icon = "dxre-icon-TextWrapBehind", Name = ToStr(RichEditClientCommand.SetFloatingObjectBehindTextWrapType) },
                new() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectInFrontOfTextWrapType", Icon = "dxre-icon-TextWrapInFrontOfText", Name = ToStr(RichEditClientCommand.SetFloatingObjectInFrontOfTextWrapType) },
            },
        };
    }
}
