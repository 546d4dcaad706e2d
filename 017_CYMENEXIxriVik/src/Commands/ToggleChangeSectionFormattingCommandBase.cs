/*
 * Base for section-formatting commands shown as on/off. Checked is computed only when the active
 * piece table is the main one; otherwise it stays as the base update left it. IsChecked ANDs one
 * result per selection item, reading the section property value from the active piece table over
 * each item's range and passing it to IsCheckedValue.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Commands {
	public abstract class ToggleChangeSectionFormattingCommandBase<T> : ChangeSectionFormattingCommandBase<T> where T : struct {
		protected internal abstract bool IsCheckedValue(T value);
		protected ToggleChangeSectionFormattingCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (ActivePieceTable.IsMain)
				state.Checked = IsChecked();
		}
		protected internal virtual bool IsChecked() {
			List<SelectionItem> items = DocumentModel.Selection.Items;
			int count = items.Count;
			bool result = true;
			for (int i = 0; i < count; i++) {
				SelectionItem item = items[i];
				DocumentModelPosition start = CalculateStartPosition(item, false);
				DocumentModelPosition end = CalculateEndPosition(item, false);
				SectionPropertyModifier<T> modifier = CreateModifier(this.CreateDefaultCommandUIState());
				// An empty item list leaves the result true; one unchecked item makes it false.
				result &= IsCheckedCore(start.LogPosition, end.LogPosition, modifier);
			}
			return result;
		}
		protected internal virtual bool IsCheckedCore(DocumentLogPosition logPositionFrom, DocumentLogPosition logPositionTo, SectionPropertyModifier<T> modifier) {
			// A caret with equal start and end, for example 7 and 7, still reads a length of 1.
			int length = Math.Max(1, logPositionTo - logPositionFrom);
			Nullable<T> value = ActivePieceTable.ObtainSectionsPropertyValue<T>(logPositionFrom, length, modifier);
			// A missing value from ObtainSectionsPropertyValue makes the command unchecked.
			if (!value.HasValue)
				return false;
			return IsCheckedValue(value.Value);
		}
	}
}
