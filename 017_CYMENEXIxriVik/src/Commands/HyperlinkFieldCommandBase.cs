/*
 * Base for commands bound to one hyperlink field. The constructor that takes a field throws if the
 * active piece table does not list that field as a hyperlink. ValidateField repeats the check
 * after the base validation, and the UI state is limited by the document's hyperlink capability.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Fields;
namespace CYMENEX.IxriVik.Commands {
	#region HyperlinkFieldCommandBase
	public abstract class HyperlinkFieldCommandBase : FieldBasedRichEditMenuItemSimpleCommand {
		protected HyperlinkFieldCommandBase(IRichEditControl control)
			: base(control, null) {
		}
		protected HyperlinkFieldCommandBase(IRichEditControl control, Field field)
			: base(control, field) {
			EnsureFieldIsHyperlink(Field);
		}
		protected internal virtual void EnsureFieldIsHyperlink(Field field) {
			if (!ActivePieceTable.HyperlinkInfos.IsHyperlink(field.Index))
				Exceptions.ThrowArgumentException("field", field);
		}
		protected internal override bool ValidateField() {
			if (!base.ValidateField())
				return false;
			return ActivePieceTable.HyperlinkInfos.IsHyperlink(Field.Index);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandsRestriction(state, Options.DocumentCapabilities.Hyperlinks);
		}
	}
	#endregion
}
