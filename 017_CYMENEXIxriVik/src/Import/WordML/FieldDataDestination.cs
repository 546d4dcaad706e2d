/*
 * Reads form-field data stored as base64 text in a field's data element. It copies the decoded
 * form-field settings, and checkbox settings when the field is a checkbox, into the
 * ImportFieldInfo given at construction.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
using System.IO;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.WordML {
	public class FieldDataDestination : ElementDestination {
		readonly ImportFieldInfo fieldInfo;
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The table is empty, so child elements get no handlers; only the element's text is used.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public FieldDataDestination(WordProcessingMLBaseImporter importer, ImportFieldInfo fieldInfo) : base(importer) {
			this.fieldInfo = fieldInfo;
		}
		protected internal override ElementHandlerTable ElementHandlerTable {
			get { return handlerTable; }
		}
		public override bool ProcessText(System.Xml.XmlReader reader) {
			// Convert.FromBase64String throws FormatException on text that is not valid base64.
			byte[] data = Convert.FromBase64String(reader.Value);
			BinaryReader binaryReader = new BinaryReader(new MemoryStream(data));
			DocFormFieldInfo docFormFieldInfo = new DocFormFieldInfo();
			// When ReadProperties returns false, fieldInfo is left unchanged, but the text is
			// still reported as handled.
			if (docFormFieldInfo.ReadProperties(binaryReader)) {
				fieldInfo.FormFieldProperties = docFormFieldInfo.GetFormFieldProperties(PieceTable).Info;
				if (docFormFieldInfo.FieldType == CheckBoxType.CheckBox)
					fieldInfo.CheckBoxProperties = docFormFieldInfo.GetCheckBoxProperties(PieceTable).Info;
			}
			return true;
		}
	}
}
