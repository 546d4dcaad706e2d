/*
 * Reads and writes the binary record that holds the XML mapping properties of one table column,
 * opened by BrtBeginListXmlCPr and closed by BrtEndListXmlCPr. Its layout is a 4-byte map id, a
 * flag byte whose bit value 2 is CanBeSingle, three reserved bytes, a 4-byte XML data type code
 * and a wide-string xpath. On read the code is turned into its XML Schema type name and the
 * properties are attached to the content builder's active table column, so the column record must
 * already have made a column active. On write the name is turned back into a code. Both lookup
 * tables are built lazily from the same source dictionary.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbBeginListXMLCPrCommand
	public class XlsbBeginListXMLCPrCommand : XlsbBeginCommand {
		#region Static Members
		static readonly LazyDictionary<XlsbXmlDataType, string> XmlDataTypeToStringTable = new LazyDictionary<XlsbXmlDataType, string>(CreateXmlDataTypeToStringTable);
		/// <summary>
		/// The reverse table is built from a second, fresh copy of the forward dictionary, so the
		/// two tables never share an instance.
		/// </summary>
		static readonly LazyDictionary<string, XlsbXmlDataType> StringToXmlDataTypeTable = new LazyDictionary<string, XlsbXmlDataType>(() => DictionaryUtils.CreateBackTranslationTable(CreateXmlDataTypeToStringTable()));
		static Dictionary<XlsbXmlDataType, string> CreateXmlDataTypeToStringTable() {
			return new Dictionary<XlsbXmlDataType, string>
			{
				{ XlsbXmlDataType.STRING, "string"},
				{ XlsbXmlDataType.NORMALIZEDSTRING, "normalizedString"},
				{ XlsbXmlDataType.TOKEN, "token"},
				{ XlsbXmlDataType.BYTE, "byte"},
				{ XlsbXmlDataType.UNSIGNEDBYTE, "unsignedByte"},
				{ XlsbXmlDataType.BASE64BINARY, "base64Binary"},
				{ XlsbXmlDataType.HEXBINARY, "hexBinary"},
				{ XlsbXmlDataType.INTEGER, "integer"},
				{ XlsbXmlDataType.POSITIVEINTEGER, "positiveInteger"},
				{ XlsbXmlDataType.NEGATIVEINTEGER, "negativeInteger"},
				{ XlsbXmlDataType.NONPOSITIVEINTEGER, "nonPositiveInteger"},
				{ XlsbXmlDataType.NONNEGATIVEINTEGER, "nonNegativeInteger"},
				{ XlsbXmlDataType.INT, "int"},
				{ XlsbXmlDataType.UNSIGNEDINT, "unsignedInt"},
				{ XlsbXmlDataType.LONG, "long"},
				{ XlsbXmlDataType.UNSIGNEDLONG, "unsignedLong"},
				{ XlsbXmlDataType.SHORT, "short"},
				{ XlsbXmlDataType.UNSIGNEDSHORT, "unsignedShort"},
				{ XlsbXmlDataType.DECIMAL, "decimal"},
				{ XlsbXmlDataType.FLOAT, "float"},
				{ XlsbXmlDataType.DOUBLE, "double"},
				{ XlsbXmlDataType.BOOLEAN, "boolean"},
				{ XlsbXmlDataType.TIME, "time"},
				{ XlsbXmlDataType.DATETIME, "dateTime"},
				{ XlsbXmlDataType.DURATION, "duration"},
				{ XlsbXmlDataType.DATE, "date"},
				{ XlsbXmlDataType.MONTH, "gMonth"},
				{ XlsbXmlDataType.YEAR, "gYear"},
				{ XlsbXmlDataType.YEARMONTH, "gYearMonth"},
				{ XlsbXmlDataType.DAY, "gDay"},
				{ XlsbXmlDataType.MONTHDAY, "gMonthDay"},
				{ XlsbXmlDataType.NAME, "Name"},
				{ XlsbXmlDataType.QNAME, "QName"},
				{ XlsbXmlDataType.NCNAME, "NCName"},
				{ XlsbXmlDataType.ANYURI, "anyURI"},
				{ XlsbXmlDataType.LANGUAGE, "language"},
				{ XlsbXmlDataType.ID, "ID"},
				{ XlsbXmlDataType.IDREF, "IDREF"},
				{ XlsbXmlDataType.IDREFS, "IDREFS"},
				{ XlsbXmlDataType.ENTITY, "ENTITY"},
				{ XlsbXmlDataType.ENTITIES, "ENTITIES"},
				{ XlsbXmlDataType.NOTATION, "NOTATION"},
				{ XlsbXmlDataType.NMTOKEN, "NMTOKEN"},
				{ XlsbXmlDataType.NMTOKENS, "NMTOKENS"},
				{ XlsbXmlDataType.ANYTYPE, "anyType"},
			};
		}
		/// <summary>
		/// A code missing from the table falls back to the name stored for ANYTYPE, "anyType".
		/// </summary>
		static string ConvertXmlDataTypeToString(XlsbXmlDataType value) {
			Dictionary<XlsbXmlDataType, string> table = XmlDataTypeToStringTable.Value;
			string result;
			if (table.TryGetValue(value, out result))
				return result;
			return table[XlsbXmlDataType.ANYTYPE];
		}
		/// <summary>
		/// A name the reverse table does not know is written as ANYTYPE.
		/// </summary>
		static XlsbXmlDataType ConvertStringToXmlDataType(string value) {
			XlsbXmlDataType result;
			if (StringToXmlDataTypeTable.Value.TryGetValue(value, out result))
				return result;
			return XlsbXmlDataType.ANYTYPE;
		}
		#endregion
		#region Properties
		/// <summary>
		/// The same instance is handed to the active column in ReadCore, which is why GetInstance
		/// replaces it before each record is read.
		/// </summary>
		public XmlColumnProperties XmlColumnProperties { get; set; } = new XmlColumnProperties();
		/// <summary>
		/// Rebuilt on each access from the current Xpath, so GetSize and WriteCore always measure
		/// and write the same string.
		/// </summary>
		XLWideString Xpath { get { return new XLWideString(XmlColumnProperties.Xpath); } }
		#endregion

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtEndListXmlCPr, typeof(XlsbEndCommand)));
			return factory;
		}
		#region Overrides of AbstractXlsbCommand
		public override IXlsbCommand GetInstance() {
			// A fresh properties object keeps the column filled by the previous record from
			// sharing this record's values.
			this.XmlColumnProperties = new XmlColumnProperties();
			return this;
		}
		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			XmlColumnProperties.MapId = reader.ReadInt32();
			// Only bit value 2 of the flag byte is read; the other bits are ignored.
			XmlColumnProperties.CanBeSingle = (reader.ReadByte() & 2) > 0;
			// Skips the three reserved bytes that follow the flag byte.
			reader.Seek(3, System.IO.SeekOrigin.Current);
			XmlColumnProperties.XmlDataType = ConvertXmlDataTypeToString((XlsbXmlDataType)reader.ReadInt32());
			XmlColumnProperties.Xpath = XLWideString.FromStream(reader).Value;
			// Relies on XlsbListColumnCommand.Initialize having set ActiveTableColumn before this
			// nested record is read.
			contentBuilder.ActiveTableColumn.XmlProperties = XmlColumnProperties;
		}
		protected override void WriteCore(System.IO.BinaryWriter writer) {
			writer.Write(XmlColumnProperties.MapId);
			byte bits = 0;
			if (XmlColumnProperties.CanBeSingle)
				bits |= 2;
			writer.Write(bits);
			// Three zero bytes fill the reserved space that ReadCore skips.
			writer.Write(new byte[3]);
			writer.Write((int)ConvertStringToXmlDataType(XmlColumnProperties.XmlDataType));
			Xpath.Write(writer);
		}
		/// <summary>
		/// 12 fixed bytes are 4 for the map id, 1 flag byte, 3 reserved bytes and 4 for the data
		/// type code, plus whatever the xpath string takes.
		/// </summary>
		protected override int GetSize() {
			return 12 + Xpath.Size;
		}
		#endregion
	}
	#endregion
}
