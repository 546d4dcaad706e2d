/*
 * Shows an in-place editor for a content control, either a date editor or a combo-box editor, each
 * created through the owning inner rich-edit control. Both public activate methods first create a
 * new editor and store it in the shared field. The private Activate then places, activates and
 * focuses that editor and sets the active flag. Deactivate acts on whichever editor was stored
 * last and clears the flag.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Internal {
	public class InnerContentControlInplaceEditor {
		readonly InnerRichEditControl innerControl;
		IContentControlInplaceEditor editor;
		bool isActive;
		public InnerContentControlInplaceEditor(InnerRichEditControl innerControl) {
			Guard.ArgumentNotNull(innerControl, "innerControl");
			this.innerControl = innerControl;
		}
		public InnerRichEditControl InnerControl { get { return innerControl; } }
		public bool IsActive { get { return isActive; } }
		internal DocumentModel DocumentModel { get => innerControl.DocumentModel; }
		internal IContentControlInplaceEditor Editor { get { return editor; } }
		IContentControlInplaceEditor CreateComboBoxEditor() {
			return InnerControl.CreateContentControlComboBoxInplaceEditor();
		}
		IContentControlInplaceEditor CreateDateEditor() {
			return InnerControl.CreateContentControlDateInplaceEditor();
		}
		public void ActivateDate(Rectangle bounds, Point physicalPoint) {
			editor = CreateDateEditor(); 
			Activate(bounds, physicalPoint);
		}
		public void ActivateComboBox(Rectangle bounds, Point physicalPoint, ContentControlComboBoxInplaceValueStorage allowedValuesStorage) {
			editor = CreateComboBoxEditor(); 
			// The allowed values and the active value are passed in after the combo editor exists
			// and before it is placed and focused, so the list is filled before the editor is
			// shown.
			SetAllowedValuesToEditor(allowedValuesStorage);
			Activate(bounds, physicalPoint);
		}
		/// <summary>
		/// Callers must store an editor first. Bounds are set before activation and focus, and the
		/// flag is raised only after all three calls return.
		/// </summary>
		void Activate(Rectangle bounds, Point physicalPoint) {
			editor.SetBounds(bounds, physicalPoint);
			editor.Activate();
			editor.SetFocus();
			isActive = true;
		}
		void SetAllowedValuesToEditor(ContentControlComboBoxInplaceValueStorage allowedValuesStorage) {
			editor.SetAllowedValues(allowedValuesStorage.ContentControlComboBoxInplaceAllowedValues, allowedValuesStorage.ContentControlComboBoxInplaceActiveValue);
		}
		/// <summary>
		/// Calling this first needs an earlier ActivateDate or ActivateComboBox, because only those
		/// set the editor it deactivates.
		/// </summary>
		public void Deactivate() {
			editor.Deactivate();
			isActive = false;
		}
	}
}
