/*
 * Declares the public handler delegates, a cell-drawing contract and the visibility, display-mode
 * and menu enums for the spreadsheet layer. Every member is a type declaration, so the file holds
 * no logic or shared state.
 */
#region Using Directives

using System;
using System.Drawing;
using CYMENEX.Spreadsheet;

#endregion

namespace CYMENEX.SyvoRia {

    #region Delegates
    public delegate void CellEditorOpenedEventHandler(object sender, CellEditorOpenedEventArgs e);
    public delegate void CollapsedChangedEventHandler(object sender, CollapsedChangedEventArgs e);
    public delegate void CustomDrawCellBackgroundEventHandler(object sender, CustomDrawCellBackgroundEventArgs e);

    /// <summary>
    /// Font, FillBounds, TextBounds and Cell are get-only, while BackColor, ForeColor and Text also
    /// have setters. A consumer can therefore read the drawing geometry but change only colours and
    /// text.
    /// </summary>
    public interface CustomDrawCellEventCalculator
    {
        Font Font { get; }
        Color BackColor { get; set; }
        Color ForeColor { get; set; }
        string Text { get; set; }
        Rectangle FillBounds { get; }
        Rectangle TextBounds { get; }
        Cell Cell { get; }
    }
    public delegate void CustomDrawCellEventHandler(object sender, CustomDrawCellEventArgs e);
    public delegate void CustomDrawColumnHeaderBackgroundEventHandler(object sender, CustomDrawColumnHeaderBackgroundEventArgs e);
    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);
    public delegate void CustomDrawCommentIndicatorEventHandler(object sender, CustomDrawCommentIndicatorEventArgs e);
    public delegate void CustomDrawFrozenPaneBorderEventHandler(object sender, CustomDrawFrozenPaneBorderEventArgs e);
    public delegate void CustomDrawRowHeaderBackgroundEventHandler(object sender, CustomDrawRowHeaderBackgroundEventArgs e);
    public delegate void CustomDrawRowHeaderEventHandler(object sender, CustomDrawRowHeaderEventArgs e);
    public delegate void HyperlinkFormShowingEventHandler(object sender, HyperlinkFormShowingEventArgs e);
    public delegate void PasteSpecialFormShowingEventHandler(object sender, PasteSpecialFormShowingEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    #endregion

    #region Visibility and Modes

    #region NameBoxItemDisplayMode
    /// <summary>
    /// These are bit flags that combine with bitwise OR: ExcludeTableNames | ExcludeDefinedNames
    /// gives 0x3. Default is 0, so HasFlag(Default) is true for every value.
    /// </summary>
    [Flags]
    public enum NameBoxItemDisplayMode { Default = 0x0, ExcludeTableNames = 0x1, ExcludeDefinedNames = 0x2 }
    #endregion

    #region SpreadsheetScrollbarVisibility
    /// <summary>
    /// Auto is the zero member, so an uninitialised field of this type reads as Auto.
    /// </summary>
    public enum SpreadsheetScrollbarVisibility { Auto, Visible, Hidden }
    #endregion

    #region SpreadsheetElementVisibility
    public enum SpreadsheetElementVisibility { Default, Visible, Hidden }
    #endregion
    #endregion

    #region Enums
    public enum FrozenPaneBorderType { Vertical, Horizontal }
    public enum SpreadsheetMenuType {
        /// <summary>
        /// None is -1, outside the 0–10 range of the other members. As a result,
        /// default(SpreadsheetMenuType) is ColumnHeading, not None.
        /// </summary>
        None = -1,
        ColumnHeading = 0,
        RowHeading = 1,
        SelectAllButton = 2,
        SheetTab = 3,
        Picture = 4,
        Chart = 5,
        DrawingObjects = 6,
        Cell = 7,
        AutoFilter = 8,
        PivotTable = 9,
        PivotTableAutoFilter = 10
    }
    #endregion
}
