/*
 * Dispatches the children of a metadata element onto a Metadata object. cellMetadata and
 * valueMetadata share BlockContainsDestination but fill different collections of that object.
 * metadataTypes goes to MetadataTypesDestination. metadataStrings, mdxMetadata and extLst are not
 * parsed; each is stored as its full outer XML string. Each futureMetadata becomes a
 * FutureMetadata, which is appended to FutureMetadataCollection and parsed by
 * FutureMetadataDestination. Handlers are static and shared, and they reach the current instance
 * through the importer's destination stack.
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
	public class MetadataDestination : ElementDestination<SpreadsheetMLBaseImporter>
	{
		/* Sample XML
		 *<xlrd:metadata>
			    <xlrd:metadataStrings count=”1” xlrd:uniqueCount=”1”>
				    <xlrd:s v=”ThisWorkbookDataModel” />
			    </xlrd:metadataStrings>
			    <xlrd:valueMetadata count=”1”>
				    <bk>
					    <rc t=”1" v=”0” />
				    </bk>
			    </xlrd:valueMetadata>
			    <xlrd:mdxMetadata count=”2” xlrd:uniqueCount=”2”>
				    <xlrd:t i=”0”>
					    <xlrd:mp  t=”8” mt=”96"/>
					    <xlrd:nvb v=”1”/>
				    </xlrd:t>
				    <xlrd:t i=”1”>
					    <xlrd:ms ns=”0” n=”0"/>
				    </xlrd:t>
			    </xlrd:mdxMetadata>
		    </xlrd:metadata>
		 */
		private static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable;
		/// <summary>
		/// Holds the collections and raw-XML properties that the handlers below fill. This
		/// destination never replaces the object.
		/// </summary>
		readonly Metadata metadata;

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateHandlerTable()
		{
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();

			table.Add("cellMetadata", OnCellMetadata);
			table.Add("valueMetadata", OnValueMetadata);
			table.Add("metadataTypes", OnMetadataTypes);
			table.Add("metadataStrings", OnMetadataStrings);
			table.Add("mdxMetadata", OnMdxMetadata);
			table.Add("extLst", OnFutureFeatureDataStorageArea);
			table.Add("futureMetadata", OnFutureMetadata);

			return table;
		}
		static Destination OnValueMetadata(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			// This passes the existing ValueMetadata collection rather than a new one, so blocks
			// accumulate on the Metadata object.
			return new BlockContainsDestination(importer, destination.metadata.ValueMetadata);
		}
		static Destination OnCellMetadata(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			// The same destination type as valueMetadata, aimed at the CellMetadata collection
			// instead.
			return new BlockContainsDestination(importer, destination.metadata.CellMetadata);
		}
		static Destination OnMetadataTypes(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			return new MetadataTypesDestination(importer, destination.metadata.MetadataTypes);
		}
		static Destination OnMetadataStrings(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			// The element is captured as text. A repeated metadataStrings element overwrites the
			// earlier string.
			destination.metadata.MetadataStringsXml = ReadNextElement(reader);
			// No child destination is returned, since ReadNextElement has already read through the
			// element's content.
			return null;
		}
		static Destination OnMdxMetadata(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			destination.metadata.MdxMetadataXml = ReadNextElement(reader);
			return null;
		}
		static Destination OnFutureFeatureDataStorageArea(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			// The top-level extLst is kept whole as a string, like the other raw-XML sections.
			destination.metadata.FutureFeatureDataStorageAreaXml = ReadNextElement(reader);
			return null;
		}
		static Destination OnFutureMetadata(SpreadsheetMLBaseImporter importer, XmlReader reader)
		{
			MetadataDestination destination = GetThis(importer);
			FutureMetadata futureMetadata = new FutureMetadata();
			// The FutureMetadata is added before its name and blocks are read, so the collection
			// keeps document order.
			destination.metadata.FutureMetadataCollection.Add(futureMetadata);
			return new FutureMetadataDestination(importer, futureMetadata);
		}
		/// <summary>
		/// For an input such as &lt;mdxMetadata count="2"&gt;…&lt;/mdxMetadata&gt;, the first Read
		/// moves the subtree reader from its initial state onto mdxMetadata. ReadOuterXml then
		/// returns that whole element, opening and closing tags included.
		/// </summary>
		static string ReadNextElement(XmlReader reader)
		{
			XmlReader subtreeReader = reader.ReadSubtree();
			subtreeReader.Read();
			return subtreeReader.ReadOuterXml();
		}
		/// <summary>
		/// The cast needs this destination to be on top of the importer's destination stack when a
		/// handler runs.
		/// </summary>
		static MetadataDestination GetThis(SpreadsheetMLBaseImporter importer)
		{
			return (MetadataDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public MetadataDestination(SpreadsheetMLBaseImporter importer, Metadata metadata) : base(importer)
		{
			this.metadata = metadata;
		}

        static MetadataDestination()
		{
			handlerTable = CreateHandlerTable();
		}
	}
}
