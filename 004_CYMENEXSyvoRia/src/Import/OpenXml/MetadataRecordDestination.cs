using System.Drawing;
using System.Xml;
using Collections = System.Collections;
using CYMENEX.Office.OpenXml;
using SpreadsheetCommandId = CYMENEX.SyvoRia.Commands.SpreadsheetCommandId;
using OpenXmlReader = System.Xml.XmlDictionaryReader;
using CYMENEX.Office;
using CYMENEX.Office.Import.UI;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Import.Services;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.UI;
using CYMENEX.SyvoRia.Internal.OpenXmlSerializing;
using ModelShape = CYMENEX.SyvoRia.Model.Shape;
using ModelColor = CYMENEX.SyvoRia.Model.Color;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
	/// <summary>
	/// Leaf destination for one rc record: t is the metadata type index and v is the value index
	/// within that type.
	/// </summary>
	public class MetadataRecordDestination : LeafElementDestination<SpreadsheetMLBaseImporter>
	{
		/* The array defines the bk(abbr for block) is definied to record how the result cells
		 * identify a value metadata.
		 * Sample XML:
		 *	<bk> <rc t=”1" v=”0” /> </bk>
		 */
		readonly MetadataRecord record;

		public MetadataRecordDestination(SpreadsheetMLBaseImporter importer, MetadataRecord record) : base(importer)
		{
			this.record = record;
		}

		public override void ProcessElementOpen(XmlReader reader)
		{
			base.ProcessElementOpen(reader);
			// Both indexes are stored as read; they are not checked here against the types or
			// values that were loaded.
			record.TypeIndex = Importer.GetWpSTIntegerValue(reader, "t");
			record.ValueIndex = Importer.GetWpSTIntegerValue(reader, "v");
		}

	}
}
