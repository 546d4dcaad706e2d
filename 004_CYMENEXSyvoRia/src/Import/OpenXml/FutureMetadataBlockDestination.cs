/*
 * Handles one bk element inside futureMetadata. Its only registered child, extLst, gets a fresh
 * FutureMetadataExtensionList. That list is attached to the block and parsed by
 * FutureMetadataExtensionListDestination, which adds one extension per ext child. The handler
 * table is static and shared. The handler finds the current block through the importer's
 * destination stack.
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
	public class FutureMetadataBlockDestination : ElementDestination<SpreadsheetMLBaseImporter>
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

		/// <summary>
		/// The block that FutureMetadataDestination created and already appended to its
		/// FutureMetadata.
		/// </summary>
		readonly FutureMetadataBlock futureMetadataBlock;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();

			table.Add("extLst", OnExtensionList);
			return table;
		}
		static Destination OnExtensionList(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			// The cast needs this destination to be on top of the importer's stack when extLst is
			// dispatched.
			FutureMetadataBlockDestination destination = GetThis(importer);
			FutureMetadataExtensionList extensions = new FutureMetadataExtensionList();
			// This is an assignment, not an append. If a bk holds two extLst elements, the second
			// list replaces the first on the block.
			destination.futureMetadataBlock.FutureMetadataExtensions = extensions;
			// The list is attached before its ext children are parsed, so it holds them in
			// document order.
			return new FutureMetadataExtensionListDestination(importer, extensions);
		}
		static FutureMetadataBlockDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (FutureMetadataBlockDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public FutureMetadataBlockDestination(SpreadsheetMLBaseImporter importer, FutureMetadataBlock futureMetadataBlock) : base(importer)
		{
			this.futureMetadataBlock = futureMetadataBlock;
		}

		static FutureMetadataBlockDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
