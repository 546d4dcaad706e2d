/*
 * Routes the child elements of a form-field element to destinations that fill in that field's
 * properties. Each static handler finds the current FormFieldDestination through the importer's
 * destination stack. It then passes on either the properties object taken from the field info or,
 * for check boxes, the field info itself.
 */
using CYMENEX.Office;
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FormFieldDestination
	public class FormFieldDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The field being imported; the constructor reads its FormFieldProperties at once, so a
		/// null info throws there.
		/// </summary>
		readonly ImportFieldInfo fieldInfo;
		/// <summary>
		/// Cached at construction, so all property destinations write into the object the field
		/// info held at that moment.
		/// </summary>
		readonly CYMENEX.IxriVik.Model.FormFieldPropertiesInfo formFieldProperties;
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlerTable = new ElementHandlerTable();
			handlerTable.Add("name", OnName);
			handlerTable.Add("enabled", OnEnabled);
			handlerTable.Add("calcOnExit", OnCalculateFields);
			handlerTable.Add("checkBox", OnCheckBox);
			handlerTable.Add("entryMacro", OnEntryMacro);
			handlerTable.Add("exitMacro", OnExitMacro);
			handlerTable.Add("helpText", OnHelpText);
			handlerTable.Add("statusText", OnStatusBarText);
			handlerTable.Add("textInput", OnTextInput);
			return handlerTable;
		}
		#endregion
		public FormFieldDestination(WordProcessingMLBaseImporter importer, ImportFieldInfo fieldInfo) : base(importer) {
			this.fieldInfo = fieldInfo;
			this.formFieldProperties = fieldInfo.FormFieldProperties;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#region static methods
		static FormFieldDestination GetThis(WordProcessingMLBaseImporter importer) {
			// The cast assumes this destination is on top of the importer's stack when a child
			// handler runs; any other type there throws InvalidCastException.
			return (FormFieldDestination)(importer.PeekDestination());
		}
		static ImportFieldInfo GetInfo(WordProcessingMLBaseImporter importer) {
			return GetThis(importer).fieldInfo;
		}
		static CYMENEX.IxriVik.Model.FormFieldPropertiesInfo GetProperties(WordProcessingMLBaseImporter importer) {
			return GetThis(importer).formFieldProperties;
		}
		static Destination OnName(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyNameDestination(importer, GetProperties(importer));
		}
		static Destination OnEnabled(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyEnabledDestination(importer, GetProperties(importer));
		}
		/// <summary>
		/// The calcOnExit element is routed here, so the element name and the handler name differ.
		/// </summary>
		static Destination OnCalculateFields(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyCalculateFieldsDestination(importer, GetProperties(importer));
		}
		static Destination OnCheckBox(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// A fresh CheckBoxPropertiesInfo replaces any earlier one, so a second checkBox
			// element discards what the first set. The check-box destination receives the whole
			// field info rather than only the properties object.
			GetInfo(importer).CheckBoxProperties = new CheckBoxPropertiesInfo();
			return new CheckBoxPropertiesDestination(importer, GetInfo(importer));
		}
		static Destination OnEntryMacro(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyEntryMacroDestination(importer, GetProperties(importer));
		}
		static Destination OnExitMacro(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyOnExitMacroDestination(importer, GetProperties(importer));
		}
		static Destination OnHelpText(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyHelpTextDestination(importer, GetProperties(importer));
		}
		static Destination OnStatusBarText(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyStatusBarTextDestination(importer, GetProperties(importer));
		}
		static Destination OnTextInput(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormFieldPropertyTextInputDestination(importer, GetProperties(importer));
		}
		#endregion
	}
	#endregion
}
