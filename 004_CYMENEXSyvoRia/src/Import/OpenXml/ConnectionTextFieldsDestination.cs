/*
 * Gathers the text fields of a connection's text import settings in element order. Opening the
 * element creates an empty list. Each "textField" child adds a new
 * ConnectionTextImportationFieldInfo to it and hands that object to a
 * ConnectionTextFieldDestination to fill. Closing assigns the list to the
 * ConnectionTextImportationProperties from the constructor.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionTextFieldsDestination
	public class ConnectionTextFieldsDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly ConnectionTextImportationProperties properties;
		List<ConnectionTextImportationFieldInfo> fieldInfos;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("textField", new ElementHandler<SpreadsheetMLBaseImporter>(OnTextField));
			return result;
		}
		public ConnectionTextFieldsDestination(SpreadsheetMLBaseImporter importer, ConnectionTextImportationProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public List<ConnectionTextImportationFieldInfo> FieldInfos { get { return fieldInfos; } }
		static ConnectionTextFieldsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionTextFieldsDestination)importer.PeekDestination();
		}
		/// <summary>
		/// The field info is added to the list before its attributes are read, so list order
		/// follows element order; for example, two textField children give a list of two in that
		/// order. FieldInfos is null before ProcessElementOpen, so this handler relies on the open
		/// step having run.
		/// </summary>
		static Destination OnTextField(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionTextImportationFieldInfo fieldInfo = new ConnectionTextImportationFieldInfo();
			GetThis(importer).FieldInfos.Add(fieldInfo);
			return new ConnectionTextFieldDestination(importer, fieldInfo);
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.fieldInfos = new List<ConnectionTextImportationFieldInfo>();
		}
		public override void ProcessElementClose(XmlReader reader) {
				// Stores the same list object, not a copy.
				properties.FieldInfos = FieldInfos;
			}
		}
	#endregion
}
