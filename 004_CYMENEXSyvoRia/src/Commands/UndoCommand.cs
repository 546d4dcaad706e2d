/*
 * Provides the undo command and its shared base for history commands, plus toggle commands for
 * cell formatting: decrease indent, top and bottom vertical alignment, left, center and right
 * horizontal alignment, and text wrapping. HistoryCommandBase runs a history operation between
 * BeginUpdateFromUI and EndUpdateFromUI and derives enablement from the DocumentHistory;
 * UndoCommand plugs in Undo and CanUndo. Each toggle reads the active cell's actual alignment to
 * set Checked, takes the inverse of Checked as the new value, and returns itself as the
 * IFormatModifier that writes the value through a batch-updateable format accessor.
 */
using System.ComponentModel;
using CYMENEX.Office;
using CYMENEX.Office.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.UICommandForm;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Commands
{
    #region UndoCommand
    /// <summary>
    /// Undo variant of HistoryCommandBase: the two history hooks map to DocumentHistory.Undo and
    /// CanUndo, and the UI state is tied to the Undo document capability.
    /// </summary>
    public class UndoCommand : HistoryCommandBase
    {
        public UndoCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        [Description("")]
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FileUndo; } }
        public override Office.Localization.OfficeStringId OfficeMenuCaptionStringId { get { return Office.Localization.OfficeStringId.MenuCmd_Undo; } }
        public override Office.Localization.OfficeStringId OfficeDescriptionStringId { get { return Office.Localization.OfficeStringId.MenuCmd_UndoDescription; } }
        /// <summary>
        /// Set to true alongside the OfficeStringId caption and description overrides above; this
        /// class does not override the SyvoRiaStringId members.
        /// </summary>
        protected override bool UseOfficeTextsAndImage { get { return true; } }
        public override string ImageName { get { return "Undo"; } }
        protected internal override void PerformHistoryOperation(Office.History.DocumentHistory history)
        {
            history.Undo();
        }
        protected internal override bool CanPerformHistoryOperation(Office.History.DocumentHistory history)
        {
            return history.CanUndo;
        }
        /// <summary>
        /// Replaces the base rule instead of extending it. Enablement goes through
        /// ApplyCommandRestrictionOnEditableControl with the Undo capability option, and the
        /// condition also requires that no in-place editor is active. Undo is therefore offered
        /// only while no in-place editor is open and the history has something to undo.
        /// </summary>
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
            CheckExecutedAtUIThread();
            ApplyCommandRestrictionOnEditableControl(state, Options.DocumentCapabilities.Undo,
                    !InnerControl.IsAnyInplaceEditorActive && CanPerformHistoryOperation(DocumentModel.History));
        }
    }
    #endregion
    #region HistoryCommandBase
    /// <summary>
    /// Template for commands that act on DocumentModel.History: subclasses supply the operation and
    /// its availability check, and the base supplies the update bracket and a default UI state.
    /// </summary>
    public abstract class HistoryCommandBase : SpreadsheetMenuItemSimpleCommand
    {
        protected internal abstract void PerformHistoryOperation(Office.History.DocumentHistory history);
        protected internal abstract bool CanPerformHistoryOperation(Office.History.DocumentHistory history);
        protected HistoryCommandBase(ISpreadsheetControl control) : base(control) { }
        /// <summary>
        /// Both steps run between BeginUpdateFromUI and EndUpdateFromUI. The finally block closes
        /// the bracket even when the history operation throws, in which case
        /// InvalidateDocumentLayout is skipped. The model is read once into a local, so the same
        /// instance is opened and closed.
        /// </summary>
        protected internal override void ExecuteCore()
        {
            CheckExecutedAtUIThread();
            DocumentModel documentModel = DocumentModel;
            documentModel.BeginUpdateFromUI();
            try
            {
                PerformHistoryOperation(documentModel.History);
                InvalidateDocumentLayout();
            }
            finally
            {
                documentModel.EndUpdateFromUI();
            }
        }
        /// <summary>
        /// Empty hook, called only after the history operation returns normally; overrides can
        /// refresh layout here.
        /// </summary>
        protected internal virtual void InvalidateDocumentLayout()
        {
        }
        /// <summary>
        /// By default the command is enabled only when content is editable and the history
        /// operation is possible, and it is always visible; UndoCommand overrides this rule.
        /// </summary>
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
            CheckExecutedAtUIThread();
            state.Enabled = IsContentEditable && CanPerformHistoryOperation(DocumentModel.History);
            state.Visible = true;
        }
    }
    #endregion
    #region FormatDecreaseIndentCommand
    public class FormatDecreaseIndentCommand : FormatChangeIndentCommand
    {
        public FormatDecreaseIndentCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatDecreaseIndent; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatDecreaseIndent; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatDecreaseIndentDescription; } }
        public override string ImageName { get { return "IndentDecrease"; } }
        /// <summary>
        /// Passes -1 to FormatChangeIndentCommand, which holds the indent logic; apart from this
        /// sign, the class only supplies its id, texts and image.
        /// </summary>
        protected override int Delta { get { return -1; } }
    }
    #endregion
    #region FormatAlignmentBottomCommand
    /// <summary>
    /// Toggle for bottom vertical alignment, checked when the active cell's actual vertical
    /// alignment is Bottom.
    /// </summary>
    public class FormatAlignmentBottomCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatAlignmentBottomCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatAlignmentBottom; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatAlignmentBottom; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatAlignmentBottomDescription; } }
        public override string ImageName { get { return "AlignBottomCenter"; } }
        protected override string SvgImageName { get => "BottomAlign"; }
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            state.Checked = activeCellValue;
        }
        /// <summary>
        /// Gives the toggle its behaviour: a checked state yields false and an unchecked one yields
        /// true, so executing the command flips what is shown for the active cell.
        /// </summary>
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            // Reads the cell through IActualFormat; a cell that does not implement it makes the
            // cast throw InvalidCastException.
            return (((IActualFormat)cell).ActualAlignment.Vertical == Export.Xl.XlVerticalAlignment.Bottom);
        }
        /// <summary>
        /// Returns the command itself, so its explicit IFormatModifier&lt;bool&gt;.Modify
        /// implementation below serves as the format modifier.
        /// </summary>
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            return this;
        }
        /// <summary>
        /// Ignores value: unchecking also writes Bottom, so toggling off leaves cells
        /// bottom-aligned, the same fallback that the top command uses.
        /// </summary>
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            accessor.Alignment.Vertical = Export.Xl.XlVerticalAlignment.Bottom;
        }
    }
    #endregion
    #region FormatAlignmentTopCommand
    /// <summary>
    /// Toggle for top vertical alignment, checked when the active cell's actual vertical alignment
    /// is Top.
    /// </summary>
    public class FormatAlignmentTopCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatAlignmentTopCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatAlignmentTop; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatAlignmentTop; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatAlignmentTopDescription; } }
        public override string ImageName { get { return "AlignTopCenter"; } }
        protected override string SvgImageName { get => "TopAlign"; }
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            state.Checked = activeCellValue;
        }
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            return (((IActualFormat)cell).ActualAlignment.Vertical == Export.Xl.XlVerticalAlignment.Top);
        }
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            return this;
        }
        /// <summary>
        /// Checked writes Top; unchecked falls back to Bottom instead of clearing the alignment.
        /// </summary>
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            if (value)
                accessor.Alignment.Vertical = Export.Xl.XlVerticalAlignment.Top;
            else
                accessor.Alignment.Vertical = Export.Xl.XlVerticalAlignment.Bottom;
        }
    }
    #endregion
    #region FormatAlignmentRightCommand
    /// <summary>
    /// Toggle for right horizontal alignment; UseOfficeTextsAndImage is true, so it pairs with the
    /// OfficeStringId texts.
    /// </summary>
    public class FormatAlignmentRightCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatAlignmentRightCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatAlignmentRight; } }
        public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.MenuCmd_HorizontalAlignRight; } }
        public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.MenuCmd_HorizontalAlignRightDescription; } }
        protected override bool UseOfficeTextsAndImage { get { return true; } }
        public override string ImageName { get { return "AlignRight"; } }
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            state.Checked = activeCellValue;
        }
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            return (((IActualFormat)cell).ActualAlignment.Horizontal == Export.Xl.XlHorizontalAlignment.Right);
        }
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            return this;
        }
        /// <summary>
        /// Turning the toggle on only sets Horizontal to Right and leaves the indent as it is.
        /// Turning it off goes through ICellAlignmentInfo to set General and reset the indent in
        /// one call; that cast throws if the accessor does not implement the interface.
        /// </summary>
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            if (value)
                accessor.Alignment.Horizontal = Export.Xl.XlHorizontalAlignment.Right;
            else
                ((ICellAlignmentInfo)accessor).SetAlignmentAndResetIndent(Export.Xl.XlHorizontalAlignment.General);
        }
    }
    #endregion
    #region FormatAlignmentCenterCommand
    /// <summary>
    /// Toggle for centered horizontal alignment, checked when the active cell's actual horizontal
    /// alignment is Center.
    /// </summary>
    public class FormatAlignmentCenterCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatAlignmentCenterCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatAlignmentCenter; } }
        public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.MenuCmd_HorizontalAlignCenter; } }
        public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.MenuCmd_HorizontalAlignCenterDescription; } }
        protected override bool UseOfficeTextsAndImage { get { return true; } }
        public override string ImageName { get { return "AlignCenter"; } }
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            state.Checked = activeCellValue;
        }
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            return (((IActualFormat)cell).ActualAlignment.Horizontal == Export.Xl.XlHorizontalAlignment.Center);
        }
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            return this;
        }
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            // Unlike the left and right commands, both branches go through
            // SetAlignmentAndResetIndent, so the indent is reset both when centering and when
            // reverting to General.
            Export.Xl.XlHorizontalAlignment align = value ? Export.Xl.XlHorizontalAlignment.Center : Export.Xl.XlHorizontalAlignment.General;
            ((ICellAlignmentInfo)accessor).SetAlignmentAndResetIndent(align);
        }
    }
    #endregion
    #region FormatAlignmentLeftCommand
    /// <summary>
    /// Toggle for left horizontal alignment, checked when the active cell's actual horizontal
    /// alignment is Left.
    /// </summary>
    public class FormatAlignmentLeftCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatAlignmentLeftCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatAlignmentLeft; } }
        public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.MenuCmd_HorizontalAlignLeft; } }
        public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.MenuCmd_HorizontalAlignLeftDescription; } }
        protected override bool UseOfficeTextsAndImage { get { return true; } }
        public override string ImageName { get { return "AlignLeft"; } }
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            state.Checked = activeCellValue;
        }
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            return (((IActualFormat)cell).ActualAlignment.Horizontal == Export.Xl.XlHorizontalAlignment.Left);
        }
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            return this;
        }
        /// <summary>
        /// Follows the same pattern as the right command: Left is set directly, and unchecking
        /// reverts to General with the indent reset.
        /// </summary>
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            if (value)
                accessor.Alignment.Horizontal = Export.Xl.XlHorizontalAlignment.Left;
            else
                ((ICellAlignmentInfo)accessor).SetAlignmentAndResetIndent(Export.Xl.XlHorizontalAlignment.General);
        }
    }
    #endregion
    #region FormatWrapTextCommand
    /// <summary>
    /// Toggle for text wrapping, checked when the active cell's actual alignment has WrapText set.
    /// </summary>
    public class FormatWrapTextCommand : SpreadsheetChangeSelectedCellsFormattingCommand<bool>, IFormatModifier<bool>
    {
        public FormatWrapTextCommand(ISpreadsheetControl control)
            : base(control)
        {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatWrapText; } }
        public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatWrapText; } }
        public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatWrapTextDescription; } }
        public override string ImageName { get { return "FormatWrapText"; } }
        protected override string SvgImageName { get => "WrapText"; }
        protected internal override void UpdateUIState(ICommandUIState state, bool activeCellValue)
        {
            state.Checked = activeCellValue;
        }
        protected internal override bool GetNewValue(IValueBasedCommandUIState<bool> state)
        {
            return !state.Checked;
        }
        protected internal override bool GetActiveCellValue(ICell cell)
        {
            return (((IActualFormat)cell).ActualAlignment.WrapText);
        }
        protected override IFormatModifier<bool> CreateFormatPropertyModifier()
        {
            return this;
        }
        /// <summary>
        /// Justify and Distributed alignments keep wrapping on. For example, with a Justify
        /// horizontal alignment, a false value still writes WrapText = true, so only cells with
        /// other alignments can be unwrapped.
        /// </summary>
        void IFormatModifier<bool>.Modify(IFormatBaseBatchUpdateable accessor, bool value)
        {
            if (IsJustifyOrDistributedAlignment(accessor))
                accessor.Alignment.WrapText = true;
            else
                accessor.Alignment.WrapText = value;
        }
        /// <summary>
        /// Looks at the accessor's alignment, not the cell's actual format, and matches Justify or
        /// Distributed on either the horizontal or the vertical axis.
        /// </summary>
        bool IsJustifyOrDistributedAlignment(IFormatBaseBatchUpdateable accessor)
        {
            return (accessor.Alignment.Horizontal == Export.Xl.XlHorizontalAlignment.Justify || accessor.Alignment.Horizontal == Export.Xl.XlHorizontalAlignment.Distributed) ||
                accessor.Alignment.Vertical == Export.Xl.XlVerticalAlignment.Justify || accessor.Alignment.Vertical == Export.Xl.XlVerticalAlignment.Distributed;
        }
    }
    #endregion
}
