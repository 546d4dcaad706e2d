/*
 * Parses one ext element of a future metadata block. The uri attribute is stored when the element
 * opens. A dynamicArrayProperties child gets a new DynamicArrayProperties, which is attached to
 * the extension and filled by DynamicArrayPropertiesDestination. Any child for which the base
 * returns no destination is kept whole as outer XML in FuturePropertiesCollection, so that content
 * is retained as text rather than dropped. The handler table is static and shared.
 */
using System;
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
	public class FutureMetadataExtensionDestination : ElementDestination<SpreadsheetMLBaseImporter>
	{
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;

		readonly FutureMetadataExtension futureMetadataExtension;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			/* Sample XML
			 * <futureMetadata name=”XLDAPR” count="1">
			 * <bk>
			 *	    <extLst>
			 *		    <ext uri = ”{bdbb8cdc-fa1e-496e-a857-3c3f30c029c3}” >
			 *			    <dynamicArrayProperties fDynamic = ”1” / >
			 *		    </ext>
			 *	    </extLst>
			 * </bk >
			 * </futureMetadata>
			 */
			table.Add("dynamicArrayProperties", OnDynamicArrayProperties);
			return table;
		}
		static Destination OnDynamicArrayProperties(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			// The cast needs this destination to be on top of the importer's destination stack
			// when the child is dispatched.
			FutureMetadataExtension parent = GetThis(importer).futureMetadataExtension;
			DynamicArrayProperties properties = new DynamicArrayProperties();
			// This is an assignment. A second dynamicArrayProperties child replaces the first.
			parent.DynamicArrayProperties = properties;
			return new DynamicArrayPropertiesDestination(importer, properties);
		}
		static FutureMetadataExtensionDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (FutureMetadataExtensionDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public FutureMetadataExtensionDestination(SpreadsheetMLBaseImporter importer, FutureMetadataExtension futureMetadataExtension) : base(importer)
		{
			this.futureMetadataExtension = futureMetadataExtension;
		}

		public override void ProcessElementOpen(XmlReader reader)
		{
			base.ProcessElementOpen(reader);
			// XmlReader.GetAttribute returns null when uri is absent, so Uri can be null.
			futureMetadataExtension.Uri = reader.GetAttribute("uri");
		}

		protected override Destination ProcessCurrentElement(XmlReader reader)
		{
			// The registered handlers are tried first. The raw-XML capture below runs only when
			// the base yields null.
			Destination result = base.ProcessCurrentElement(reader);
			if (result != null)
				return result;
			else
			{
				XmlReader subtreeReader = reader.ReadSubtree();
				// Read moves the subtree reader onto the child element itself, so the stored
				// string includes the element's own tags.
				subtreeReader.Read();
				// One string is added per unclaimed child, in document order. Duplicates are all
				// kept.
				futureMetadataExtension.FuturePropertiesCollection.Add(subtreeReader.ReadOuterXml());
				return null;
			}
		}
		static FutureMetadataExtensionDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
