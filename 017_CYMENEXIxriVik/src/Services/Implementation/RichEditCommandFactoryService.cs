/*
 * Creates rich-edit commands by id from a command repository that a subclass supplies, and throws
 * when the repository produces nothing. Before the lookup, if the caret is in a table cell, the id
 * is remapped by the cell's text direction so that line and character moves follow the rotated
 * text. Two static tables hold the swaps for top-to-bottom and bottom-to-top cells. Horizontal or
 * unrecognised directions keep the id. The caret is always read from this service's own Control,
 * even in the overload that targets another control.
 */
using System.Collections.Generic;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using System.Runtime.InteropServices;
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.Office.Behaviors;
using CYMENEX.Office.Localization.Internal;
using CYMENEX.Office.Tables.Internal;
using CYMENEX.Office.Behaviors.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.TableLayout;
using RibbonStringId = CYMENEX.IxriVik.Localization.Ribbon.IxriVikRibbonLocalizer.StringId;
using RenamingStringId = CYMENEX.IxriVik.Localization.IxriVikStringId;
using CYMENEX.Utils;
using CYMENEX.Office.Utils.Internal;
using CYMENEX.Office.Localization;
using FieldsUIStringId = CYMENEX.IxriVik.Localization.FieldUI.IxriVikCategoryDescription_InnerIds;
using UIStringId = CYMENEX.IxriVik.Localization.FullRich.IxriVikCategoryDescription_InnerIds;

