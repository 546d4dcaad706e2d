/*
 * Paragraph commands that switch the selected paragraphs' alignment between a justify or
 * distribute variant and the Left/Right pair, set their reading direction, or toggle the vertical
 * ruler. The alignment and direction commands extend ToggleChangeParagraphFormattingCommandBase.
 * Each supplies IsCheckedValue to test a paragraph's current value and CreateModifier to build the
 * change from the state's Checked flag. Their Execute overrides refresh the UI state first and act
 * only while it is enabled. Every UpdateUIStateCore narrows Enabled and Visible by a behavior
 * option, RightToLeftTextDirection or EastAsianTextAlignment, and falls back to a control
 * visibility flag when that option is Default.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Commands {
	using Commands = CYMENEX.Utils.Commands;
	#region ToggleParagraphAlignmentArabicJustifyCommand
	/// <summary>
	/// Justify toggle listed with the Arabic alignment commands; it writes the ordinary Justify
	/// value, so it reports checked for any justified paragraph, not only right-to-left ones.
	/// </summary>
	public class ToggleParagraphAlignmentArabicJustifyCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentArabicJustifyCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentArabicJustify; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustify; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyDescription; } }
		[Description("")]
		public override string ImageName { get { return "AlignJustify"; } }
		#endregion
		/// <summary>
		/// Execute does not rely on a cached state: it builds a fresh default state and runs
		/// UpdateUIState so that Enabled and Checked match the current selection and options. When
		/// the command is disabled nothing is applied; otherwise that same state, Checked flag
		/// included, is handed to ForceExecute.
		/// </summary>
		public override void Execute() {
			Commands.ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if (state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// Checked means the paragraphs already hold Justify, so toggling off returns them to the
		/// Left/Right pair; when unchecked, Justify fills both modifier arguments.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(Commands.ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Right);
			return new ParagraphAlignmentModifier(ParagraphAlignment.Justify, ParagraphAlignment.Justify);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.Justify;
		}
		public override string KeyTip { get { return "AJ"; } }
		/// <summary>
		/// The base update runs first, and the right-to-left option can only narrow its result
		/// because of the &amp;= operators. With Default, Visible also needs ArabicControlsVisible
		/// and Enabled is untouched. Disabled clears Enabled but keeps Visible, and Hidden clears
		/// both. Any other value leaves the base result as it was.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.ArabicControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphAlignmentArabicJustifyGroupCommand
	/// <summary>
	/// Group entry sharing the Justify caption and image; its ForceExecute does nothing, so
	/// executing it changes no paragraph and only its UI state matters.
	/// </summary>
	public class ToggleParagraphAlignmentArabicJustifyGroupCommand : RichEditCommand {
		public ToggleParagraphAlignmentArabicJustifyGroupCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentArabicJustifyGroup; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustify; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyDescription; } }
		[Description("")]
		public override string ImageName { get { return "AlignJustify"; } }
		#endregion
		public override void ForceExecute(Commands.ICommandUIState state) {
		}
		/// <summary>
		/// There is no base call here: the state comes from the paragraph formatting capability
		/// restriction, then from protection of the selected paragraphs, and only then from the
		/// same right-to-left gating the toggle commands use.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.ParagraphFormatting);
			ApplyDocumentProtectionToSelectedParagraphs(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.ArabicControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphAlignmentDistributeCommand
	/// <summary>
	/// Toggle for Distribute alignment, gated by the East Asian text alignment option rather than
	/// the right-to-left one.
	/// </summary>
	public class ToggleParagraphAlignmentDistributeCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentDistributeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentDistribute; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentDistribute; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentDistributeDescription; } }
		[Description("")]
		public override string ImageName { get { return "Distributed"; } }
		#endregion
		/// <summary>
		/// Same refresh-then-act sequence as the other alignment toggles: a stale or disabled state
		/// never reaches ForceExecute.
		/// </summary>
		public override void Execute() {
			Commands.ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if (state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// Example: a selection that is already Distribute is Checked, so the Left/Right modifier
		/// is built; otherwise Distribute is written into both modifier arguments.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(Commands.ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Right);
			return new ParagraphAlignmentModifier(ParagraphAlignment.Distribute, ParagraphAlignment.Distribute);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.Distribute;
		}
		/// <summary>
		/// With EastAsianTextAlignment at Default, visibility follows DistributeControlsVisible;
		/// Disabled greys the item out, and Hidden also removes it.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if(Options.Behavior.EastAsianTextAlignment == DocumentCapability.Default)
				state.Visible &= InnerControl.DistributeControlsVisible;
			else{
				DocumentCapability capability = Options.Behavior.EastAsianTextAlignment;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphAlignmentJustifyHighCommand
	/// <summary>
	/// Toggle for the JustifyHigh alignment, with the same right-to-left gating and Arabic
	/// visibility flag as the Arabic justify command.
	/// </summary>
	public class ToggleParagraphAlignmentJustifyHighCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentJustifyHighCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentJustifyHigh; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyHigh; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyHighDescription; } }
		[Description("")]
		public override string ImageName { get { return "Justify_High"; } }
		#endregion
		public override void Execute() {
			Commands.ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if (state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// Turning off an existing JustifyHigh falls back to the Left/Right pair; otherwise
		/// JustifyHigh is applied.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(Commands.ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Right);
			return new ParagraphAlignmentModifier(ParagraphAlignment.JustifyHigh, ParagraphAlignment.JustifyHigh);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.JustifyHigh;
		}
		/// <summary>
		/// Under Default only ArabicControlsVisible can hide the item; an explicit Disabled or
		/// Hidden overrides that flag.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.ArabicControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphAlignmentJustifyLowCommand
	/// <summary>
	/// Toggle for the JustifyLow alignment; it differs from the JustifyHigh command only in the
	/// value written and tested.
	/// </summary>
	public class ToggleParagraphAlignmentJustifyLowCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentJustifyLowCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentJustifyLow; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyLow; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyLowDescription; } }
		[Description("")]
		public override string ImageName { get { return "Justify_Low"; } }
		#endregion
		public override void Execute() {
			Commands.ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if (state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// Checked selections return to Left/Right; unchecked ones receive JustifyLow in both
		/// arguments.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(Commands.ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Right);
			return new ParagraphAlignmentModifier(ParagraphAlignment.JustifyLow, ParagraphAlignment.JustifyLow);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.JustifyLow;
		}
		/// <summary>
		/// Right-to-left gating identical to the other justify variants, so all of them appear or
		/// disappear together for a given option value.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.ArabicControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphAlignmentJustifyMediumCommand
	/// <summary>
	/// Toggle for the JustifyMedium alignment, gated by the right-to-left option like the other
	/// justify variants.
	/// </summary>
	public class ToggleParagraphAlignmentJustifyMediumCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentJustifyMediumCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentJustifyMedium; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyMedium; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentJustifyMediumDescription; } }
		[Description("")]
		public override string ImageName { get { return "Justify_Medium"; } }
		#endregion
		public override void Execute() {
			Commands.ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if (state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// Checked, meaning every tested value already matches, leads to the Left/Right pair;
		/// otherwise JustifyMedium is set.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(Commands.ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Right);
			return new ParagraphAlignmentModifier(ParagraphAlignment.JustifyMedium, ParagraphAlignment.JustifyMedium);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.JustifyMedium;
		}
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.ArabicControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphAlignmentThaiDistributeCommand
	/// <summary>
	/// Thai distribute toggle; it shares the East Asian option with Distribute but uses its own
	/// ThaiDistributeControlsVisible flag under Default.
	/// </summary>
	public class ToggleParagraphAlignmentThaiDistributeCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphAlignment> {
		public ToggleParagraphAlignmentThaiDistributeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphAlignmentThaiDistribute; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentThaiDistribute; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphAlignmentThaiDistributeDescription; } }
		[Description("")]
		public override string ImageName { get { return "Thai_Distributed"; } }
		#endregion
		public override void Execute() {
			Commands.ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if (state.Enabled)
				ForceExecute(state);
		}
		/// <summary>
		/// Toggling off yields the Left/Right pair; toggling on writes ThaiDistribute into both
		/// arguments.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphAlignment> CreateModifier(Commands.ICommandUIState state) {
			if (state.Checked)
				return new ParagraphAlignmentModifier(ParagraphAlignment.Left, ParagraphAlignment.Right);
			return new ParagraphAlignmentModifier(ParagraphAlignment.ThaiDistribute, ParagraphAlignment.ThaiDistribute);
		}
		protected internal override bool IsCheckedValue(ParagraphAlignment value) {
			return value == ParagraphAlignment.ThaiDistribute;
		}
		/// <summary>
		/// Setting EastAsianTextAlignment to Disabled or Hidden affects this command and the
		/// Distribute command at once.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if(Options.Behavior.EastAsianTextAlignment == DocumentCapability.Default)
				state.Visible &= InnerControl.ThaiDistributeControlsVisible;
			else{
				DocumentCapability capability = Options.Behavior.EastAsianTextAlignment;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphLeftToRightCommand
	/// <summary>
	/// Sets left-to-right reading direction through the paragraph's boolean right-to-left property;
	/// there is no Execute override, so execution follows the base class.
	/// </summary>
	public class ToggleParagraphLeftToRightCommand : ToggleChangeParagraphFormattingCommandBase<bool> {
		public ToggleParagraphLeftToRightCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphLeftToRight; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphLeftToRight; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphLeftToRightDescription; } }
		[Description("")]
		public override string ImageName { get { return "ReadingDirectionLeftToRight"; } }
		#endregion
		/// <summary>
		/// The modifier always writes false whatever the state says, so running the command on a
		/// selection that is already left-to-right reapplies the same value instead of switching
		/// it.
		/// </summary>
		protected internal override ParagraphPropertyModifier<bool> CreateModifier(Commands.ICommandUIState state) {
			return new ParagraphRightToLeftModifier(false);
		}
		/// <summary>
		/// The checked value is the negation: a paragraph whose right-to-left flag is false counts
		/// as left-to-right.
		/// </summary>
		protected internal override bool IsCheckedValue(bool value) {
			return !value;
		}
		/// <summary>
		/// Under Default, visibility depends on RightToLeftControlsVisible, not the Arabic flag
		/// used by the justify commands.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.RightToLeftControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleParagraphRightToLeftCommand
	/// <summary>
	/// Counterpart of the left-to-right command: it is checked when the flag is true and always
	/// writes true.
	/// </summary>
	public class ToggleParagraphRightToLeftCommand : ToggleChangeParagraphFormattingCommandBase<bool> {
		public ToggleParagraphRightToLeftCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleParagraphRightToLeft; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphRightToLeft; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ParagraphRightToLeftDescription; } }
		[Description("")]
		public override string ImageName { get { return "ReadingDirectionRightToLeft"; } }
		#endregion
		protected internal override ParagraphPropertyModifier<bool> CreateModifier(Commands.ICommandUIState state) {
			return new ParagraphRightToLeftModifier(true);
		}
		protected internal override bool IsCheckedValue(bool value) {
			return value;
		}
		/// <summary>
		/// Same gating as the left-to-right command, so both direction commands always share
		/// Enabled and Visible limits.
		/// </summary>
		protected override void UpdateUIStateCore(Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (Options.Behavior.RightToLeftTextDirection == DocumentCapability.Default)
				state.Visible &= InnerControl.RightToLeftControlsVisible;
			else {
				DocumentCapability capability = Options.Behavior.RightToLeftTextDirection;
				state.Enabled &= capability != DocumentCapability.Disabled && capability != DocumentCapability.Hidden;
				state.Visible &= capability != DocumentCapability.Hidden;
			}
		}
	}
	#endregion
	#region ToggleShowVerticalRuler
	/// <summary>
	/// Shows or hides the vertical ruler; the base class does the toggling, and this class supplies
	/// only the default and the options object.
	/// </summary>
	public class ToggleShowVerticalRulerCommand : ToggleShowRulersCommandBase {
		public ToggleShowVerticalRulerCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ToggleShowVerticalRulerCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleShowVerticalRuler; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleShowVerticalRulerCommand.")]
		public override Localization.IxriVikStringId MenuCaptionStringId { get { return Localization.IxriVikStringId.MenuCmd_ToggleShowVerticalRuler; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override Localization.IxriVikStringId DescriptionStringId { get { return Localization.IxriVikStringId.MenuCmd_ToggleShowVerticalRulerDescription; } }
		[Description("Gets the name of the resource image corresponding to ToggleShowVerticalRulerCommand.")]
		public override string ImageName {
			get { return "RulerVertical"; }
		}
		/// <summary>
		/// The default visibility comes from the active view, so it can differ between views.
		/// </summary>
		protected internal override bool ShowRulerByDefault { get { return ActiveView.ShowVerticalRulerByDefault; } }
		#endregion
		/// <summary>
		/// Returns the vertical ruler options, which is the object the base class changes when the
		/// command runs.
		/// </summary>
		protected internal override RulerOptions GetModifyOptions() {
			return Options.VerticalRuler;
		}
	}
	#endregion
}
