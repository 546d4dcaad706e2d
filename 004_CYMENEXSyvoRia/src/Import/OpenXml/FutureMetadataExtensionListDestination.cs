/*
 * Reads an extLst inside a future metadata block. Each ext child becomes a
 * FutureMetadataExtension, which is appended to the list handed in by
 * FutureMetadataBlockDestination and then filled by FutureMetadataExtensionDestination. The
 * handler table is created once in the static constructor and shared. The handler finds the
 * current list through the importer's destination stack.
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
	public class FutureMetadataExtensionListDestination : ElementDestination<SpreadsheetMLBaseImporter>
	{
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;

		/// <summary>
		/// This list is already attached to its block, so extensions appended here show up on the
		/// block.
		/// </summary>
		readonly FutureMetadataExtensionList extensionList;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("ext", OnExtension);
			return table;
		}
		static Destination OnExtension(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			// The cast needs this destination to be on top of the importer's stack when an ext
			// child arrives.
			FutureMetadataExtensionListDestination destination = GetThis(importer);
			FutureMetadataExtension extension = new FutureMetadataExtension();
			// The extension is appended before its uri and children are read, so the list keeps
			// document order even if parsing later fails.
			destination.extensionList.Add(extension);
			return new FutureMetadataExtensionDestination(importer, extension);
		}
		static FutureMetadataExtensionListDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (FutureMetadataExtensionListDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public FutureMetadataExtensionListDestination(SpreadsheetMLBaseImporter importer, FutureMetadataExtensionList extensionList) : base(importer)
		{
			this.extensionList = extensionList;
		}

		static FutureMetadataExtensionListDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