namespace CYMENEX.IxriVik.Services.Implementation {
	[ComVisible(true)]
	public abstract class RichEditCommandFactoryService : IRichEditAndReviewingPaneCommandFactoryService, IRichEditCommandFactoryService {
		/// <summary>
		/// Set once in the constructor and never null. It is the default target for commands and
		/// also the source of the caret used for the vertical-cell check.
		/// </summary>
		readonly IRichEditControl control;
		/// <summary>
		/// Maps an id and a control to a command instance. Otherwise it yields the fallback's
		/// result, which CreateCommandCore makes null.
		/// </summary>
		protected internal abstract IRichEditCommandRepository CommandRepository { get; }
		protected RichEditCommandFactoryService(IRichEditControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
		}
		#region Fields
		/// <summary>
		/// Built once when the type is initialised and only read afterwards. It is used for cells
		/// whose text runs top to bottom: NextLine becomes NextCharacter and NextCharacter becomes
		/// PreviousLine, and the Extend variants map the same way.
		/// </summary>
		static readonly Dictionary<RichEditCommandId, RichEditCommandId> topToBottomVerticalCellReplacement = InitializeTopToBottomReplacement();
		/// <summary>
		/// Mirror table for bottom-to-top cells: NextLine becomes PreviousCharacter and
		/// NextCharacter becomes NextLine, with matching Extend entries.
		/// </summary>
		static readonly Dictionary<RichEditCommandId, RichEditCommandId> bottomToTopVerticalCellReplacement = InitializeBottomToTopReplacement();
		#endregion
		static Dictionary<RichEditCommandId, RichEditCommandId> InitializeTopToBottomReplacement() {
			Dictionary<RichEditCommandId, RichEditCommandId> result = new Dictionary<RichEditCommandId, RichEditCommandId>() {
				{ RichEditCommandId.NextLine, RichEditCommandId.NextCharacter},
				{ RichEditCommandId.PreviousLine, RichEditCommandId.PreviousCharacter},
				{ RichEditCommandId.NextCharacter, RichEditCommandId.PreviousLine},
				{ RichEditCommandId.PreviousCharacter, RichEditCommandId.NextLine},
				{ RichEditCommandId.ExtendNextLine, RichEditCommandId.ExtendNextCharacter},
				{ RichEditCommandId.ExtendPreviousLine, RichEditCommandId.ExtendPreviousCharacter},
				{ RichEditCommandId.ExtendNextCharacter, RichEditCommandId.ExtendPreviousLine},
				{ RichEditCommandId.ExtendPreviousCharacter, RichEditCommandId.ExtendNextLine }
			};
			return result;
		}
		static Dictionary<RichEditCommandId, RichEditCommandId> InitializeBottomToTopReplacement() {
			Dictionary<RichEditCommandId, RichEditCommandId> result = new Dictionary<RichEditCommandId, RichEditCommandId>() {
				{ RichEditCommandId.NextLine, RichEditCommandId.PreviousCharacter},
				{ RichEditCommandId.PreviousLine, RichEditCommandId.NextCharacter},
				{ RichEditCommandId.NextCharacter, RichEditCommandId.NextLine},
				{ RichEditCommandId.PreviousCharacter, RichEditCommandId.PreviousLine},
				{ RichEditCommandId.ExtendNextLine, RichEditCommandId.ExtendPreviousCharacter},
				{ RichEditCommandId.ExtendPreviousLine, RichEditCommandId.ExtendNextCharacter},
				{ RichEditCommandId.ExtendNextCharacter, RichEditCommandId.ExtendNextLine},
				{ RichEditCommandId.ExtendPreviousCharacter, RichEditCommandId.ExtendPreviousLine }
			};
			return result;
		}
		public IRichEditControl Control { get { return control; } }
		/// <summary>
		/// A null result from CreateCommandCore is passed to Exceptions.ThrowArgumentException
		/// together with the id, rather than being handed back to the caller.
		/// </summary>
		public virtual RichEditCommand CreateCommand(RichEditCommandId commandId) {
			RichEditCommand command = CreateCommandCore(commandId);
			if (command == null)
				Exceptions.ThrowArgumentException("commandId", commandId);
			return command;
		}
		/// <summary>
		/// The command targets the given control, but the vertical-cell remap still reads the caret
		/// of this service's Control.
		/// </summary>
		public virtual RichEditCommand CreateCommand(RichEditCommandId commandId, IRichEditControl control) {
			RichEditCommand command = CreateCommandCore(commandId, control);
			if (command == null)
				Exceptions.ThrowArgumentException("commandId", commandId);
			return command;
		}
		/// <summary>
		/// Overridable hook that returns null for an unknown id instead of throwing. It uses this
		/// service's Control as the target.
		/// </summary>
		protected internal virtual RichEditCommand CreateCommandCore(RichEditCommandId commandId) {
			return CreateCommandCore(commandId, Control);
		}
		/// <summary>
		/// Because the fallback lambda returns null, an id the repository cannot serve ends as null
		/// here and is reported by the public CreateCommand overloads.
		/// </summary>
		RichEditCommand CreateCommandCore(RichEditCommandId commandId, IRichEditControl control) {
			RichEditCommandId replacementCommandId;
			if (TryChangeCommandIdForVerticalCell(commandId, out replacementCommandId))
				commandId = replacementCommandId;
			return CommandRepository.GetCommand(commandId, control, () => null);
		}
		/// <summary>
		/// Returns true whenever the caret is in a table cell, even when the direction leaves the
		/// id unchanged. The null-conditional operator makes a control with no active view count as
		/// being outside any cell.
		/// </summary>
		bool TryChangeCommandIdForVerticalCell(RichEditCommandId commandId, out RichEditCommandId newCommandId) {
			newCommandId = default(RichEditCommandId);
			TableCellViewInfo cell = Control.InnerControl.ActiveView?.CaretPosition.LayoutPosition.TableCell;
			if (cell == null)
				return false;
			TextDirection textDirection = cell.Cell.GetActualTextDirection();
			newCommandId = ChangeCommandId(commandId, textDirection);
			return true;
		}
		/// <summary>
		/// Ids missing from a table pass through unchanged. In a top-to-bottom cell, any id other
		/// than the eight line and character moves is returned as given.
		/// </summary>
		RichEditCommandId ChangeCommandId(RichEditCommandId commandId, TextDirection textDirection) {
			switch (textDirection) {
				case TextDirection.LeftToRightTopToBottom:
					return commandId;
				case TextDirection.TopToBottomRightToLeft: {
						RichEditCommandId result;
						if (topToBottomVerticalCellReplacement.TryGetValue(commandId, out result))
							return result;
						return commandId;
					}
				case TextDirection.BottomToTopLeftToRight: {
						RichEditCommandId result;
						if (bottomToTopVerticalCellReplacement.TryGetValue(commandId, out result))
							return result;
						return commandId;
					}
				default:
					return commandId;
			}
		}
	}
}
