/*
 * Copies the text-body settings of an imported RTF shape onto DrawingTextBodyProperties.
 * ApplyProperties runs a fixed sequence of steps, each reading one keyword from
 * ShapePropertiesInfo: anchoring, the four insets, text flow, auto-fit and wrapping. UprightText
 * is set to true before the sequence so that the text flow step can override it. Text flow returns
 * early when its keyword is absent, whereas auto-fit is always assigned.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Rtf {
	class RtfDrawingTextBodyPropertiesHelper : RtfPropertyImportHelperBase<DrawingTextBodyProperties> {
		public RtfDrawingTextBodyPropertiesHelper(RtfImporter importer, RtfShapePropertiesInfo shapePropertiesInfo)
			: base(importer, shapePropertiesInfo) {
		}
		public override void ApplyProperties(DrawingTextBodyProperties bodyProperties) {
			// This is the default for every flow; only the TopToBottomNonASCIIFont text flow later
			// resets it to false.
			bodyProperties.UprightText = true;
			ProcessAnchorText(bodyProperties);
			ProcessInsetLeft(bodyProperties);
			ProcessInsertRight(bodyProperties);
			ProcessInsertTop(bodyProperties);
			ProcessInsetBottom(bodyProperties);
			ProcessTextFlow(bodyProperties);
			ProcessFitShapeToText(bodyProperties);
			ProcessWrapText(bodyProperties);
		}

		void ProcessAnchorText(DrawingTextBodyProperties bodyProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.AnchorText,
				value => {
					// One RTF anchor value feeds two model properties: the vertical position, and
					// whether the text block is centered horizontally.
					RtfAnchorTextType anchorText = (RtfAnchorTextType)value;
					bodyProperties.Anchor = GetTextAnchoringType(anchorText);
					bodyProperties.AnchorCenter = GetTextAnchoringCenter(anchorText);
				});
		}
		void ProcessInsetLeft(DrawingTextBodyProperties bodyProperties) {
			// Insets arrive in EMUs and are converted to model units through the importer's
			// UnitConverter.
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.TextLeft,	value => bodyProperties.Inset.Left = Importer.UnitConverter.EmuToModelUnits(value));
		}
		void ProcessInsertRight(DrawingTextBodyProperties bodyProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.TextRight, value => bodyProperties.Inset.Right = Importer.UnitConverter.EmuToModelUnits(value));
		}
		void ProcessInsertTop(DrawingTextBodyProperties bodyProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.TextTop, value => bodyProperties.Inset.Top = Importer.UnitConverter.EmuToModelUnits(value));
		}
		void ProcessInsetBottom(DrawingTextBodyProperties bodyProperties) {
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.TextBottom, value => bodyProperties.Inset.Bottom = Importer.UnitConverter.EmuToModelUnits(value));
		}
		void ProcessFitShapeToText(DrawingTextBodyProperties bodyProperties) {
			// A missing keyword and an explicit false both yield no auto-fit; only true selects
			// resizing the shape to fit its text.
			bool? fitShapeToText = ShapePropertiesInfo.GetNullableBoolProperty(RtfDrawingKeywords.FitShapeToText);
			if (fitShapeToText.HasValue)
				bodyProperties.AutoFit = fitShapeToText.Value ? DrawingTextAutoFit.Shape : DrawingTextAutoFit.None;
			else
				bodyProperties.AutoFit = DrawingTextAutoFit.None;
		}
		void ProcessWrapText(DrawingTextBodyProperties bodyProperties) {
			// Every value other than NoWrap, including ones outside the enum, turns on square
			// wrapping.
			ShapePropertiesInfo.TrySetProperty(RtfDrawingKeywords.WrapText, value =>
					bodyProperties.TextWrapping = value != (int)RtfWrapTextType.NoWrap ? DrawingTextWrappingType.Square : DrawingTextWrappingType.None);
		}
		void ProcessTextFlow(DrawingTextBodyProperties bodyProperties) {
			int? textFlow = ShapePropertiesInfo.GetNullableIntProperty(RtfDrawingKeywords.TxflTextFlow);
			if (!textFlow.HasValue)
				return;
			// A value not matched by any case leaves VerticalText and UprightText as they were
			// before this step.
			switch ((RtfTextFlowType)textFlow.Value) {
				// HorizontalNonASCIIFont and HorizontalASCIIFont map to the same horizontal,
				// upright result.
				case RtfTextFlowType.HorizontalNonASCIIFont:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.Horizontal;
					bodyProperties.UprightText = true;
					break;
				case RtfTextFlowType.TopToBottomASCIIFont:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.Vertical;
					bodyProperties.UprightText = true;
					break;
				case RtfTextFlowType.BottomToTopNonASCIIFont:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.Vertical270;
					bodyProperties.UprightText = true;
					break;
				case RtfTextFlowType.TopToBottomNonASCIIFont:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.WordArtVerticalRotatedFarEast;
					bodyProperties.UprightText = false;
					break;
				case RtfTextFlowType.HorizontalASCIIFont:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.Horizontal;
					bodyProperties.UprightText = true;
                    break;
				case RtfTextFlowType.VerticalNonASCII:
					bodyProperties.VerticalText = DrawingTextVerticalTextType.WordArtVertical;
					bodyProperties.UprightText = true;
					break;
			}
		}
		/// <summary>
		/// Groups the RTF anchor values by vertical position, ignoring the centered and baseline
		/// variants; any unlisted value falls back to Top.
		/// </summary>
		DrawingTextAnchoringType GetTextAnchoringType(RtfAnchorTextType anchorText) {
			switch (anchorText) {
				case RtfAnchorTextType.Top:
				case RtfAnchorTextType.TopCentered:
				case RtfAnchorTextType.TopBaseline:
				case RtfAnchorTextType.TopCenteredBaseline:
					return DrawingTextAnchoringType.Top;
				case RtfAnchorTextType.Bottom:
				case RtfAnchorTextType.BottomCentered:
				case RtfAnchorTextType.BottomBaseline:
				case RtfAnchorTextType.BottomCenteredBaseline:
					return DrawingTextAnchoringType.Bottom;
				case RtfAnchorTextType.Middle:
				case RtfAnchorTextType.MiddleCentered:
					return DrawingTextAnchoringType.Center;
			}
			return DrawingTextAnchoringType.Top;
		}
		/// <summary>
		/// Returns true for the five centered variants. For example, MiddleCentered gives Center
		/// anchoring with AnchorCenter true, while Middle gives Center with it false.
		/// </summary>
		bool GetTextAnchoringCenter(RtfAnchorTextType anchorTextType) {
			if (anchorTextType == RtfAnchorTextType.BottomCentered)
				return true;
			if (anchorTextType == RtfAnchorTextType.BottomCenteredBaseline)
				return true;
			if (anchorTextType == RtfAnchorTextType.MiddleCentered)
				return true;
			if (anchorTextType == RtfAnchorTextType.TopCentered)
				return true;
			if (anchorTextType == RtfAnchorTextType.TopCenteredBaseline)
				return true;
			return false;
		}
	}
}
