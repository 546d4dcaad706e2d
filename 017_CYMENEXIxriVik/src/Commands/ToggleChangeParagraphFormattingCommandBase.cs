/*
 * Base for paragraph-formatting commands shown as on/off. UpdateUIStateCore sets Checked from
 * IsChecked, which walks every selection item and builds a modifier through the single-argument
 * CreateModifier with a default UI state. It then asks that item's piece table for a property
 * value over the item's range. The command is checked only when every item yields a value and
 * IsCheckedValue accepts each one.
 */
using System.Collections.Generic;
using System;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	public abstract class ToggleChangeParagraphFormattingCommandBase<T> : ChangeParagraphFormattingCommandBase<T> where T : struct {
		protected ToggleChangeParagraphFormattingCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected internal abstract ParagraphPropertyModifier<T> CreateModifier(ICommandUIState state);
		protected internal abstract bool IsCheckedValue(T value);
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			state.Checked = IsChecked();
		}
		/// <summary>
		/// Starts from true and ANDs each item's result, so an empty item list reports checked and
		/// any single failing item makes the whole command unchecked.
		/// </summary>
		protected internal virtual bool IsChecked() {
			List<SelectionItem> items = GetSelectionItems();
			int count = items.Count;
			bool result = true;
			for (int i = 0; i < count; i++) {
				SelectionItem item = items[i];
				DocumentModelPosition start = CalculateStartPosition(item, false);
				DocumentModelPosition end = CalculateEndPosition(item, false);
				ParagraphPropertyModifier<T> modifier = CreateModifier(start, end, CreateDefaultCommandUIState());
				result &= IsCheckedCore(item.PieceTable, start.LogPosition, end.LogPosition, modifier);
			}
			return result;
		}
		protected Nullable<bool> ObtainParagraphsRtl(PieceTable pieceTable, DocumentLogPosition logPositionFrom, DocumentLogPosition logPositionTo) {
			// A collapsed range still reads one position: from 10 to 10 gives length 1, while from
			// 10 to 15 gives 5.
			int length = Math.Max(1, logPositionTo - logPositionFrom);
			return pieceTable.ObtainParagraphsPropertyValue<bool>(logPositionFrom, length, new ParagraphRightToLeftModifier(true));
		}
		protected internal Nullable<T> ObtainParagraphsPropertyValue(PieceTable pieceTable, DocumentLogPosition logPositionFrom, DocumentLogPosition logPositionTo, ParagraphPropertyModifier<T> modifier) {
			// Same minimum length of one as above, so a caret with no selected text still reads
			// the paragraph it sits in.
			int length = Math.Max(1, logPositionTo - logPositionFrom);
			return pieceTable.ObtainParagraphsPropertyValue<T>(logPositionFrom, length, modifier);
		}
		protected internal virtual bool IsCheckedCore(PieceTable pieceTable, DocumentLogPosition logPositionFrom, DocumentLogPosition logPositionTo, ParagraphPropertyModifier<T> modifier) {
			Nullable<T> value = ObtainParagraphsPropertyValue(pieceTable, logPositionFrom, logPositionTo, modifier);
			// When the piece table returns no value for the range, the command is unchecked
			// without consulting IsCheckedValue.
			if (!value.HasValue)
				return false;
			return IsCheckedValue(value.Value);
		}
		/// <summary>
		/// Drops the positions, so subclasses only implement the overload that takes the UI state.
		/// </summary>
		protected internal override ParagraphPropertyModifier<T> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state) {
			return CreateModifier(state);
		}
	}
}
