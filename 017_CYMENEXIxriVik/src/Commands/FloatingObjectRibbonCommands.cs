/*
 * Defines ribbon commands that change how a floating drawing object sits in the text. One command
 * sets top-and-bottom wrapping through an inherited wrap-type base. Another makes the object
 * inline by writing a bool through a modifier, and shows a checked state read back from the
 * selected run. An abstract alignment base writes a wrap type plus horizontal and vertical
 * alignment and position types over the command's start and end range, and nine concrete
 * subclasses each fill it with one cell of a three-by-three grid. Every command also supplies an
 * id, caption and description string ids, and an image name for the UI.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
    #region SetFloatingObjectTopAndBottomTextWrapTypeCommand
    /// <summary>
    /// Adds no behaviour of its own. It overrides TextWrapType and the UI identifiers, and all
    /// logic for applying the value is inherited from ChangeFloatingObjectTextWrapTypeCommandBase.
    /// </summary>
    public class SetFloatingObjectTopAndBottomTextWrapTypeCommand : ChangeFloatingObjectTextWrapTypeCommandBase {
        public SetFloatingObjectTopAndBottomTextWrapTypeCommand(IRichEditControl control)
            : base(control) {
        }
		/// <summary>
		/// DescriptionAttribute from System.ComponentModel only attaches this text as metadata for
		/// tools such as property grids. It has no effect on what the command does when it runs.
		/// </summary>
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectTopAndBottomTextWrapTypeCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectTopAndBottomTextWrapType; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectTopAndBottomTextWrapTypeCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopAndBottomTextWrapType; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopAndBottomTextWrapTypeDescription; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectTopAndBottomTextWrapTypeCommand.")]
        public override string ImageName { get { return "TextWrapTopAndBottom"; } }
        /// <summary>
        /// TopAndBottom is the only wrap value this command writes. The alignment commands further
        /// down write Square instead, together with four position settings in the same call.
        /// </summary>
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.TopAndBottom; } }
    }
    #endregion

    #region SetFloatingObjectInlineWithTextWrapTypeCommand
    /// <summary>
    /// Derives from the generic property base with bool rather than from the wrap-type base, so the
    /// value it writes and the value it reads back for the check mark are both a plain bool handled
    /// by DrawingObjectRunInlineModifier.
    /// </summary>
    public class SetFloatingObjectInlineWithTextWrapTypeCommand : ChangeFloatingObjectPropertyCommandBase<bool> {
        public SetFloatingObjectInlineWithTextWrapTypeCommand(IRichEditControl control)
            : base(control) {
        }
		[DescriptionAttribute("")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectInlineWithTextWrapType; } }
		[DescriptionAttribute("")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectInlineWithTextWrapType; } }
		[DescriptionAttribute("")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectInlineWithTextWrapTypeDescription; } }
		[DescriptionAttribute("")]
        public override string ImageName { get { return "TextWrapInLineWithText"; } }
        /// <summary>
        /// Ties this command to the document's InlineShapes capability, read through
        /// DocumentModel.DocumentCapabilities.
        /// </summary>
        protected override DocumentCapability Capability { get { return DocumentModel.DocumentCapabilities.InlineShapes; } }
        /// <summary>
        /// Builds its modifier through CreateModifier, the same factory IsChecked uses, so the
        /// value written and the value read back for the check mark come from one modifier type.
        /// The change actions from the single ChangeFloatingObjectProperty call are returned
        /// unchanged.
        /// </summary>
        protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, CYMENEX.Utils.Commands.ICommandUIState state) {
            FloatingObjectRunPropertyModifier<bool> modifier = CreateModifier(state);
            return ChangeFloatingObjectProperty(modifier, start, end, state);
        }
        protected internal override FloatingObjectRunPropertyModifier<bool> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
            // The state argument is not read, so every call writes true: executing this command
            // only turns inline placement on and never off.
            return new DrawingObjectRunInlineModifier(true);
        }
        protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
            // The base update has to run first so that state.Enabled is already set when IsChecked
            // reads it. Swapping these two lines would compute the check mark from an enabled flag
            // that has not yet been updated.
            base.UpdateUIStateCore(state);
            state.Checked = IsChecked(state);
        }
        /// <summary>
        /// Gets its result in three steps: false when the command is disabled, false when no
        /// drawing object run is found, and otherwise the run's own value as read by the modifier.
        /// For example, an enabled command with a run whose inline value is true yields Checked =
        /// true, while a disabled one yields false without looking at any run.
        /// </summary>
        protected virtual bool IsChecked(CYMENEX.Utils.Commands.ICommandUIState state) {
            if (!state.Enabled)
                return false;
            // The modifier is used here only to read the current value from the run, not to change
            // the document.
            FloatingObjectRunPropertyModifier<bool> modifier = CreateModifier(state);
            DrawingObjectContainerRun run = GetDrawingObjectRun();
            // GetDrawingObjectRun can return null, and this check keeps GetFloatingObjectValue
            // from being called without a run.
            if (run == null)
                return false;
            else
                return modifier.GetFloatingObjectValue(run);
        }
    }
    #endregion

    #region ChangeFloatingObjectAlignmentCommandBase (abstract class)
    /// <summary>
    /// Describes a target layout through five abstract values and writes all of them in one
    /// ChangeProperty call. Subclasses only choose the values and their UI identifiers.
    /// </summary>
    public abstract class ChangeFloatingObjectAlignmentCommandBase : FloatingObjectCommandBase {
        protected ChangeFloatingObjectAlignmentCommandBase(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// One of the two values that differ between the nine subclasses: each returns Left, Center
        /// or Right here, which picks the column of the grid.
        /// </summary>
        protected internal abstract DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get; }
        /// <summary>
        /// The second varying value, Top, Center or Bottom, which picks the row. With the
        /// horizontal value it fixes the cell, for example Center and Bottom for the bottom-center
        /// command.
        /// </summary>
        protected internal abstract DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get; }
        /// <summary>
        /// Every subclass shown returns Margin here and also for VerticalPositionType, so both
        /// position types are the same for all nine alignment commands.
        /// </summary>
        protected internal abstract DrawingObjectHorizontalPositionType HorizontalPositionType { get; }
        protected internal abstract DrawingObjectVerticalPositionType VerticalPositionType { get; }
        /// <summary>
        /// Every subclass shown returns Square. ChangeProperty applies it first, which also clears
        /// the inline flag, and then the four position modifiers.
        /// </summary>
        protected internal abstract DrawingObjectTextWrapType TextWrapType { get; }
        /// <summary>
        /// Applies five independent modifiers over the same start and end range. Each call's change
        /// actions are OR-ed into one result, so a change reported by any single step is passed on
        /// to the caller. If the modifiers stay separate, keep the OR accumulation; assigning each
        /// result instead would drop the change flags of the earlier steps.
        /// </summary>
        protected internal override DocumentModelChangeActions ChangeProperty(DocumentModelPosition start, DocumentModelPosition end, CYMENEX.Utils.Commands.ICommandUIState state) {
            // Starting from None means the result reports only what the five modifier calls
            // report.
            DocumentModelChangeActions changeActions = DocumentModelChangeActions.None;
            // Worked case for the top-left subclass: the five modifiers receive Square, Left, Top,
            // Margin and Margin in that order. Each modifier is built fresh, and each gets the
            // same start, end and state.
            changeActions |= ChangeFloatingObjectProperty(new FloatingObjectRunTextWrapTypeModifier(this.TextWrapType), start, end, state);
            changeActions |= ChangeFloatingObjectProperty(new FloatingObjectRunHorizontalPositionAlignmentModifier(this.HorizontalPositionAlignment), start, end, state);
            // Vertical alignment is written in its own pass over the range, separate from
            // horizontal alignment, so each pass contributes its own change actions to the
            // combined result.
            changeActions |= ChangeFloatingObjectProperty(new FloatingObjectRunVerticalPositionAlignmentModifier(this.VerticalPositionAlignment), start, end, state);
            changeActions |= ChangeFloatingObjectProperty(new FloatingObjectRunHorizontalPositionTypeModifier(this.HorizontalPositionType), start, end, state);
            changeActions |= ChangeFloatingObjectProperty(new FloatingObjectRunVerticalPositionTypeModifier(this.VerticalPositionType), start, end, state);
            return changeActions;
        }
    }
    #endregion

    #region SetFloatingObjectTopLeftAlignmentCommand
    /// <summary>
    /// Top-left cell of the grid: Left and Top alignment with Margin position types and Square
    /// wrap, all written by the inherited ChangeProperty.
    /// </summary>
    public class SetFloatingObjectTopLeftAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectTopLeftAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// Left here together with Top on the next line selects the top-left cell. Only these two
        /// values differ from the other eight alignment commands.
        /// </summary>
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Left; } }
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Top; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        /// <summary>
        /// Like its siblings, this writes Square wrap regardless of the wrap type the object had
        /// before, such as TopAndBottom from the first command.
        /// </summary>
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectTopLeftAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopLeftAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopLeftAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectTopLeftAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectTopLeftAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectTopLeftAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectTopLeft"; } }
    }
    #endregion

    #region SetFloatingObjectTopCenterAlignmentCommand
    /// <summary>
    /// Top-center cell: horizontal Center with vertical Top, and otherwise the same Margin, Margin
    /// and Square values as its siblings.
    /// </summary>
    public class SetFloatingObjectTopCenterAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectTopCenterAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// Center, in place of Left or Right, is the only value that separates this command from
        /// the top-left and top-right ones.
        /// </summary>
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Center; } }
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Top; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectTopCenterAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopCenterAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopCenterAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectTopCenterAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectTopCenterAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectTopCenterAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectTopCenter"; } }
    }
    #endregion

    #region SetFloatingObjectTopRightAlignmentCommand
    /// <summary>
    /// Top-right cell: Right and Top, with the shared Margin position types and Square wrap.
    /// </summary>
    public class SetFloatingObjectTopRightAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectTopRightAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// Right completes the top row. Together with Left and Center in the two commands above, it
        /// covers all three horizontal alignments used in this file.
        /// </summary>
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Right; } }
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Top; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectTopRightAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopRightAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectTopRightAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectTopRightAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectTopRightAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectTopRightAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectTopRight"; } }
    }
    #endregion

    #region SetFloatingObjectMiddleLeftAlignmentCommand
    /// <summary>
    /// Middle-left cell: Left with vertical Center. The middle row uses the vertical enum's Center
    /// member, and the middle column uses the horizontal enum's member of the same name.
    /// </summary>
    public class SetFloatingObjectMiddleLeftAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectMiddleLeftAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Left; } }
        /// <summary>
        /// Center here is a DrawingObjectVerticalPositionAlignment value, so it is passed to the
        /// vertical alignment modifier, not the horizontal one.
        /// </summary>
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Center; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectMiddleLeftAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectMiddleLeftAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectMiddleLeftAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectMiddleLeftAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectMiddleLeftAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectMiddleLeftAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectMiddleLeft"; } }
    }
    #endregion

    #region SetFloatingObjectMiddleCenterAlignmentCommand
    /// <summary>
    /// Middle-center cell: Center on both axes, so the horizontal and vertical alignment modifiers
    /// in ChangeProperty each receive a Center value from their own enum.
    /// </summary>
    public class SetFloatingObjectMiddleCenterAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectMiddleCenterAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// Both alignment properties return Center in this class only, which makes it the single
        /// command in the grid that is centred in both directions.
        /// </summary>
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Center; } }
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Center; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectMiddleCenterAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectMiddleCenterAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectMiddleCenterAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectMiddleCenterAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectMiddleCenterAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectMiddleCenterAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectMiddleCenter"; } }
    }
    #endregion

    #region SetFloatingObjectMiddleRightAlignmentCommand
    /// <summary>
    /// Middle-right cell: Right with vertical Center, plus the shared Margin types and Square wrap.
    /// </summary>
    public class SetFloatingObjectMiddleRightAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectMiddleRightAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Right; } }
        /// <summary>
        /// Shares the vertical Center with the middle-left and middle-center commands. Only the
        /// horizontal value above tells these three apart.
        /// </summary>
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Center; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectMiddleRightAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectMiddleRightAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectMiddleRightAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectMiddleRightAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectMiddleRightAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectMiddleRightAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectMiddleRight"; } }
    }
    #endregion

    #region SetFloatingObjectBottomLeftAlignmentCommand
    /// <summary>
    /// Bottom-left cell: Left with vertical Bottom, and otherwise the same values as the rest of
    /// the grid.
    /// </summary>
    public class SetFloatingObjectBottomLeftAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectBottomLeftAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Left; } }
        /// <summary>
        /// Bottom is the third vertical alignment used in this file and is returned only by the
        /// three bottom-row commands.
        /// </summary>
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Bottom; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectBottomLeftAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBottomLeftAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBottomLeftAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectBottomLeftAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectBottomLeftAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectBottomLeftAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectBottomLeft"; } }
    }
    #endregion

    #region SetFloatingObjectBottomCenterAlignmentCommand
    /// <summary>
    /// Bottom-center cell: horizontal Center with vertical Bottom, together with Margin position
    /// types and Square wrap.
    /// </summary>
    public class SetFloatingObjectBottomCenterAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectBottomCenterAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        /// <summary>
        /// Center here combined with Bottom below gives the bottom-center cell, for example the
        /// Center and Bottom pair named in the alignment base.
        /// </summary>
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Center; } }
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Bottom; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectBottomCenterAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBottomCenterAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBottomCenterAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectBottomCenterAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectBottomCenterAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectBottomCenterAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectBottomCenter"; } }
    }
    #endregion

    #region SetFloatingObjectBottomRightAlignmentCommand
    /// <summary>
    /// Bottom-right cell: Right and Bottom, the last of the nine combinations of three horizontal
    /// and three vertical alignments.
    /// </summary>
    public class SetFloatingObjectBottomRightAlignmentCommand : ChangeFloatingObjectAlignmentCommandBase {
        public SetFloatingObjectBottomRightAlignmentCommand(IRichEditControl control)
            : base(control) {
        }
        protected internal override DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get { return DrawingObjectHorizontalPositionAlignment.Right; } }
        protected internal override DrawingObjectVerticalPositionAlignment VerticalPositionAlignment { get { return DrawingObjectVerticalPositionAlignment.Bottom; } }
        protected internal override DrawingObjectHorizontalPositionType HorizontalPositionType { get { return DrawingObjectHorizontalPositionType.Margin; } }
        protected internal override DrawingObjectVerticalPositionType VerticalPositionType { get { return DrawingObjectVerticalPositionType.Margin; } }
        /// <summary>
        /// Square is returned here as in every other alignment command, so running any of the nine
        /// leaves the object with the same wrap type and only its cell differs.
        /// </summary>
        protected internal override DrawingObjectTextWrapType TextWrapType { get { return DrawingObjectTextWrapType.Square; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to SetFloatingObjectBottomRightAlignmentCommand.")]
        public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBottomRightAlignment; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
        public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetFloatingObjectBottomRightAlignmentDescription; } }
		[DescriptionAttribute("Gets the ID of the SetFloatingObjectBottomRightAlignmentCommand.")]
        public override RichEditCommandId Id { get { return RichEditCommandId.SetFloatingObjectBottomRightAlignment; } }
		[DescriptionAttribute("Gets the name of the resource image corresponding to SetFloatingObjectBottomRightAlignmentCommand.")]
        public override string ImageName { get { return "AlignFloatingObjectBottomRight"; } }
    }
    #endregion
}
