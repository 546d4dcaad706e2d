/*
 * Reads a connection's text-import settings into a ConnectionTextImportationProperties object
 * supplied by the caller. ProcessElementOpen converts the element's attributes, each with its own
 * default. The only child element, textFields, goes to ConnectionTextFieldsDestination, which
 * works on the same properties object. Enumerated attributes go through lazily built tables that
 * pair each enum value with its attribute text. Single-character attributes go through
 * GetSeparatorChar, which rejects text longer than one character.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionTextPropertiesDestination
	public class ConnectionTextPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Both tables pair enum values with attribute strings for GetWpEnumValue, so "mac" maps to
		/// Macintosh and "singleQuote" to SingleQuote.
		/// </summary>
		internal static LazyDictionary<TextImportationCharacterSet, string> FileTypeTable = new LazyDictionary<TextImportationCharacterSet, string>(CreateFileTypeTable);
		internal static LazyDictionary<TextImportationStringQualifier, string> QualifierTable = new LazyDictionary<TextImportationStringQualifier, string>(CreateQualifierTable);
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			handlerTable.Add("textFields", OnTextFields);
			return handlerTable;
		}
		static Dictionary<TextImportationCharacterSet, string> CreateFileTypeTable() {
			Dictionary<TextImportationCharacterSet, string> fileTypeTable = new Dictionary<TextImportationCharacterSet, string> {
				 { TextImportationCharacterSet.DOS, "dos"},
				 { TextImportationCharacterSet.Macintosh, "mac"},
				 { TextImportationCharacterSet.Windows, "win"},
			};
			return fileTypeTable;
		}
		static Dictionary<TextImportationStringQualifier, string> CreateQualifierTable() {
			return new Dictionary<TextImportationStringQualifier, string> {
				{ TextImportationStringQualifier.DoubleQuote, "doubleQuote"},
				{ TextImportationStringQualifier.SingleQuote, "singleQuote"},
				{ TextImportationStringQualifier.None2, "none"},
			};
		}
		readonly ConnectionTextImportationProperties properties;
		public ConnectionTextPropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionTextImportationProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		public ConnectionTextImportationProperties Properties { get { return properties; } }
		static ConnectionTextPropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionTextPropertiesDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Hands the same properties object to the fields destination, found through the
		/// destination that PeekDestination returns while this element is open.
		/// </summary>
		static Destination OnTextFields(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionTextPropertiesDestination thisDest = GetThis(importer);
			return new ConnectionTextFieldsDestination(importer, thisDest.Properties);
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Properties.PromptForFile = Importer.GetOnOffValue(reader, "prompt", true);
			Properties.CharacterSet = Importer.GetWpEnumValue<TextImportationCharacterSet>(reader, "fileType", FileTypeTable.Value, TextImportationCharacterSet.Windows);
			// codePage falls back to 1252 and firstRow to 1 when the attribute is missing.
			Properties.CustomCharacterSet = Importer.GetIntegerValue(reader, "codePage", 1252);
			Properties.RowStartAt = Importer.GetIntegerValue(reader, "firstRow", 1);
			Properties.FileName = Importer.GetWpSTXStringDecodeXmlChars(reader, "sourceFile");
			// A null file name is turned into an empty string, so FileName is never null after
			// this method.
			if (Properties.FileName == null)
				Properties.FileName = String.Empty;
			Properties.IsDelimeted = Importer.GetOnOffValue(reader, "delimited", true);
			// Separators fall back to '.' and ',' when the attribute is absent or empty.
			Properties.DecimalSeparator = GetSeparatorChar(reader, "decimal", '.');
			Properties.ThousandsSeparator = GetSeparatorChar(reader, "thousands", ',');
			Properties.TabDelimeter = Importer.GetOnOffValue(reader, "tab", true);
			Properties.SpaceDelimeter = Importer.GetOnOffValue(reader, "space", false);
			Properties.CommaDelimeter = Importer.GetOnOffValue(reader, "comma", false);
			Properties.SemiColon = Importer.GetOnOffValue(reader, "semicolon", false);
			Properties.ConsecutiveDelimeters = Importer.GetOnOffValue(reader, "consecutive", false);
			Properties.CommaDelimeter = Importer.GetOnOffValue(reader, "comma", false);
			Properties.StringQualifier = Importer.GetWpEnumValue<TextImportationStringQualifier>(reader, "qualifier", QualifierTable.Value, TextImportationStringQualifier.DoubleQuote);
			// '\0' serves as the "no custom delimiter" marker. An absent or empty delimiter leaves
			// CustomDelimeter false, while delimiter="|" sets it true with CustomDelimeterChar
			// 124.
			char delimeter = GetSeparatorChar(reader, "delimiter", '\0');
			if (delimeter == 0)
				Properties.CustomDelimeter = false;
			else {
				Properties.CustomDelimeter = true;
				Properties.CustomDelimeterChar = (short)delimeter;
			}
		}
		/// <summary>
		/// Returns the single character of the attribute, or defaultSep when it is missing or
		/// empty. Text longer than one character is reported through ThrowInvalidFile, and
		/// defaultSep is returned after that call.
		/// </summary>
		char GetSeparatorChar(XmlReader reader, string attribute, char defaultSep) {
			string separator = Importer.GetWpSTXStringDecodeXmlChars(reader, attribute);
			if (separator != null && separator.Length > 0) {
				if (separator.Length > 1) {
					Importer.ThrowInvalidFile("Invalid decimal separator in Connection Text Properties!");
					return defaultSep;
				}
				else
					return separator.ToCharArray()[0];
			}
			else
				return defaultSep;
		}
	}
	#endregion
}
