/*
 * Gives an altChunk properties element a destination that reads nothing from it. Its handler table
 * has no entries, and its open and close hooks do nothing with the element or its attributes.
 */
using System.Xml;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Printing.Preview;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Export;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Printing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Data;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.AutoCorrect;
using CYMENEX.Office.AutoCorrect.Implementation;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting.Implementation;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class AltChunkPropertiesDestination : ElementDestination {
		/// <summary>
		/// Builds an empty table once and keeps it in a static field that every instance shares, so
		/// any handler added here applies to all altChunk properties elements.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			return table;
		}
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public AltChunkPropertiesDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
		}
		public override void ProcessElementClose(XmlReader reader) {
		}
	}
}
