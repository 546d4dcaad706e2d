/*
 * Defines the table commands that change cell text direction, plus a menu variant of the table
 * properties command. Each ChangeTableCellsTextDirectionCommand subclass pairs a current direction
 * with a next one. It is visible only while the first selected cell has the current direction, and
 * it writes the next direction to each cell passed to ModifyCell. This makes the Horizontal,
 * RotateAll90 and RotateAll270 commands step through those three directions in turn. The context
 * menu item commands skip the check and write one fixed direction, and a placeholder command
 * carries the shared caption but changes nothing when run.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Commands {
    /// <summary>
    /// Menu form of the table properties command; it reuses the inherited behavior and swaps only
    /// the Id and strings.
    /// </summary>
    public class ShowTablePropertiesFormMenuCommand : ShowTablePropertiesFormCommand {
        public ShowTablePropertiesFormMenuCommand(IRichEditControl control)
            : base(control) {
        }
        [Description("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ShowTablePropertiesFormMenuItem; } }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowTablePropertiesFormMenuItem; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowTablePropertiesFormDescriptionMenuItem; } }
        /// <summary>
        /// The base call sets Enabled first, and copying it into Visible hides the item whenever
        /// the command cannot run.
        /// </summary>
        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            state.Visible = state.Enabled;
        }
    }
    /// <summary>
    /// Shown when the first selected cell is LeftToRightTopToBottom. Running it writes
    /// TopToBottomRightToLeft, the direction for which the RotateAll90 command is shown next.
    /// </summary>
    public class ChangeTableCellsHorizontalTextDirectionCommand : ChangeTableCellsTextDirectionCommand {
        public ChangeTableCellsHorizontalTextDirectionCommand(IRichEditControl control)
            : base(control) {
        }
        [Description("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsHorizontalTextDirection; } }
        [Description("")]
        public override string ImageName { get { return "TextDirectionHorizontal"; } }
        protected override TextDirection TextDirection { get { return TextDirection.LeftToRightTopToBottom; } }
        protected override TextDirection NextTextDirection { get { return TextDirection.TopToBottomRightToLeft; } }
    }
    /// <summary>
    /// Writes LeftToRightTopToBottom whatever direction the cell already has. It adds no visibility
    /// check, so its visibility comes only from the inherited UI update.
    /// </summary>
    public class ChangeTableCellsHorizontalTextDirectionContextMenuItemCommand : ChangeTableCellsCommandBase {
        public ChangeTableCellsHorizontalTextDirectionContextMenuItemCommand(IRichEditControl control)
            : base(control) {
        }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirectionHorizontalContextMenuItem; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsHorizontalTextDirectionContextMenuItem; } }
        public override string ImageName { get { return "TextDirectionHorizontal"; } }
        protected internal override void ModifyCell(TableCell tableCell) {
            tableCell.TextDirection = TextDirection.LeftToRightTopToBottom;
        }
    }
    /// <summary>
    /// Shown for BottomToTopLeftToRight cells and returns them to LeftToRightTopToBottom. This
    /// closes the cycle Horizontal, then RotateAll90, then RotateAll270, then Horizontal again.
    /// </summary>
    public class ChangeTableCellsRotateAll270TextDirectionCommand : ChangeTableCellsTextDirectionCommand {
        public ChangeTableCellsRotateAll270TextDirectionCommand(IRichEditControl control)
            : base(control) {
        }
        [Description("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsRotateAll270TextDirection; } }
        [Description("")]
        public override string ImageName { get { return "TextDirectionRotate270"; } }
        protected override TextDirection TextDirection { get { return TextDirection.BottomToTopLeftToRight; } }
        protected override TextDirection NextTextDirection { get { return TextDirection.LeftToRightTopToBottom; } }
    }
    /// <summary>
    /// Fixed-value counterpart of the RotateAll270 command: it sets BottomToTopLeftToRight without
    /// checking the current direction.
    /// </summary>
    public class ChangeTableCellsRotateAll270TextDirectionContextMenuItemCommand : ChangeTableCellsCommandBase {
        public ChangeTableCellsRotateAll270TextDirectionContextMenuItemCommand(IRichEditControl control)
            : base(control) {
        }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirectionRotate270ContextMenuItem; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsRotateAll270TextDirectionContextMenuItem; } }
        public override string ImageName { get { return "TextDirectionRotate270"; } }
        protected internal override void ModifyCell(TableCell tableCell) {
            tableCell.TextDirection = TextDirection.BottomToTopLeftToRight;
        }
    }
    /// <summary>
    /// Shown for TopToBottomRightToLeft cells and advances them to BottomToTopLeftToRight, the
    /// direction for which the RotateAll270 command is shown.
    /// </summary>
    public class ChangeTableCellsRotateAll90TextDirectionCommand : ChangeTableCellsTextDirectionCommand {
        public ChangeTableCellsRotateAll90TextDirectionCommand(IRichEditControl control)
            : base(control) {
        }
        [Description("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsRotateAll90TextDirection; } }
        [Description("")]
        public override string ImageName { get { return "TextDirectionRotate90"; } }
        protected override TextDirection TextDirection { get { return TextDirection.TopToBottomRightToLeft; } }
        protected override TextDirection NextTextDirection { get { return TextDirection.BottomToTopLeftToRight; } }
    }
    /// <summary>
    /// Fixed-value counterpart of the RotateAll90 command: it sets TopToBottomRightToLeft without
    /// checking the current direction.
    /// </summary>
    public class ChangeTableCellsRotateAll90TextDirectionContextMenuItemCommand : ChangeTableCellsCommandBase {
        public ChangeTableCellsRotateAll90TextDirectionContextMenuItemCommand(IRichEditControl control)
            : base(control) {
        }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirectionRotate90ContextMenuItem; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_None; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsRotateAll90TextDirectionContextMenuItem; } }
        public override string ImageName { get { return "TextDirectionRotate90"; } }
        protected internal override void ModifyCell(TableCell tableCell) {
            tableCell.TextDirection = TextDirection.TopToBottomRightToLeft;
        }
    }
    /// <summary>
    /// Shown only for LeftToRightTopToBottomRotated, a direction none of the three cycling commands
    /// matches. Running it moves the cell into the cycle at TopToBottomRightToLeft.
    /// </summary>
    public class ChangeTableCellsRotateAsian270TextDirectionCommand : ChangeTableCellsTextDirectionCommand {
        public ChangeTableCellsRotateAsian270TextDirectionCommand(IRichEditControl control)
            : base(control) {
        }
        [Description("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsRotateAsian270TextDirection; } }
        [Description("")]
        public override string ImageName { get { return "TextDirectionHorizontal"; } }
        protected override TextDirection TextDirection { get { return TextDirection.LeftToRightTopToBottomRotated; } }
        protected override TextDirection NextTextDirection { get { return TextDirection.TopToBottomRightToLeft; } }
    }
    /// <summary>
    /// Base of the cycling commands. The five subclasses here each use a different TextDirection
    /// value, so for a given first cell at most one of them is visible. A new subclass that reuses
    /// a taken value would be visible at the same time as the existing one.
    /// </summary>
    public abstract class ChangeTableCellsTextDirectionCommand : ChangeTableCellsCommandBase {
        protected ChangeTableCellsTextDirectionCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// The direction the command is shown for, compared only against the first selected cell.
        /// </summary>
        protected abstract TextDirection TextDirection { get; }
        /// <summary>
        /// The direction written when the command runs; in every subclass here it differs from
        /// TextDirection.
        /// </summary>
        protected abstract TextDirection NextTextDirection { get; }
        [Description("")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirection; } }
        [Description("")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirectionDescription; } }
        /// <summary>
        /// Writes the next direction rather than TextDirection, so running the command changes the
        /// cell instead of reapplying its current state.
        /// </summary>
        protected internal override void ModifyCell(TableCell tableCell) {
            tableCell.TextDirection = NextTextDirection;
        }
        /// <summary>
        /// The &amp;= keeps the inherited visibility result and can only narrow it. Only
        /// FirstSelectedCell is checked, so in a mixed selection the first cell picks the visible
        /// command, and any other cell passed to ModifyCell still gets that command's
        /// NextTextDirection. Example: a first cell of TopToBottomRightToLeft leaves only the
        /// RotateAll90 command visible, and running it writes BottomToTopLeftToRight.
        /// </summary>
        protected internal override void UpdateUIStateCore(ICommandUIState state, ISelectedTableStructureBase selectedCellsCollection) {
            base.UpdateUIStateCore(state, selectedCellsCollection);
            state.Visible &= selectedCellsCollection.FirstSelectedCell.TextDirection == TextDirection;
        }
    }
    /// <summary>
    /// Carries the generic text-direction caption with its own placeholder description and Id.
    /// </summary>
    public class ChangeTableCellsTextDirectionPlaceholderCommand : ChangeTableCellsCommandBase, IPlaceholderCommand {
        public ChangeTableCellsTextDirectionPlaceholderCommand(IRichEditControl control)
            : base(control) {
        }
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirection; } }
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeTableCellsTextDirectionPlaceholderDescription; } }
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsTextDirectionPlaceholder; } }
        /// <summary>
        /// The empty override replaces the inherited execution, and ModifyCell below is empty too,
        /// so neither path changes any cell.
        /// </summary>
        public override void ForceExecute(ICommandUIState state) {
        }
        protected internal override void ModifyCell(TableCell tableCell) {
        }
        /// <summary>
        /// Same rule as the table properties menu command: the placeholder is hidden whenever it is
        /// disabled.
        /// </summary>
        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            state.Visible = state.Enabled;
        }
    }
    /// <summary>
    /// Shown for RightToLeftTopToBottomRotated cells and sends them to BottomToTopLeftToRight,
    /// joining the cycle at the RotateAll270 step.
    /// </summary>
    public class ChangeTableCellsVerticalTextDirectionCommand : ChangeTableCellsTextDirectionCommand {
        public ChangeTableCellsVerticalTextDirectionCommand(IRichEditControl control)
            : base(control) {
        }
        [Description("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableCellsVerticalTextDirection; } }
        [Description("")]
        public override string ImageName { get { return "TextDirectionVertical"; } }
        protected override TextDirection TextDirection { get { return TextDirection.RightToLeftTopToBottomRotated; } }
        protected override TextDirection NextTextDirection { get { return TextDirection.BottomToTopLeftToRight; } }
    }
}
