/*
 * Reads a drawing's non-visual properties: name, id, description, hidden flag and title from
 * attributes, plus hyperlink and extension children. Empty or missing string attributes leave the
 * existing values in place. Each hyperlink child gets a new HyperlinkProperties tied to the
 * importer's piece table. That object is attached to the container before a destination is
 * returned to fill it. The extension list routes an extension named decorative to
 * DecorativeDestination, which sets the Decorative flag from its val attribute. All other
 * extensions go to an EmptyDestination and are ignored.
 */
using System;
using System.Globalization;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingNonVisualPropertiesDestination
	public class DrawingNonVisualPropertiesDestination : ElementDestination {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("hlinkClick", new ElementHandler(OnHyperlinkClick));
			result.Add("hlinkHover", new ElementHandler(OnHyperlinkHover));
			result.Add("extLst", new ElementHandler(OnExtensionList));
			return result;
		}
		static DrawingNonVisualPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingNonVisualPropertiesDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		/// <summary>
		/// The new properties are attached before the child is read, so a click hyperlink exists on
		/// the container even if its element carries nothing. A second hlinkClick replaces the
		/// first.
		/// </summary>
		static Destination OnHyperlinkClick(WordProcessingMLBaseImporter importer, XmlReader reader) {
			HyperlinkProperties properties = new HyperlinkProperties(importer.PieceTable);
			NonVisualDrawingObjectProperties container = GetThis(importer).NonVisualDrawingObjectProperties;
			container.ClickHyperlink = properties;
			return new HyperlinkPropertiesDestination(importer, properties);
		}
		/// <summary>
		/// Same as the click handler, but the object is stored as HoverHyperlink.
		/// </summary>
		static Destination OnHyperlinkHover(WordProcessingMLBaseImporter importer, XmlReader reader) {
			HyperlinkProperties properties = new HyperlinkProperties(importer.PieceTable);
			NonVisualDrawingObjectProperties container = GetThis(importer).NonVisualDrawingObjectProperties;
			container.HoverHyperlink = properties;
			return new HyperlinkPropertiesDestination(importer, properties);
		}
		/// <summary>
		/// Passes on this element's properties object so the decorative extension can set its flag.
		/// </summary>
		static Destination OnExtensionList(WordProcessingMLBaseImporter importer, XmlReader reader) { 
			NonVisualDrawingObjectProperties container = GetThis(importer).NonVisualDrawingObjectProperties;
			return new NonVisualDrawingObjectPropertiesExtensionListDestination(importer, container);
		}
		#endregion
		readonly NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties;
		public DrawingNonVisualPropertiesDestination(WordProcessingMLBaseImporter importer, NonVisualDrawingObjectProperties nonVisualDrawingObjectProperties)
			: base(importer) {
			Guard.ArgumentNotNull(nonVisualDrawingObjectProperties, "nonVisualDrawingObjectProperties");
			this.nonVisualDrawingObjectProperties = nonVisualDrawingObjectProperties;
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected NonVisualDrawingObjectProperties NonVisualDrawingObjectProperties { get { return nonVisualDrawingObjectProperties; } }
		#endregion
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string name = reader.GetAttribute("name");
			if (!String.IsNullOrEmpty(name))
				nonVisualDrawingObjectProperties.Name = name;
			string id = reader.GetAttribute("id");
			// A missing or empty id leaves Id unchanged; only non-empty text is parsed as an
			// integer.
			if (!String.IsNullOrEmpty(id))
				nonVisualDrawingObjectProperties.Id = Importer.GetIntegerValue(id, NumberStyles.Integer, Int32.MinValue);
			string description = reader.GetAttribute("descr");
			if (!String.IsNullOrEmpty(description))
				nonVisualDrawingObjectProperties.Description = description;
			// Raised only to true; a false or missing hidden attribute leaves the current value.
			if (Importer.GetOnOffValue(reader, "hidden", false))
				nonVisualDrawingObjectProperties.Hidden = true;
			string title = reader.GetAttribute("title");
			if (!String.IsNullOrEmpty(title))
				nonVisualDrawingObjectProperties.Title = title;
		}
	}
	#endregion
	#region NonVisualDrawingObjectPropertiesExtensionListDestination
	public class NonVisualDrawingObjectPropertiesExtensionListDestination : ExtensionListDestination {
		#region Fields
		readonly NonVisualDrawingObjectProperties drawingObjectProperties;
		#endregion
		public NonVisualDrawingObjectPropertiesExtensionListDestination(DestinationAndXmlBasedImporter importer, NonVisualDrawingObjectProperties drawingObjectProperties)
			: base(importer) {
			this.drawingObjectProperties = drawingObjectProperties;
		}
		public override Destination ProcessCurrentExtension(string localName, string uri) {
			// The base constructor accepts the broader importer type, but this cast throws
			// InvalidCastException unless the importer is a WordProcessingMLBaseImporter.
			WordProcessingMLBaseImporter wordProcessingMLBaseImporter = (WordProcessingMLBaseImporter)Importer;
			// Only the local name is compared and uri is not checked, so any extension element
			// named decorative is read.
			if(localName == "decorative") 
				return new DecorativeDestination(wordProcessingMLBaseImporter, drawingObjectProperties);
			return new EmptyDestination<DestinationAndXmlBasedImporter>(wordProcessingMLBaseImporter);
		}
	}
	#endregion
	#region DecorativeDestination
	public class DecorativeDestination : LeafElementDestination {
		#region Fields
		readonly NonVisualDrawingObjectProperties drawingObjectProperties;
		#endregion
		public DecorativeDestination(WordProcessingMLBaseImporter importer, NonVisualDrawingObjectProperties drawingObjectProperties)
			: base(importer) {
			this.drawingObjectProperties = drawingObjectProperties;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// Assigned directly, so this can set the flag back to false. A missing val gives
			// false.
			drawingObjectProperties.Decorative = Importer.GetOnOffValue(reader, "val", false);
		}
	}
	#endregion
}
