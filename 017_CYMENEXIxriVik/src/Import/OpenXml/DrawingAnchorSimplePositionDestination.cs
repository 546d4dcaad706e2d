/*
 * Applies the simplePos x and y attributes as the drawing's offsets, but only when the anchor's
 * simplePos attribute turned simple positioning on. Both coordinates are required, and a missing
 * one makes the importer report an invalid file. The coordinates are converted from EMUs to model
 * units, then the position types and alignments are reset.
 */
using System;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorSimplePositionDestination
	public class DrawingAnchorSimplePositionDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		/// <summary>
		/// Copied from the anchor when this destination is created, so later changes to the
		/// anchor's flag do not affect it.
		/// </summary>
		readonly bool useSimplePosition;
		public DrawingAnchorSimplePositionDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties, bool useSimplePosition) 
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
			this.useSimplePosition = useSimplePosition;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// With the flag off, the element is ignored completely, and the values read from
			// positionH and positionV stay in effect.
			if (!useSimplePosition)
				return;
			// Int32.MinValue marks an attribute that yielded no value and is checked just below.
			int x = Importer.GetWpSTIntegerValue(reader, "x", Int32.MinValue);
			int y = Importer.GetWpSTIntegerValue(reader, "y", Int32.MinValue);
			// Both coordinates must be present. A single missing one is enough to report the file
			// as invalid.
			if (x == Int32.MinValue || y == Int32.MinValue)
				Importer.ThrowInvalidFile();
			drawingObjectContainerProperties.HorizontalOffset = DocumentModel.UnitConverter.EmuToModelUnits(x);
			drawingObjectContainerProperties.VerticalOffset = DocumentModel.UnitConverter.EmuToModelUnits(y);
			// A simple position is an offset from the page's top-left corner, so the types are
			// forced to match and the alignments are cleared, overriding earlier values.
			drawingObjectContainerProperties.HorizontalPositionType = DrawingObjectHorizontalPositionType.Page;
			drawingObjectContainerProperties.VerticalPositionType = DrawingObjectVerticalPositionType.Page;
			drawingObjectContainerProperties.HorizontalPositionAlignment = DrawingObjectHorizontalPositionAlignment.None;
			drawingObjectContainerProperties.VerticalPositionAlignment = DrawingObjectVerticalPositionAlignment.None;
		}
	}
	#endregion
}
