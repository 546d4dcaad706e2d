/*
 * Reads a metadata container element, such as valueMetadata or cellMetadata, in which each bk
 * child becomes a MetadataBlock. Each block is appended, in document order, to the
 * BlockContainsMetadata the caller supplies, and is then filled by MetadataBlockDestination. The
 * handler table is built once in the static constructor and shared by every instance. The static
 * handlers reach the current instance through the importer's destination stack.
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
	public class BlockContainsDestination : ElementDestination<SpreadsheetMLBaseImporter>
	{
		/* The array defines the bk(abbr for block) is definied to record how the result cells
		 * identify a value metadata.
		 * Sample XML:
		 *  <xlrd:valueMetadata count=”1”>
		 *	    <bk>
		 *		    <rc t=”1" v=”0” />
		 *	    </bk>
		 * </xlrd:valueMetadata>
		 */
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;

		/// <summary>
		/// Owned by the caller. This destination only appends blocks to it.
		/// </summary>
		readonly BlockContainsMetadata blockContainsMetadata;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();

			table.Add("bk", OnBlockContent);
			return table;
		}
		static Destination OnBlockContent(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			// GetThis casts the top of the importer's destination stack, so this handler needs
			// this destination to be on top when a bk child is dispatched.
			BlockContainsMetadata parent = GetThis(importer).blockContainsMetadata;
			MetadataBlock valueMetadata = new MetadataBlock();
			// The block is added while still empty, before its rc children are read, so blocks
			// keep document order.
			parent.Add(valueMetadata);
			return new MetadataBlockDestination(importer, valueMetadata);
		}

		static BlockContainsDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (BlockContainsDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public BlockContainsDestination(SpreadsheetMLBaseImporter importer, BlockContainsMetadata blockContainsMetadata) : base(importer)
		{
			this.blockContainsMetadata = blockContainsMetadata;
		}

        static BlockContainsDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
