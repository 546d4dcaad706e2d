/*
 * Holds the handling shared by drawing placements such as inline. The extent, effect extent,
 * graphic, docPr and cNvGraphicFramePr child elements are each routed to a destination that writes
 * into one part of the DrawingObjectRunImportInfo given to the constructor. Opening the element
 * reads the four wrap distances, and closing it copies the recorded extent onto a chart object.
 * DrawingInlineDestination uses the common table unchanged.
 */
#region Using Directives

using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.OpenXml;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingLocationDestination
	public abstract class DrawingLocationDestination : ElementDestination { 
		readonly DrawingObjectRunImportInfo drawingObjectImportInfo;
		/// <summary>
		/// Returns a new table on each call, so a subclass can add handlers to its copy without
		/// affecting the others.
		/// </summary>
		protected static ElementHandlerTable CreateCommonHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("extent", OnExtent);
			table.Add("graphic", OnGraphic);
			table.Add("effectExtent", OnEffectExtent);
			table.Add("docPr", OnNonVisualProperties);
			table.Add("cNvGraphicFramePr", OnCNvGraphicFramePr);
			return table;
		}
		static Destination OnEffectExtent(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DrawingEffectExtentDestination(importer, GetThis(importer).DrawingObjectImportInfo.ContainerProperties);
		}
		static Destination OnExtent(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DrawingExtentDestination(importer, GetThis(importer).DrawingObjectImportInfo.ContainerProperties);
		}
		/// <summary>
		/// The graphic destination receives the whole import info rather than a single property
		/// object.
		/// </summary>
		static Destination OnGraphic(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DrawingGraphicDestination(importer, GetThis(importer).DrawingObjectImportInfo);
		}
		static Destination OnNonVisualProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DrawingNonVisualPropertiesDestination(importer, GetThis(importer).DrawingObjectImportInfo.DrawingProperties);
		}
		static DrawingLocationDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (DrawingLocationDestination)importer.PeekDestination();
		}
		static Destination OnCNvGraphicFramePr(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DrawingAnchorGraphicFramePropertyDestination(importer, GetThis(importer).DrawingObjectImportInfo.GraphicFrameProperties);
		}
		public DrawingLocationDestination(WordProcessingMLBaseImporter importer, DrawingObjectRunImportInfo drawingObjectImportInfo)
			: base(importer) {
			// The import info is required; every handler, as well as the open and close steps,
			// writes through it.
			Guard.ArgumentNotNull(drawingObjectImportInfo, "drawingObjectImportInfo");
			this.drawingObjectImportInfo = drawingObjectImportInfo;
		}
		protected DrawingObjectRunImportInfo DrawingObjectImportInfo { get { return this.drawingObjectImportInfo; } }
		public override void ProcessElementOpen(XmlReader reader) {
			DrawingObjectContainerProperties properties = drawingObjectImportInfo.ContainerProperties;
			// int.MinValue marks a missing attribute, so an absent distance leaves the existing
			// property untouched. Any other value, such as distT="114300", is converted from EMU
			// to model units before it is stored. A literal int.MinValue is skipped as well.
			int value = Importer.GetIntegerValue(reader, "distT", int.MinValue);
			if (value != int.MinValue)
				properties.TopDistance = DocumentModel.UnitConverter.EmuToModelUnits(value);
			value = Importer.GetIntegerValue(reader, "distB", int.MinValue);
			if (value != int.MinValue)
				properties.BottomDistance = DocumentModel.UnitConverter.EmuToModelUnits(value);
			value = Importer.GetIntegerValue(reader, "distL", int.MinValue);
			if (value != int.MinValue)
				properties.LeftDistance = DocumentModel.UnitConverter.EmuToModelUnits(value);
			value = Importer.GetIntegerValue(reader, "distR", int.MinValue);
			if (value != int.MinValue)
				properties.RightDistance = DocumentModel.UnitConverter.EmuToModelUnits(value);
		}
		public override void ProcessElementClose(XmlReader reader) {
			// After the children are processed, a chart takes its size from the extent width and
			// height in the container properties. Other object types keep their size.
			base.ProcessElementClose(reader);
			IDrawingObject drawingObject = drawingObjectImportInfo.DrawingObject;
			if (drawingObject != null && drawingObject.Type == DrawingObjectType.Chart) {
				DrawingObjectContainerProperties drawingObjectContainerProperties = drawingObjectImportInfo.ContainerProperties;
				if (drawingObjectContainerProperties != null)
					drawingObject.Size = new System.Drawing.SizeF(drawingObjectContainerProperties.ExtentWidth, drawingObjectContainerProperties.ExtentHeight);
			}
		}
	}
	#endregion
	#region DrawingInlineDestination
	/// <summary>
	/// Uses the common table unchanged, so an inline drawing recognises only the five shared child
	/// elements.
	/// </summary>
	public class DrawingInlineDestination : DrawingLocationDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = DrawingLocationDestination.CreateCommonHandlerTable();
			return table;
		}
		public DrawingInlineDestination(WordProcessingMLBaseImporter importer, DrawingObjectRunImportInfo drawingObjectImportInfo)
			: base(importer, drawingObjectImportInfo) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable {
			get { return handlerTable; }
		}
	}
	#endregion
}
