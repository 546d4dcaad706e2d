/*
 * Reads drawing size attributes into the container properties. The extent destination requires cx
 * and cy, treats any negative value as an invalid file, and stores both after converting them from
 * EMUs to model units. The effect extent destination requires all four edge attributes and reports
 * an invalid file if any is missing. It then replaces EffectExtent with a new object holding the
 * four converted edges.
 */
using System;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingExtentDestination
	public class DrawingExtentDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingExtentDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectPlacement");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// -1 stands for a missing attribute, which makes negative sizes invalid too.
			int width = Importer.GetIntegerValue(reader, "cx", -1);
			int height = Importer.GetIntegerValue(reader, "cy", -1);
			// Zero passes this check, so cx="0" yields a zero-width extent rather than an error.
			if (width < 0 || height < 0)
				Importer.ThrowInvalidFile();
			drawingObjectContainerProperties.ExtentWidth = DocumentModel.UnitConverter.EmuToModelUnits(width);
			drawingObjectContainerProperties.ExtentHeight = DocumentModel.UnitConverter.EmuToModelUnits(height);
		}
	}
	#endregion
	#region DrawingEffectExtentDestination
	public class DrawingEffectExtentDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingEffectExtentDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Int32.MinValue is the "missing" result here instead of -1, so negative edge values
			// are accepted.
			int left = Importer.GetWpSTIntegerValue(reader, "l", Int32.MinValue);
			int top = Importer.GetWpSTIntegerValue(reader, "t", Int32.MinValue);
			int right = Importer.GetWpSTIntegerValue(reader, "r", Int32.MinValue);
			int bottom = Importer.GetWpSTIntegerValue(reader, "b", Int32.MinValue);
			// All four edges are required; one missing edge is enough to report the file as
			// invalid.
			if (left == Int32.MinValue || top == Int32.MinValue || right == Int32.MinValue || bottom == Int32.MinValue)
				Importer.ThrowInvalidFile();
			// A fresh object replaces the whole EffectExtent, so no edge keeps a value from
			// before.
			drawingObjectContainerProperties.EffectExtent = new DrawingObjectEffectExtent() {
				Left = DocumentModel.UnitConverter.EmuToModelUnits(left),
				Top = DocumentModel.UnitConverter.EmuToModelUnits(top),
				Right = DocumentModel.UnitConverter.EmuToModelUnits(right),
				Bottom = DocumentModel.UnitConverter.EmuToModelUnits(bottom)
			};
		}
	}
	#endregion
}
