/*
 * Writes a drawing fill as RTF shape properties by visiting: Export dispatches to the Visit
 * overload for the fill's concrete type and then writes the Filled flag. Colors and gradient stops
 * come from the fill object. Opacities, focus, angle, the fill rectangle and, for linked and
 * gradient fills, the fill type are read from a caller-supplied list of binary drawing properties
 * held by the helper. Gradient fills map their first and last stops to the fore and back colors
 * and add a shade-color list when there are three or more stops. Picture fills hand the image to a
 * separate picture exporter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.Binary;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfDrawingFillExportHelperBase<T>  (abstract class)
	public abstract class RtfDrawingFillExportHelperBase<T> : RtfDrawingColorExportHelperBase<T> {
		protected RtfDrawingFillExportHelperBase(PieceTable pieceTable, RtfBuilder rtfBuilder)
			: base(pieceTable, rtfBuilder) {
		}
		/// <summary>
		/// The pattern type is mapped to a tag index by the binary import helper and inserted into
		/// the keyword's format string, so the written value follows the binary mapping.
		/// </summary>
		protected void ProcessBlipTag(string keyword, DrawingPatternFill fill) {
			int tagIndex = BinaryDrawingImportHelper.GetBlipTagIndex(fill.PatternType);
			string value = String.Format(RtfDrawingKeywords.PatternFillFormatString, tagIndex);
			RtfBuilder.WriteShapeProperty(keyword, value);
		}
	}
	#endregion
	#region RtfDrawingFillExportHelper
	public class RtfDrawingFillExportHelper : RtfDrawingFillExportHelperBase<IDrawingFill>, IDrawingFillVisitor {
		/// <summary>
		/// The Process methods read this list to find optional values; each value is written only
		/// when a matching entry is found.
		/// </summary>
		readonly List<IOfficeDrawingProperty> properties;
		/// <summary>
		/// The shape size, which is passed to the picture exporter for blip fills.
		/// </summary>
		readonly SizeF actualSize;
		/// <summary>
		/// The color written for NoFill fills; it is null when the four-argument constructor is
		/// used.
		/// </summary>
		readonly DrawingColor styleColor;
		#region Ctors
		public RtfDrawingFillExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, SizeF actualSize, List<IOfficeDrawingProperty> properties)
			: this(pieceTable, rtfBuilder, actualSize, properties, null) {
		}
		public RtfDrawingFillExportHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, SizeF actualSize, List<IOfficeDrawingProperty> properties, DrawingColor styleColor)
			: base(pieceTable, rtfBuilder) {
			this.properties = properties;
			this.actualSize = actualSize;
			this.styleColor = styleColor;
		}
		#endregion
		public override void Export(IDrawingFill drawingFill) {
			drawingFill.Visit(this);
			// Runs after the visit, so Filled is written for every fill type, including those
			// whose Visit writes nothing.
			ProcessFilled();
		}
		void ProcessFilled() {
			DrawingFillStyleBooleanProperties styleProperties = GetOfficeArtProperty<DrawingFillStyleBooleanProperties>(properties);
			// When the list has no style properties, the shape is marked as filled; otherwise
			// their Filled flag decides.
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.Filled, styleProperties == null || styleProperties.Filled);
		}
		void ProcessFillColor(DrawingColor color) {
			WriteDrawingColorPropertyCore(RtfDrawingKeywords.FillColor, color);
		}
		void ProcessFillBackColor(DrawingColor color) {
			WriteDrawingColorPropertyCore(RtfDrawingKeywords.FillBackColor, color);
		}
		void ProcessFillOpacity() {
			DrawingFillOpacity opacity = GetOfficeArtProperty<DrawingFillOpacity>(properties);
			if (opacity != null)
				RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.FillOpacity, ((int)Math.Round(opacity.Value * 0x10000)).ToString());
		}
		void ProcessFillBackOpacity() {
			DrawingFillBackOpacity backOpacity = GetOfficeArtProperty<DrawingFillBackOpacity>(properties);
			if (backOpacity != null)
				RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.FillBackOpacity, (int)Math.Round(backOpacity.Value * 0x10000));
		}
		void ProcessFillType() {
			WriteIntPropertyCore<OfficeDrawingFillType>(RtfDrawingKeywords.FillType, properties);
		}
		void ProcessFillTypeCore(int value) {
			RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.FillType, value);
		}
		void ProcessPatternFillType() {
			// Pattern fills always write fill type 1, whatever the property list holds.
			ProcessFillTypeCore(1);
		}
		void ProcessPictureFillType(DrawingBlipFill fill) {
			// Stretched pictures get fill type 3, and all others get 2.
			if (fill.Stretch)
				ProcessFillTypeCore(3);
			else
				ProcessFillTypeCore(2);
		}
		void ProcessFillFocus() {
			DrawingFillFocus fillFocus = GetOfficeArtProperty<DrawingFillFocus>(properties);
			if (fillFocus != null)
				RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.FillFocus, fillFocus.Value);
		}
		void ProcessFillAngle() {
			DrawingFillAngle angle = GetOfficeArtProperty<DrawingFillAngle>(properties);
			if (angle != null)
				RtfBuilder.WriteShapeIntegerProperty(RtfDrawingKeywords.FillAngle, (int)Math.Round(angle.Value * 0x10000));
		}
		void ProcessFillRect() {
			DrawingFillToLeft fillToLeft = GetOfficeArtProperty<DrawingFillToLeft>(properties);
			DrawingFillToTop fillToTop = GetOfficeArtProperty<DrawingFillToTop>(properties);
			DrawingFillToRight fillToRight = GetOfficeArtProperty<DrawingFillToRight>(properties);
			DrawingFillToBottom fillToBottom = GetOfficeArtProperty<DrawingFillToBottom>(properties);
			ProcessFillToPropertyCore(RtfDrawingKeywords.FillToLeft, fillToLeft);
			ProcessFillToPropertyCore(RtfDrawingKeywords.FillToTop, fillToTop);
			ProcessFillToPropertyCore(RtfDrawingKeywords.FillToRight, fillToRight);
			ProcessFillToPropertyCore(RtfDrawingKeywords.FillToBottom, fillToBottom);
		}
		/// <summary>
		/// Each edge is handled on its own, so a missing edge is skipped while the others are still
		/// written.
		/// </summary>
		void ProcessFillToPropertyCore(string keyword, OfficeDrawingFixedPointPropertyBase property) {
			if (property == null)
				return;
			RtfBuilder.WriteShapeIntegerProperty(keyword, (int)Math.Round(property.Value * 0x10000));
		}
		void ProcessShadeColors(GradientStopCollection gradientStopCollection) {
			// Fewer than three stops produce no shade colors; for gradients, the first and last
			// stops are already written as the fore and back colors.
			if (gradientStopCollection.Count < 3)
				return;
			// The leading 8 is followed by the stop count; three stops give
			// "8;3;(c,p);(c,p);(c,p)" with each color as an integer and each position in 16.16
			// fixed point.
			StringBuilder sb = new StringBuilder($"8;{gradientStopCollection.Count}");
			for (int i = 0; i < gradientStopCollection.Count; i++) {
				DrawingGradientStop gradientStop = gradientStopCollection[i];
				sb.Append($";({this.RtfBuilder.GetIntColorValue(gradientStop.Color.FinalColor)},{Utils.MathUtils.MulDivRoundChecked(gradientStop.Position, denominator, 100000)})");
			}
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.FillShadeColors, sb.ToString());
		}
		#region Pictures
		void ProcessBlipFill(DrawingBlipFill fill) {
			RtfShapePictureExportParameters parameters = new RtfShapePictureExportParameters();
			parameters.PieceTable = PieceTable;
			parameters.Image = fill.Blip.Image;
			parameters.ActualSize = actualSize;
			// The original size is the image's own size in twips, while ActualSize is the shape
			// size given to the constructor; the picture exporter receives both.
			parameters.OriginalSize = fill.Blip.Image.SizeInTwips;
			parameters.RectangleOffset = fill.SourceRectangle;
			parameters.UnitConverter = fill.DocumentModel.UnitConverter;
			parameters.DuplicateObjectAsMetafile = false;
			RtfBlipFillPictureExportHelper blipFillPictureExportHelper = new RtfBlipFillPictureExportHelper();
			// The export is passed as a delegate, so the picture is written only when RtfBuilder
			// invokes it while writing the FillBlip property.
			RtfBuilder.WriteShapeProperty(RtfDrawingKeywords.FillBlip, (() => blipFillPictureExportHelper.Export(RtfBuilder, parameters)));
		}
		#endregion
		#region IDrawingFillVisitor Members
		void IDrawingFillVisitor.Visit(DrawingFill fill) {
			// NoFill still writes the style color as the fill color when ShouldApplyColor accepts
			// it, and Linked copies the fill type from the property list. Any other plain fill
			// type writes nothing here.
			if (fill.FillType == DrawingFillType.NoFill) {
				if (ShouldApplyColor(styleColor))
					ProcessFillColor(styleColor);
			} else if (fill.FillType == DrawingFillType.Linked)
				ProcessFillType();
		}
		void IDrawingFillVisitor.Visit(DrawingSolidFill fill) {
			ProcessFillColor(fill.Color);
			ProcessFillOpacity();
		}
		void IDrawingFillVisitor.Visit(DrawingPatternFill fill) {
			// The fill type is written first, then the foreground and background colors, each
			// followed by its opacity from the list, and finally the pattern as a blip tag.
			ProcessPatternFillType();
			ProcessFillColor(fill.ForegroundColor);
			ProcessFillOpacity();
			ProcessFillBackColor(fill.BackgroundColor);
			ProcessFillBackOpacity();
			ProcessBlipTag(RtfDrawingKeywords.FillBlip, fill);
		}
		void IDrawingFillVisitor.Visit(DrawingGradientFill fill) {
			ProcessFillType();
			// The first stop's color becomes the fill color and the last stop's color becomes the
			// back color; the inner stops appear only in the shade list.
			ProcessFillColor(fill.GradientStops.First.Color);
			ProcessFillOpacity();
			ProcessFillBackColor(fill.GradientStops.Last.Color);
			ProcessFillBackOpacity();
			ProcessFillFocus();
			ProcessFillAngle();
			ProcessFillRect();
			ProcessShadeColors(fill.GradientStops);
		}
		void IDrawingFillVisitor.Visit(DrawingBlipFill fill) {
			// The fill type depends on Stretch, and then the image itself is exported as FillBlip.
			ProcessPictureFillType(fill);
			ProcessBlipFill(fill);
		}
		#endregion
	}
	#endregion
}
