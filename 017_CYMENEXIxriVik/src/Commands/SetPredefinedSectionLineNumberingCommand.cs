/*
 * Supplies four commands that set a section's line-numbering restart mode to None, Continuous,
 * NewPage or NewSection. The abstract base fixes how they all work. Each subclass returns only a
 * constant LineNumberingRestart plus its id and resource ids. The base turns that constant into a
 * SectionLineNumberingStepAndRestartModifier when applying, and compares against it for the
 * checked state.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region SetPredefinedSectionLineNumberingCommand (abstract class)
	public abstract class SetPredefinedSectionLineNumberingCommand : ToggleChangeSectionFormattingCommandBase<LineNumberingRestart> {
		/// <summary>
		/// Each concrete command returns one constant here. Because the modifier and the checked
		/// test both read this same property, the value applied and the value shown as checked
		/// always agree.
		/// </summary>
		protected internal abstract LineNumberingRestart LineNumberingRestart { get; }
		protected SetPredefinedSectionLineNumberingCommand(IRichEditControl control) : base(control) {
		}
		/// <summary>
		/// The UI state is not used: every call builds a fresh modifier carrying only this
		/// command's restart mode, whatever the selection.
		/// </summary>
		protected internal override SectionPropertyModifier<LineNumberingRestart> CreateModifier(ICommandUIState state) {
			return new SectionLineNumberingStepAndRestartModifier(LineNumberingRestart);
		}
		/// <summary>
		/// Returns true only when the section's current mode equals this command's mode; for
		/// example, a section set to NewPage matches the RestartNewPage command and not the
		/// Continuous one.
		/// </summary>
		protected internal override bool IsCheckedValue(LineNumberingRestart value) {
			return value.Equals(LineNumberingRestart);
		}
	}
	#endregion
	#region SetSectionLineNumberingNoneCommand
	/// <summary>
	/// Chooses None, which goes through the same modifier as the other modes rather than a separate
	/// removal path.
	/// </summary>
	public class SetSectionLineNumberingNoneCommand : SetPredefinedSectionLineNumberingCommand {
		public SetSectionLineNumberingNoneCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.Description("Gets the ID of the SetSectionLineNumberingNoneCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionLineNumberingNone; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionLineNumberingNoneCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingNone; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingNoneDescription; } }
		/// <summary>
		/// This constant is the only behavioural difference from the other three commands; the
		/// remaining members are identifiers.
		/// </summary>
		protected internal override LineNumberingRestart LineNumberingRestart { get { return LineNumberingRestart.None; } }
		#endregion
	}
	#endregion
	#region SetSectionLineNumberingContinuousCommand
	/// <summary>
	/// Chooses Continuous for both the shared modifier and the checked test.
	/// </summary>
	public class SetSectionLineNumberingContinuousCommand : SetPredefinedSectionLineNumberingCommand {
		public SetSectionLineNumberingContinuousCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.Description("Gets the ID of the SetSectionLineNumberingContinuousCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionLineNumberingContinuous; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionLineNumberingContinuousCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingContinuous; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingContinuousDescription; } }
		protected internal override LineNumberingRestart LineNumberingRestart { get { return LineNumberingRestart.Continuous; } }
		#endregion
	}
	#endregion
	#region SetSectionLineNumberingRestartNewPageCommand
	/// <summary>
	/// Chooses NewPage for both the shared modifier and the checked test.
	/// </summary>
	public class SetSectionLineNumberingRestartNewPageCommand : SetPredefinedSectionLineNumberingCommand {
		public SetSectionLineNumberingRestartNewPageCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.Description("Gets the ID of the SetSectionLineNumberingRestartNewPageCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionLineNumberingRestartNewPage; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionLineNumberingRestartNewPageCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingRestartNewPage; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingRestartNewPageDescription; } }
		protected internal override LineNumberingRestart LineNumberingRestart { get { return LineNumberingRestart.NewPage; } }
		#endregion
	}
	#endregion
	#region SetSectionLineNumberingRestartNewSectionCommand
	/// <summary>
	/// Chooses NewSection for both the shared modifier and the checked test.
	/// </summary>
	public class SetSectionLineNumberingRestartNewSectionCommand : SetPredefinedSectionLineNumberingCommand {
		public SetSectionLineNumberingRestartNewSectionCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[System.ComponentModel.Description("Gets the ID of the SetSectionLineNumberingRestartNewSectionCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionLineNumberingRestartNewSection; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionLineNumberingRestartNewSectionCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingRestartNewSection; } }
		[System.ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionLineNumberingRestartNewSectionDescription; } }
		protected internal override LineNumberingRestart LineNumberingRestart { get { return LineNumberingRestart.NewSection; } }
		#endregion
	}
	#endregion
}
