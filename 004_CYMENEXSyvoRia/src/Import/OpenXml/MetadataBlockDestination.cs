/*
 * Handles a bk block in cell or value metadata. Each rc child yields a MetadataRecord, which is
 * appended to the block and passed to MetadataRecordDestination. That destination fills the
 * record's type index and value index from the t and v attributes. The handler table is static and
 * shared. The current block is found through the importer's destination stack.
 */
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
	public class MetadataBlockDestination : ElementDestination<SpreadsheetMLBaseImporter>
	{
		/* The array defines the bk(abbr for block) is definied to record how the result cells
		 * identify a value metadata.
		 * Sample XML:
		 *	<bk> <rc t=”1" v=”0” /> </bk>
		 */
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;

		/// <summary>
		/// The block that BlockContainsDestination created and already added to its container.
		/// </summary>
		readonly MetadataBlock block;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();

			table.Add("rc", OnMetadataRecord);
			return table;
		}
		static Destination OnMetadataRecord(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			// The cast needs this destination to be on top of the importer's stack when rc is
			// dispatched.
			MetadataBlock parent = GetThis(importer).block;
			MetadataRecord record = new MetadataRecord();
			// The record is appended before its attributes are read, so records keep document
			// order.
			parent.Add(record);
			return new MetadataRecordDestination(importer, record);
		}

		static MetadataBlockDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (MetadataBlockDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public MetadataBlockDestination(SpreadsheetMLBaseImporter importer, MetadataBlock block) : base(importer)
		{
			this.block = block;
		}

        static MetadataBlockDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
