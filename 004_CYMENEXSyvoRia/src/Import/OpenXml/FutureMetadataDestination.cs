/*
 * Parses a futureMetadata element. Its name attribute is stored when the element opens. Each bk
 * child becomes a FutureMetadataBlock, which is appended to the FutureMetadata and parsed by
 * FutureMetadataBlockDestination. An extLst at this level is not parsed into objects; its full
 * markup is kept as a string. The static handler table is shared, and handlers locate the current
 * instance through the importer's destination stack.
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
	public class FutureMetadataDestination : ElementDestination<SpreadsheetMLBaseImporter>
	{
		/* Sample XML
		 * <futureMetadata name = ”XLDAPR” count=”1”>
		 *      < bk >
		 *          <extLst>
		 *	            <ext uri = ”{bdbb8cdc-fa1e-496e-a857-3c3f30c029c3}” >
		 *		            <dynamicArrayProperties fDynamic = ”1” / >
		 *	            </ext>
		 *          </extLst>
		 *      </bk>
		 * </futureMetadata>
		 */
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;

		readonly FutureMetadata futureMetadata;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();

			table.Add("extLst", OnExtensionList);
			table.Add("bk", OnBlock);
			return table;
		}
		static Destination OnBlock(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			// The block is appended before its children are read, so blocks keep document order.
			FutureMetadataBlock futureMetadata = new FutureMetadataBlock();
			FutureMetadata parent = GetThis(importer).futureMetadata;
			parent.Add(futureMetadata);
			return new FutureMetadataBlockDestination(importer, futureMetadata);
		}
		static Destination OnExtensionList(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			FutureMetadataDestination destination = GetThis(importer);
			// A subtree reader starts before the current node. The single Read moves it onto
			// extLst itself, so ReadOuterXml returns the whole element, including its own tags and
			// attributes.
			XmlReader subtreeReader = reader.ReadSubtree();
			subtreeReader.Read();
			// This is stored as one string. A second extLst would overwrite the first.
			destination.futureMetadata.FutureFeatureDataStorageAreaXml = subtreeReader.ReadOuterXml();
			// No child destination is returned, because the subtree reader has already read
			// through the extLst content.
			return null;
		}
		static FutureMetadataDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (FutureMetadataDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public FutureMetadataDestination(SpreadsheetMLBaseImporter importer, FutureMetadata futureMetadata) : base(importer)
		{
			this.futureMetadata = futureMetadata;
		}

		public override void ProcessElementOpen(XmlReader reader)
		{
			base.ProcessElementOpen(reader);
			// The name attribute is read on open, so it is set before any bk child is handled.
			futureMetadata.Name = Importer.GetWpSTXString(reader, "name");
		}
		static FutureMetadataDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
