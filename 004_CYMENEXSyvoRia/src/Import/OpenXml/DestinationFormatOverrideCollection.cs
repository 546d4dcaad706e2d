/*
 * Reads a collection of chart format overrides and each override inside it. The collection
 * destination answers every fmtOvr child in three steps: it creates a FormatOverride owned by the
 * collection's parent, adds it, and returns a DestinationFormatOverride for it. That destination
 * stores the override's non-negative idx on open. It reads its spPr child into the override's
 * shape properties through the Office shape-properties destination.
 */
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DestinationFormatOverrideCollection
	public class DestinationFormatOverrideCollection : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly FormatOverrideCollection collection;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("fmtOvr", new ElementHandler<SpreadsheetMLBaseImporter>(OnFormatOverride));
			return result;
		}
		/// <summary>
		/// AddNewItem calls this before the new DestinationFormatOverride is constructed, so the
		/// current destination is still this collection and the cast holds.
		/// </summary>
		static DestinationFormatOverrideCollection GetThis(SpreadsheetMLBaseImporter importer) {
			return (DestinationFormatOverrideCollection)importer.PeekDestination();
		}
		public DestinationFormatOverrideCollection(SpreadsheetMLBaseImporter importer, FormatOverrideCollection collection)
			: base(importer) {
			this.collection = collection;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnFormatOverride(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new DestinationFormatOverride(importer, AddNewItem(importer));
		}
		/// <summary>
		/// The item is added before its element is parsed, so it is already in the collection when
		/// its idx and spPr are read.
		/// </summary>
		static FormatOverride AddNewItem(SpreadsheetMLBaseImporter importer) {
			FormatOverrideCollection collection = GetThis(importer).collection;
			FormatOverride result = new FormatOverride(collection.Parent);
			collection.AddCore(result);
			return result;
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
	#region DestinationFormatOverride
	public class DestinationFormatOverride : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly FormatOverride formatOverride;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("spPr", new ElementHandler<SpreadsheetMLBaseImporter>(OnShapeProperties));
			return result;
		}
		static DestinationFormatOverride GetThis(SpreadsheetMLBaseImporter importer) {
			return (DestinationFormatOverride)importer.PeekDestination();
		}
		public DestinationFormatOverride(SpreadsheetMLBaseImporter importer, FormatOverride formatOverride)
			: base(importer) {
			this.formatOverride = formatOverride;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// This uses the general Office ShapePropertiesDestination, whereas data points use
			// ChartShapePropertiesDestination.
			return new Office.Import.OpenXml.ShapePropertiesDestination(importer, GetThis(importer).formatOverride.ShapeProperties);
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			// idx must be non-negative. For example, idx="3" is stored as 3, while -1 is rejected
			// through ThrowInvalidFile.
			int index = Importer.GetWpSTIntegerValue(reader, "idx");
			if (index < 0) Importer.ThrowInvalidFile();
			formatOverride.SetIdxCore(index);
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
