/*
 * Handles a form field's text-input element. Opening it gives the shared properties a new
 * FormFieldTextInput. Its maxLength child is routed to a destination bound to those same
 * properties.
 */
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FormFieldPropertyTextInputDestination
	public class FormFieldPropertyTextInputDestination : FormFieldPropertyDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlerTable = new ElementHandlerTable();
			handlerTable.Add("maxLength", OnMaxLength);
			return handlerTable;
		}
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public FormFieldPropertyTextInputDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// The maxLength child writes into this fresh object. A repeated textInput element
			// replaces the earlier object and whatever it held.
			this.FormFieldProperties.TextInput = new IxriVik.Model.FormFieldTextInput();
		}
		static FormFieldPropertyDestination GetThis(WordProcessingMLBaseImporter importer) {
			// Casts to the base type because the formFieldProperties member read below belongs to
			// FormFieldPropertyDestination.
			return (FormFieldPropertyDestination)importer.PeekDestination();
		}
		static CYMENEX.IxriVik.Model.FormFieldPropertiesInfo GetProperties(WordProcessingMLBaseImporter importer) {
			return GetThis(importer).formFieldProperties;
		}
		static Destination OnMaxLength(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new FormFieldPropertyTextInputMaxLengthDestination(importer, GetProperties(importer));
		}
	}
	#endregion
}
