/*
 * Paragraph heading commands each fix a Level for their shared base: 9 for heading 9 and 0 for
 * body text. ChangeSelectionShadingCommand does no formatting itself. On execution it inspects the
 * selection, creates one of three shading commands, and forwards the call to it, marked with a
 * Menu source. A caret inside a table cell selects cell shading. An empty selection, or one
 * spanning or passing the end of a paragraph, selects paragraph back color. Anything else selects
 * font back color. The paragraph test also chooses which formatting capability gates its UI state.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
#endregion

namespace CYMENEX.IxriVik.Commands {
	#region SetParagraphHeading9LevelCommand
	/// <summary>
	/// The attributes name the caption and description resources for heading level 9.
	/// </summary>
	[
	SubstituteMenuCaptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading9Level),
	SubstituteDescriptionStringId(IxriVikStringId.MenuCmd_SetParagraphHeading9LevelDescription)
	]
	public class SetParagraphHeading9LevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphHeading9LevelCommand(IRichEditControl control) : base(control) {
		}
		#region Properties

		[Description("Gets the ID of the SetParagraphHeading9LevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphHeading9Level; } }
		protected internal override int Level { get { return 9; } }
		#endregion
	}
	#endregion
	#region SetParagraphBodyTextLevelCommand
	/// <summary>
	/// Unlike the heading-9 command, it supplies its caption and description through overrides,
	/// resolving both through IxriVikLocalizer from its own string ids.
	/// </summary>
	public class SetParagraphBodyTextLevelCommand : SetParagraphHeadingLevelCommandBase {
		public SetParagraphBodyTextLevelCommand(IRichEditControl control) : base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to SetParagraphBodyTextLevelCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetParagraphBodyTextLevel; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetParagraphBodyTextLevelDescription; } }
		[Description("Gets the menu caption associated with the current command.")]
		public override string MenuCaption { get { return IxriVikLocalizer.GetString(MenuCaptionStringId); } }
		[Description("Gets the text description of a command.")]
		public override string Description { get { return IxriVikLocalizer.GetString(DescriptionStringId); } }
		[Description("Gets the ID of the SetParagraphBodyTextLevelCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetParagraphBodyTextLevel; } }
		/// <summary>
		/// Level 0 is the body-text level, as opposed to the heading numbers.
		/// </summary>
		protected internal override int Level { get { return 0; } }
		#endregion
	}
	#endregion
	#region ChangeSelectionShadingCommand
	public class ChangeSelectionShadingCommand : SelectionBasedCommandBase {
		public ChangeSelectionShadingCommand(IRichEditControl control) : base(control) { }
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeSelectionShading; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeParagraphBackColorDescription; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeParagraphBackColor; } }
		public override string ImageName { get { return "Shading"; } }
		/// <summary>
		/// Read fresh from the control on every access, so each test below sees the current
		/// selection.
		/// </summary>
		Selection Selection { get { return Control.InnerControl.DocumentModel.Selection; } }
		ParagraphList SelectedParagraphs { get { return Selection.GetSelectedParagraphs(); } }
		/// <summary>
		/// Returns true for an empty selection or for one touching more than one paragraph. It
		/// tracks the smallest start and largest end paragraph index across all selection items,
		/// starting from the opposite extremes. For example, an item covering paragraphs 3 to 5
		/// gives min 3 and max 5 and returns true at once.
		/// </summary>
		protected internal bool ShouldChangeParagraphBackColor() {
			if (Selection.Length == 0)
				return true;
			List<SelectionItem> items = Selection.Items;
			ParagraphIndex minValue = ParagraphIndex.MaxValue;
			ParagraphIndex maxValue = ParagraphIndex.MinValue;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				SelectionItem item = items[i];
				ParagraphIndex startParagraphIndex = item.GetStartParagraphIndex();
				ParagraphIndex endParagraphIndex = item.GetEndParagraphIndex();
				minValue = Algorithms.Min(minValue, startParagraphIndex);
				maxValue = Algorithms.Max(maxValue, endParagraphIndex);
				// Exits early once the items reach past a single paragraph, so the remaining items
				// need not be scanned.
				if (maxValue > minValue)
					return true;
			}
			// Reaching this point means every item started and ended in the same paragraph.
			System.Diagnostics.Debug.Assert(minValue == maxValue);
			ParagraphCollection paragraphs = Selection.PieceTable.Paragraphs;
			Paragraph paragraph = paragraphs[minValue];
			// A selection inside one paragraph still counts as paragraph shading when its
			// normalized end goes beyond that paragraph's end position.
			return (Selection.NormalizedEnd > paragraph.EndLogPosition);
		}
		/// <summary>
		/// Executes whichever command GetCommand picks, tagged as coming from the menu. If no
		/// command is created, nothing happens.
		/// </summary>
		public override void ForceExecute(CYMENEX.Utils.Commands.ICommandUIState state) {
			Command command = GetCommand();
			if (command != null) {
				command.CommandSourceType = CYMENEX.Utils.Commands.CommandSourceType.Menu;
				command.ForceExecute(state);
			}
		}
		/// <summary>
		/// True only for an empty selection whose start paragraph belongs to a table cell.
		/// </summary>
		bool ShouldChangeTableCellBackColor() {
			if (Selection.Length != 0)
				return false;
			TableCell cell = Selection.Interval.Start.Paragraph.GetCell();
			if (cell == null)
				return false;
			return true;
		}
		Command GetCommand() {
			// The cell test runs first, because an empty selection would also pass the paragraph
			// test and must not reach it when inside a cell.
			if (ShouldChangeTableCellBackColor())
				return Control.CreateCommand(RichEditCommandId.ChangeTableCellsShading);
			else if (ShouldChangeParagraphBackColor())
				return Control.CreateCommand(RichEditCommandId.ChangeParagraphBackColor);
			else
				return Control.CreateCommand(RichEditCommandId.ChangeFontBackColor);
		}
		/// <summary>
		/// Uses only the paragraph test to pick between the paragraph and character formatting
		/// capabilities, then applies protection of the selected characters.
		/// </summary>
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			if (ShouldChangeParagraphBackColor())
				ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.ParagraphFormatting);
			else
				ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.CharacterFormatting);
			ApplyDocumentProtectionToSelectedCharacters(state);
		}
		public override CYMENEX.Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
			// The default UI state carries a Color value for the chosen shading.
			return new CYMENEX.Utils.Commands.DefaultValueBasedCommandUIState<Color>();
		}
		public override string KeyTip { get { return "H"; } }
	}
	#endregion
}
