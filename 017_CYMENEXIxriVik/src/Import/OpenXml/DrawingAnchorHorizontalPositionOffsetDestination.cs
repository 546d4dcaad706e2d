/*
 * Turns the text content of position offset elements into container property values. The two
 * absolute offset destinations parse the text with NumberStyles.Number and convert the number from
 * EMUs to model units through the document model's unit converter. The two percent destinations
 * first require non-empty text, parse with NumberStyles.Integer and store the number unconverted.
 * Every destination uses Int32.MinValue as its "no value" result and then leaves the property
 * untouched. ProcessText returns true in every case, including text that yields no number.
 */
using System;
using System.Globalization;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorHorizontalPositionOffsetDestination
	/// <summary>
	/// Leaf destination for posOffset under positionH.
	/// </summary>
	public class DrawingAnchorHorizontalPositionOffsetDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingAnchorHorizontalPositionOffsetDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties) 
			: base(importer) {
			// Fails at construction when no properties object is given, so ProcessText can write
			// without a null check.
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			// NumberStyles.Number also accepts surrounding whitespace, a sign, thousands
			// separators and a decimal point. If GetIntegerValue returns the default
			// Int32.MinValue, nothing is written.
			int intValue = Importer.GetIntegerValue(value, NumberStyles.Number, Int32.MinValue);
			if (intValue != Int32.MinValue)
				drawingObjectContainerProperties.HorizontalOffset = DocumentModel.UnitConverter.EmuToModelUnits(intValue);
			return true;
		}
	}
	#endregion
	#region DrawingAnchorVerticalPositionOffsetDestination
	public class DrawingAnchorVerticalPositionOffsetDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingAnchorVerticalPositionOffsetDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			// Parsed the same way as the horizontal offset; the converted value goes to
			// VerticalOffset.
			int intValue = Importer.GetIntegerValue(value, NumberStyles.Number, Int32.MinValue);
			if (intValue != Int32.MinValue)
				drawingObjectContainerProperties.VerticalOffset = DocumentModel.UnitConverter.EmuToModelUnits(intValue);
			return true;
		}
	}
	#endregion
	#region DrawingAnchorHorizontalPositionPercentOffsetDestination
	public class DrawingAnchorHorizontalPositionPercentOffsetDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingAnchorHorizontalPositionPercentOffsetDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties) 
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			if (!String.IsNullOrEmpty(value)) {
				// NumberStyles.Integer allows only whitespace and a leading sign, so grouped or
				// decimal text does not parse as a plain number here.
				int intValue = Importer.GetIntegerValue(value, NumberStyles.Integer, Int32.MinValue);
				if (intValue != Int32.MinValue)
				{
					// Stored as parsed, with no unit conversion. For example, text "50000" becomes
					// PercentHorizontalOffset = 50000.
					drawingObjectContainerProperties.PercentHorizontalOffset = intValue;
				}
			}
			return true;
		}
	}
	#endregion
	#region DrawingAnchorVerticalPositionPercentOffsetDestination
	public class DrawingAnchorVerticalPositionPercentOffsetDestination : LeafElementDestination {
		readonly DrawingObjectContainerProperties drawingObjectContainerProperties;
		public DrawingAnchorVerticalPositionPercentOffsetDestination(WordProcessingMLBaseImporter importer, DrawingObjectContainerProperties drawingObjectContainerProperties)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			// Empty or null text is skipped before parsing, so the previous percent value stays.
			if (!String.IsNullOrEmpty(value)) {
				int intValue = Importer.GetIntegerValue(value, NumberStyles.Integer, Int32.MinValue);
				if (intValue != Int32.MinValue)
				{
					drawingObjectContainerProperties.PercentVerticalOffset = intValue;
				}
			}
			return true;
		}
	}
	#endregion
}
