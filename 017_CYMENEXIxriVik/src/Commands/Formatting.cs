/*
 * Defines menu commands that each fix one formatting value: three paragraph line-spacing toggles,
 * one section orientation toggle and four predefined page-margin presets. Every class passes the
 * editor control to its base class and overrides the command id and the caption and description
 * string ids. The toggle classes give their generic base two hooks. CreateModifier builds the
 * object that writes the fixed value, and IsCheckedValue reports whether a given value equals it.
 * The margin classes instead return a preset PageMargins from PageMarginsProvider and name a
 * resource image. None of the classes hold fields or share state.
 */
#region Using Directives

using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region SetDoubleParagraphSpacingCommand
	/// <summary>
	/// A toggle whose target is ParagraphLineSpacing.Double; the generic argument ties the modifier
	/// type returned by CreateModifier to the value type tested in IsCheckedValue.
	/// </summary>
	public class SetDoubleParagraphSpacingCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphLineSpacing> {
		public SetDoubleParagraphSpacingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetDoubleParagraphSpacingCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetDoubleParagraphSpacing; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetDoubleParagraphSpacingCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetDoubleParagraphSpacing; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetDoubleParagraphSpacingDescription; } }
		#endregion
		/// <summary>
		/// Returns a new ParagraphSpacingModifier on each call, carrying the fixed Double value.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphLineSpacing> CreateModifier(ICommandUIState state) {
			return new ParagraphSpacingModifier(ParagraphLineSpacing.Double);
		}
		/// <summary>
		/// Only an exact match with Double counts as checked, so Single, Sesquialteral or any other
		/// spacing reports false; for example, passing Single yields false.
		/// </summary>
		protected internal override bool IsCheckedValue(ParagraphLineSpacing value) {
			return value == ParagraphLineSpacing.Double;
		}
	}
	#endregion 
	#region SetLandscapePageOrientationCommand
	/// <summary>
	/// A section-level toggle over a bool rather than an enum, so its modifier and its checked test
	/// both work with a plain true or false value.
	/// </summary>
	public class SetLandscapePageOrientationCommand : ToggleChangeSectionFormattingCommandBase<bool> {
		public SetLandscapePageOrientationCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetLandscapePageOrientationCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetLandscapePageOrientation; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetLandscapePageOrientationCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetLandscapePageOrientation; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetLandscapePageOrientationDescription; } }
		#endregion
		/// <summary>
		/// Always builds the modifier with true; this command never produces a modifier carrying
		/// false.
		/// </summary>
		protected internal override SectionPropertyModifier<bool> CreateModifier(ICommandUIState state) {
			return new SectionPageOrientationLandscapeModifier(true);
		}
		/// <summary>
		/// Returns the value unchanged, so the command counts as checked exactly when the value
		/// passed in is true, which matches the true written by CreateModifier.
		/// </summary>
		protected internal override bool IsCheckedValue(bool value) {
			return value;
		}
	}
	#endregion 
	#region SetNormalSectionPageMarginsCommand
	/// <summary>
	/// A margin preset; unlike the toggles, it supplies a whole PageMargins value and leaves
	/// applying it to SetPredefinedSectionPageMarginsCommand.
	/// </summary>
	public class SetNormalSectionPageMarginsCommand : SetPredefinedSectionPageMarginsCommand {
		public SetNormalSectionPageMarginsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetNormalSectionPageMarginsCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetNormalSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetNormalSectionPageMarginsCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetNormalSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetNormalSectionPageMarginsDescription; } }
		/// <summary>
		/// The returned string is a resource image name; only the four margin commands in this file
		/// override ImageName.
		/// </summary>
		[
		System.ComponentModel.Description("Gets the name of the resource image corresponding to SetNormalSectionPageMarginsCommand."),
		]
		public override string ImageName { get { return "PageMarginsNormal"; } }
		#endregion
		/// <summary>
		/// Delegates to PageMarginsProvider, so the normal preset's numbers are changed there; no
		/// field caches the result, so the provider is asked on every call.
		/// </summary>
		protected internal override PageMargins GetPredefinedValueInTwips() {
			return PageMarginsProvider.GetNormalMarginsInTwips();
		}
	}
	#endregion
	#region SetNarrowSectionPageMarginsCommand
	/// <summary>
	/// Has the same shape as the normal-margins command; only the id, the strings, the image name
	/// and the provider method differ.
	/// </summary>
	public class SetNarrowSectionPageMarginsCommand : SetPredefinedSectionPageMarginsCommand {
		public SetNarrowSectionPageMarginsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetNarrowSectionPageMarginsCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetNarrowSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetNarrowSectionPageMarginsCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetNarrowSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetNarrowSectionPageMarginsDescription; } }
		[
		System.ComponentModel.Description("Gets the name of the resource image corresponding to SetNarrowSectionPageMarginsCommand."),
		]
		public override string ImageName { get { return "PageMarginsNarrow"; } }
		#endregion
		/// <summary>
		/// Returns whatever PageMarginsProvider gives for the narrow preset, without adjusting it.
		/// </summary>
		protected internal override PageMargins GetPredefinedValueInTwips() {
			return PageMarginsProvider.GetNarrowMarginsInTwips();
		}
	}
	#endregion
	#region SetModerateSectionPageMarginsCommand
	/// <summary>
	/// The moderate preset, which differs from the other margin commands only in its id, strings,
	/// image and provider call.
	/// </summary>
	public class SetModerateSectionPageMarginsCommand : SetPredefinedSectionPageMarginsCommand {
		public SetModerateSectionPageMarginsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetModerateSectionPageMarginsCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetModerateSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetModerateSectionPageMarginsCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetModerateSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetModerateSectionPageMarginsDescription; } }
		[
		System.ComponentModel.Description("Gets the name of the resource image corresponding to SetModerateSectionPageMarginsCommand."),
		]
		public override string ImageName { get { return "PageMarginsModerate"; } }
		#endregion
		/// <summary>
		/// Returns the provider's moderate preset unchanged, fetched anew on each call.
		/// </summary>
		protected internal override PageMargins GetPredefinedValueInTwips() {
			return PageMarginsProvider.GetModerateMarginsInTwips();
		}
	}
	#endregion
	#region SetWideSectionPageMarginsCommand
	/// <summary>
	/// The wide preset, the last of the four margin commands built on
	/// SetPredefinedSectionPageMarginsCommand.
	/// </summary>
	public class SetWideSectionPageMarginsCommand : SetPredefinedSectionPageMarginsCommand {
		public SetWideSectionPageMarginsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetWideSectionPageMarginsCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetWideSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetWideSectionPageMarginsCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetWideSectionPageMargins; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetWideSectionPageMarginsDescription; } }
		[
		System.ComponentModel.Description("Gets the name of the resource image corresponding to SetWideSectionPageMarginsCommand."),
		]
		public override string ImageName { get { return "PageMarginsWide"; } }
		#endregion
		/// <summary>
		/// Returns the provider's wide preset unchanged, fetched anew on each call.
		/// </summary>
		protected internal override PageMargins GetPredefinedValueInTwips() {
			return PageMarginsProvider.GetWideMarginsInTwips();
		}
	}
	#endregion
	#region SetSesquialteralParagraphSpacingCommand
	/// <summary>
	/// A line-spacing toggle for the Sesquialteral value, built the same way as the Double and
	/// Single commands.
	/// </summary>
	public class SetSesquialteralParagraphSpacingCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphLineSpacing> {
		public SetSesquialteralParagraphSpacingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetSesquialteralParagraphSpacingCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSesquialteralParagraphSpacing; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSesquialteralParagraphSpacingCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSesquialteralParagraphSpacing; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSesquialteralParagraphSpacingDescription; } }
		#endregion
		/// <summary>
		/// Builds a ParagraphSpacingModifier with Sesquialteral. This value and the IsCheckedValue
		/// test below must name the same member, or the command would show as checked for a value
		/// it does not set.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphLineSpacing> CreateModifier(ICommandUIState state) {
			return new ParagraphSpacingModifier(ParagraphLineSpacing.Sesquialteral);
		}
		/// <summary>
		/// True only for Sesquialteral; Double and Single both give false.
		/// </summary>
		protected internal override bool IsCheckedValue(ParagraphLineSpacing value) {
			return value == ParagraphLineSpacing.Sesquialteral;
		}
	}
	#endregion 
	#region SetSingleParagraphSpacingCommand
	/// <summary>
	/// A toggle for single spacing, the third paragraph line-spacing command in this file.
	/// </summary>
	public class SetSingleParagraphSpacingCommand : ToggleChangeParagraphFormattingCommandBase<ParagraphLineSpacing> {
		public SetSingleParagraphSpacingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		System.ComponentModel.Description("Gets the ID of the SetSingleParagraphSpacingCommand."),
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSingleParagraphSpacing; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSingleParagraphSpacingCommand."),
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSingleParagraphSpacing; } }
		[
		System.ComponentModel.Description("Gets a string resource identifier of a command description."),
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSingleParagraphSpacingDescription; } }
		#endregion
		/// <summary>
		/// Builds the modifier with ParagraphLineSpacing.Single, the same member that
		/// IsCheckedValue compares against.
		/// </summary>
		protected internal override ParagraphPropertyModifier<ParagraphLineSpacing> CreateModifier(ICommandUIState state) {
			return new ParagraphSpacingModifier(ParagraphLineSpacing.Single);
		}
		/// <summary>
		/// Only Single counts as checked; for example, Double yields false.
		/// </summary>
		protected internal override bool IsCheckedValue(ParagraphLineSpacing value) {
			return value == ParagraphLineSpacing.Single;
		}
	}
	#endregion 
}
