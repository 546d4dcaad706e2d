/*
 * Declares a visitor with ten Visit overloads, one per content control class from rich text
 * through group item. The compiler picks the overload from each argument's static type.
 */
namespace CYMENEX.IxriVik.Model {
	#region IContentControlExporterVisitor
	public interface IContentControlExporterVisitor {
		void Visit(ContentControlRichText control);
		void Visit(ContentControlPlainText control);
		void Visit(ContentControlPicture control);
		void Visit(ContentControlBuildingBlockGallery control);
		void Visit(ContentControlCheckbox control);
		void Visit(ContentControlComboBox control);
		void Visit(ContentControlDropDownList control);
		void Visit(ContentControlDate control);
		void Visit(ContentControlGroup control);
		void Visit(ContentControlGroupItem control);
	}
	#endregion
}
