/*
 * Editor commands that change paragraph and character formatting: adding 12 points of spacing
 * before a paragraph, setting heading levels 1 to 8, and applying a highlight colour. Each
 * concrete command supplies an ID, caption and description string IDs and a key tip, and plugs its
 * behaviour into base-class hooks such as CreateModifier, UpdateUIStateCore,
 * ChangeParagraphProperty and CalculateParagraphStyleIndex. The heading commands form a chain: the
 * eight leaf classes only return a Level, SetParagraphHeadingLevelCommandBase turns that level
 * into both the heading and the outline level, and ChangeHeadingLevelCommandBase maps the heading
 * level to a paragraph style index or, when it is negative, writes the outline level directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.API.Native.Implementation;
namespace CYMENEX.IxriVik.Commands {
	#region AddSpacingBeforeParagraphCommand
	/// <summary>
	/// Applies a fixed 12 point spacing before paragraphs; its visibility is tied to the checked
	/// test, which this class defines as the current spacing being zero.
	/// </summary>
	public class AddSpacingBeforeParagraphCommand : ToggleChangeParagraphFormattingCommandBase<int> {
		public AddSpacingBeforeParagraphCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the AddSpacingBeforeParagraphCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.AddSpacingBeforeParagraph; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to AddSpacingBeforeParagraphCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_AddSpacingBeforeParagraph; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_AddSpacingBeforeParagraphDescription; } }
		#endregion
		protected internal override ParagraphPropertyModifier<int> CreateModifier(ICommandUIState state) {
			// The 12 points are converted with the document's unit converter, so the modifier
			// holds model units rather than points; changing the amount means changing this
			// literal.
			return new ParagraphSpacingBeforeModifier(DocumentModel.UnitConverter.PointsToModelUnits(12));
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// The checked test is reused as a visibility switch: IsCheckedValue reports true for
			// zero spacing, so the command shows where there is room to add spacing, and Checked
			// is then forced false so the item never appears pressed.
			state.Visible = IsChecked();
			state.Checked = false;
		}
		protected internal override bool IsCheckedValue(int value) {
			// Only a spacing of exactly zero counts as checked; any other value does not.
			return value == 0;
		}
		public override string KeyTip { get { return "B"; } }
	}
	#endregion
	#region ChangeHeadingLevelCommandBase
	/// <summary>
	/// Routes a paragraph change either through a paragraph style, when the heading level is 0 or
	/// above, or through a direct outline level, when it is below zero; subclasses decide both
	/// levels per paragraph.
	/// </summary>
	public abstract class ChangeHeadingLevelCommandBase : ChangeParagraphStyleCommandBase {
		protected ChangeHeadingLevelCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected internal override void ChangeParagraphProperty(Paragraph paragraph) {
			// A non-negative heading level takes the base class path, for which
			// CalculateParagraphStyleIndex below is the hook that maps the level to a style.
			int headingLevel = CalculateHeadingLevel(paragraph);
			if (headingLevel >= 0)
				base.ChangeParagraphProperty(paragraph);
			else {
				int outlineLevel = CalculateOutlineLevel(paragraph);
				// Outline levels outside 0 to 9 inclusive are ignored and the paragraph's outline
				// level stays as it was.
				if (outlineLevel >= 0 && outlineLevel <= 9)
					paragraph.ParagraphProperties.OutlineLevel = outlineLevel;
			}
		}
		/// <summary>
		/// Negative keeps the paragraph's current style, 0 selects the default paragraph style, and
		/// any n above 0 asks the document model for the heading style of level n, so 3 yields
		/// GetHeadingParagraphStyle(3).
		/// </summary>
		protected internal override int CalculateParagraphStyleIndex(Paragraph paragraph) {
			int headingLevel = CalculateHeadingLevel(paragraph);
			if (headingLevel < 0)
				return paragraph.ParagraphStyleIndex;
			else if (headingLevel == 0)
				return DocumentModel.ParagraphStyles.DefaultItemIndex;
			else
				return DocumentModel.GetHeadingParagraphStyle(headingLevel);
		}
		protected internal abstract int CalculateHeadingLevel(Paragraph paragraph);
		protected internal abstract int CalculateOutlineLevel(Paragraph paragraph);
	}
	#endregion
	#region SetParagraphHeadingLevelCommandBase
	/// <summary>
	/// Each subclass supplies a constant Level that serves as both the heading and the outline
	/// level, so with the positive levels used by the leaf classes below, ChangeParagraphProperty
	/// takes the style path.
	/// </summary>
	public abstract class SetParagraphHeadingLevelCommandBase : ChangeHeadingLevelCommandBase {
		protected SetParagraphHeadingLevelCommandBase(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetParagraphHeadingLevel; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetParagraphHeadingLevelDescription; } }
		public override string MenuCaption { 
			get {
				// The localized caption is used as a format string with Level as argument {0}, so
				// one resource string serves all eight heading commands; a format such as "Heading
				// {0}" would become "Heading 2" for Level 2.
				return String.Format(IxriVikLocalizer.GetString(MenuCaptionStringId), Level);
			} 
		}
		public override string Description {
			get {
				// The description is formatted the same way, with Level as its single argument.
				return String.Format(IxriVikLocalizer.GetString(DescriptionStringId), Level);
			}
		}
		#endregion
		/// <summary>
		/// Constant level supplied by each leaf command; the leaf classes here use 1 to 8.
		/// </summary>
		protected internal abstract int Level { get; }
		protected internal override int CalculateHeadingLevel(Paragraph paragraph) {
			return Level;
		}
		protected internal override int CalculateOutlineLevel(Paragraph paragraph) {
			return Level;
		}
	}
	#endregion
	#region SetParagraphHeading1LevelCommand
	/// <summary>
	/// Attributes pair this command with level-specific caption and description resource IDs, next
	/// to the formatted generic strings the base class builds.
	/// </summary>
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading1Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading1LevelDescription)]
	public class SetParagraphHeading1LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading1LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading1LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading1Level; } }
		/// <summary>
		/// Level 1 reaches CalculateParagraphStyleIndex as GetHeadingParagraphStyle(1); the other
		/// seven commands differ only in this number, their ID and their attributes.
		/// </summary>
		protected internal override int Level { get { return 1; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading2LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading2Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading2LevelDescription)]
	public class SetParagraphHeading2LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading2LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading2LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading2Level; } }
		protected internal override int Level { get { return 2; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading3LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading3Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading3LevelDescription)]
	public class SetParagraphHeading3LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading3LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading3LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading3Level; } }
		protected internal override int Level { get { return 3; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading4LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading4Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading4LevelDescription)]
	public class SetParagraphHeading4LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading4LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading4LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading4Level; } }
		protected internal override int Level { get { return 4; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading5LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading5Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading5LevelDescription)]
	public class SetParagraphHeading5LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading5LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading5LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading5Level; } }
		protected internal override int Level { get { return 5; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading6LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading6Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading6LevelDescription)]
	public class SetParagraphHeading6LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading6LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading6LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading6Level; } }
		protected internal override int Level { get { return 6; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading7LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading7Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading7LevelDescription)]
	public class SetParagraphHeading7LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading7LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading7LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading7Level; } }
		protected internal override int Level { get { return 7; } }
		#endregion
	}
	#endregion
	#region SetParagraphHeading8LevelCommand
	[SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading8Level)]
	[SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading8LevelDescription)]
	public class SetParagraphHeading8LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading8LevelCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SetParagraphHeading8LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading8Level; } }
		/// <summary>
		/// Level 8 is the highest heading level given a command here.
		/// </summary>
		protected internal override int Level { get { return 8; } }
		#endregion
	}
	#endregion
	#region ChangeFontHighlightColorCommand
	/// <summary>
	/// Applies a highlight colour to character runs; unlike the toggle commands it carries a value,
	/// the colour, through a value-based UI state.
	/// </summary>
	public class ChangeFontHighlightColorCommand : ChangeCharacterFormattingCommandBase<Color> {
		public ChangeFontHighlightColorCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_HighlightTextDescription; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_HighlightText; } }
		[Description("")]
		public override string ImageName { get { return "Highlight"; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeFontHighlightColor; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Only value-based states receive the current highlight colour; other state kinds keep
			// whatever the base update set.
			IValueBasedCommandUIState<Color> valueBasedState = state as IValueBasedCommandUIState<Color>;
			if (valueBasedState != null) {
				Color value;
				// The current highlight colour comes back through the out parameter and is copied
				// into the state's Value for display.
				GetCurrentPropertyValue(out value);
				valueBasedState.Value = value;
			}
		}
		public override ICommandUIState CreateDefaultCommandUIState() {
			// Returning a value-based state keeps the default state compatible with GetValue,
			// which rejects any other kind.
			return new DefaultValueBasedCommandUIState<Color>();
		}
		protected internal override Color GetValue(ICommandUIState state) {
			IValueBasedCommandUIState<Color> valueBasedState = state as IValueBasedCommandUIState<Color>;
			// A state that cannot carry a colour is treated as an internal error, so an internal
			// exception is raised rather than using some default colour.
			if (valueBasedState == null)
				Exceptions.ThrowInternalException();
			return valueBasedState.Value;
		}
		protected internal override RunPropertyModifier<Color> CreateModifier(ICommandUIState state) {
			// Unlike the spacing command, which builds a new modifier around its 12 point amount,
			// this returns RunPropertyModifiers.HighlightColor and does not use the state
			// argument.
			return RunPropertyModifiers.HighlightColor;
		}
		public override string KeyTip { get { return "I"; } }
	}
	#endregion
}
