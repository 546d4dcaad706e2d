/*
 * Reads the horizontal and vertical position elements of an anchored drawing. When an element
 * opens, its relativeFrom attribute sets the axis's position type, which defaults to Page if the
 * attribute is absent. Each class has its own static handler table that sends posOffset, the
 * percent offset element and align to leaf destinations. Those leaves write into the same
 * container properties object the anchor passed in. The handlers find their owning instance by
 * peeking the importer's destination stack, so they only work while that instance is on top.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorHorizontalPositionDestination
	/// <summary>
	/// Used by the anchor only when simple positioning is off; otherwise an EmptyDestination takes
	/// its place.
	/// </summary>
	public class DrawingAnchorHorizontalPositionDestination : ElementDestination {
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected DrawingObjectContainerProperties DrawingObjectContainerProperties { get { return drawingObjectContainerProperties; } }
		#endregion
		#region Static Members
		/// <summary>
		/// One table serves every instance. posOffset and align are matched by their plain names,
		/// while the percent element uses its horizontal-specific name.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("posOffset", new ElementHandler(OnPositionOffset));
			result.Add("pctPosHOffset", new ElementHandler(OnPositionPercentOffset));
			result.Add("align", new ElementHandler(OnHorizontalAlignment));
			return result;
		}
		/// <summary>
		/// The cast throws InvalidCastException if something other than this destination is on top
		/// of the stack when a child handler runs.
		/// </summary>
		static DrawingAnchorHorizontalPositionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingAnchorHorizontalPositionDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		#endregion
		/// <summary>
		/// The properties object supplied by the anchor. The leaf destinations created below write
		/// into this same object.
		/// </summary>
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingAnchorHorizontalPositionDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The name-to-enum mapping comes from the exporter's table, so import and export read
			// and write the same strings. A missing relativeFrom yields Page.
			DrawingObjectHorizontalPositionType relativeFrom = Importer.GetEnumValue<DrawingObjectHorizontalPositionType>(reader, "relativeFrom", WordProcessingMLBaseExporter.drawingObjectHorizontalPositionTypeTable, DrawingObjectHorizontalPositionType.Page);
			// Assigns only when the value differs, so an unchanged type never runs the property's
			// setter.
			if (drawingObjectContainerProperties.HorizontalPositionType != relativeFrom)
				drawingObjectContainerProperties.HorizontalPositionType = relativeFrom;
		}
		/// <summary>
		/// The alignment, offset and percent-offset children all receive this element's properties,
		/// so the type set in ProcessElementOpen and the values they store end up on one object.
		/// </summary>
		static Destination OnHorizontalAlignment(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorPositionHorizontalAlignmentDestination(importer, GetThis(importer).DrawingObjectContainerProperties);
		}
		static Destination OnPositionOffset(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorHorizontalPositionOffsetDestination(importer, GetThis(importer).DrawingObjectContainerProperties);
		}
		static Destination OnPositionPercentOffset(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorHorizontalPositionPercentOffsetDestination(importer, GetThis(importer).DrawingObjectContainerProperties);
		}
	}
	#endregion
	#region DrawingAnchorVerticalPositionDestination
	/// <summary>
	/// Vertical counterpart of the horizontal destination. It has the same structure but uses its
	/// own enum, exporter table and pctPosVOffset element name.
	/// </summary>
	public class DrawingAnchorVerticalPositionDestination : ElementDestination {
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected DrawingObjectContainerProperties DrawingObjectContainerProperties { get { return drawingObjectContainerProperties; } }
		#endregion
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("posOffset", new ElementHandler(OnPositionOffset));
			result.Add("pctPosVOffset", new ElementHandler(OnPositionPercentOffset));
			result.Add("align", new ElementHandler(OnVerticalAlignment));
			return result;
		}
		static DrawingAnchorVerticalPositionDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingAnchorVerticalPositionDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		#endregion
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingAnchorVerticalPositionDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing relativeFrom yields Page, and the mapping table is shared with the
			// exporter.
			DrawingObjectVerticalPositionType relativeFrom = Importer.GetEnumValue<DrawingObjectVerticalPositionType>(reader, "relativeFrom", WordProcessingMLBaseExporter.drawingObjectVerticalPositionTypeTable, DrawingObjectVerticalPositionType.Page);
			// As on the horizontal axis, the value is written only when it changes.
			if (drawingObjectContainerProperties.VerticalPositionType != relativeFrom)
				drawingObjectContainerProperties.VerticalPositionType = relativeFrom;
		}
		static Destination OnVerticalAlignment(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorPositionVerticalAlignmentDestination(importer, GetThis(importer).DrawingObjectContainerProperties);
		}
		static Destination OnPositionOffset(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorVerticalPositionOffsetDestination(importer, GetThis(importer).DrawingObjectContainerProperties);
		}
		static Destination OnPositionPercentOffset(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new DrawingAnchorVerticalPositionPercentOffsetDestination(importer, GetThis(importer).DrawingObjectContainerProperties);
		}
	}
	#endregion
}
