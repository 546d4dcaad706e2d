/*
 * Provides commands that finish editing in a content control's in-place editor. The base class
 * wraps each subclass's SafeEditorAction in a BeginUpdate/EndUpdate pair and enables the command
 * only while the combo-box in-place editor is active. The subclasses read the control under the
 * last selection layout's hot zone and deactivate the editor once they are done.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
	#region ContentControlBaseCommand
	public abstract class ContentControlBaseCommand : RichEditMenuItemSimpleCommand {
		public ContentControlBaseCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_None; }
		}
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_None; }
		}
		protected abstract void SafeEditorAction();
		/// <summary>
		/// EndUpdate runs in finally, so a failing editor action still closes the update batch.
		/// </summary>
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdate();
			try {
				SafeEditorAction();
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = InnerControl.IsContentControlComboBoxInplaceEditorActive;
		}
	}
	#endregion
	#region ContentControlCloseEditorCommand
	public class ContentControlCloseEditorCommand : ContentControlBaseCommand  {
		public ContentControlCloseEditorCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.ContentControlCloseEditor; } }
		protected override void SafeEditorAction() {
			InnerControl.InnerContentControlInplaceEditor.Deactivate();
		}
	}
	#endregion
	#region ContentControlListEndEditCommand
	public class ContentControlListEndEditCommand : ContentControlBaseCommand {
		public ContentControlListEndEditCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.ContentControlListEndEdit; } }
		/// <summary>
		/// Set by the caller before execution, and when left null, the list control is not changed
		/// and the editor is just closed.
		/// </summary>
		public ContentControlListItem ControlListItem { get; set; }
		/// <summary>
		/// The index stored as the list's selected item, which the code uses without checking its
		/// range.
		/// </summary>
		public int ListItemIndex { get; set; }
		protected override void SafeEditorAction() {
			if (ControlListItem != null) {
				// The hot zone control may be some other kind of content control, and in that case
				// the cast yields null and no change is made.
				ListContentControl control = InnerControl.ActiveView.SelectionLayout.LastDocumentSelectionLayout.ContentControlHotZone.Control as ListContentControl;
				if (control != null) {
					// An item whose Value is null or empty shows the default placeholder, and any
					// other item shows its DisplayText, not its Value.
					control.ReplaceActiveString(String.IsNullOrEmpty(ControlListItem.Value) ? ListContentControl.DefaultListPlaceholder : ControlListItem.DisplayText);
					control.PieceTable.SetContentControlListSelectedIndex(control, ListItemIndex);
				}
			}
			// The editor is deactivated in every path, including when no item was chosen.
			InnerControl.InnerContentControlInplaceEditor.Deactivate();
		}
	}
	#endregion
	#region ContentControlDateEndEditCommand
	public class ContentControlDateEndEditCommand : ContentControlBaseCommand {
		public ContentControlDateEndEditCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.ContentControlDateEndEdit; } }
		/// <summary>
		/// The date the caller sets before execution, written into the date control when one is
		/// under the hot zone.
		/// </summary>
		public DateTime DateTime { get; set; }
		protected override void SafeEditorAction() {
			ContentControlDate control = InnerControl.ActiveView.SelectionLayout.LastDocumentSelectionLayout.ContentControlHotZone.Control as ContentControlDate;
			if (control != null)
				control.ReplaceDate(DateTime);
			// The editor is closed even when the hot zone holds no date control.
			InnerControl.InnerContentControlInplaceEditor.Deactivate();
		}
	}
	#endregion
}
