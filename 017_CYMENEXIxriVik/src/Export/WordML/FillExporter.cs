/*
 * Turns a drawing fill into VML-style output in two steps: ExportFillAtributes puts filled or
 * fillcolor on the owning element, and ExportFillTag writes the detailed "fill" sub-element. The
 * sub-element is built by visiting the fill, and each fill kind picks its attributes. Solid fills
 * write only opacity, pattern and gradient fills add a second color, and base and blip fills write
 * nothing. Gradient stop positions and focus insets are treated as fractions where 100000 is the
 * whole, and GetPercentValue converts them to fraction strings.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CYMENEX.IxriVik.Export.WordML {
	#region FillExporter
	public class FillExporter : ColorExporterBase, IDrawingFillVisitor {
		public FillExporter(WordProcessingMLBaseExporter exporter)
			: base(exporter) {
		}
		protected override string RootTag { get { return "fill"; } }
		/// <summary>
		/// A None fill gives filled false. GetColor returns null for Automatic fills, so they write
		/// nothing unless the document is in Word 2003 compatibility mode, where they also get
		/// filled false.
		/// </summary>
		public void ExportFillAtributes(IDrawingFill drawingFill) {
			if (drawingFill.FillType == DrawingFillType.None)
				Exporter.WriteAttributeString("filled", false);
			else {
				DrawingColor color = GetColor(drawingFill);
				if (color != null)
					Exporter.WriteAttributeString("fillcolor", "#" + Exporter.ConvertColorToString(color.FinalColor));
				else if (drawingFill.FillType == DrawingFillType.Automatic && Exporter.DocumentModel.CompatibilitySettings.CompatibilityMode == WordCompatibilityMode.Word2003)
					Exporter.WriteAttributeString("filled", false);
			}
		}
		/// <summary>
		/// Dispatches through Visit so the matching IDrawingFillVisitor overload writes the
		/// attributes, and EnsureTagClosed still runs if that overload throws.
		/// </summary>
		public void ExportFillTag(IDrawingFill drawingFill) {
			try {
				drawingFill.Visit(this);
			}
			finally {
				EnsureTagClosed();
			}
		}
		DrawingColor GetColor(IDrawingFill drawingFill) {
			DrawingFillType drawingFillType = drawingFill.FillType;
			if (drawingFillType == DrawingFillType.Automatic)
				return null;
			return DrawingFill.GetColor(Exporter.DocumentModel, drawingFill);
		}
		void IDrawingFillVisitor.Visit(DrawingFill fill) {
		}
		void IDrawingFillVisitor.Visit(DrawingSolidFill fill) {
			WriteColorOpacity(fill.Color);
		}
		void IDrawingFillVisitor.Visit(DrawingPatternFill fill) {
			WriteColorOpacity(fill.ForegroundColor);
			WriteColor2(fill.BackgroundColor);
			WriteColorOpacity2(fill.BackgroundColor);
			WritePatternType();
		}
		/// <summary>
		/// The first stop supplies the main opacity, and the last stop supplies color2 and
		/// opacity2. A full colors list is written only for three or more stops.
		/// </summary>
		void IDrawingFillVisitor.Visit(DrawingGradientFill fill) {
			DrawingGradientStop firstPoint = fill.GradientStops.First;
			if (firstPoint != null)
				WriteColorOpacity(firstPoint.Color);
			DrawingGradientStop lastPoint = fill.GradientStops.Last;
			if (lastPoint != null) {
				WriteColor2(lastPoint.Color);
				WriteColorOpacity2(lastPoint.Color);
			}
			WriteAngle(fill);
			WriteColors(fill.GradientStops);
			WriteFocus(fill.FillRect);
			WriteRotate(fill);
			WriteGradientType(fill.GradientType);
		}
		void IDrawingFillVisitor.Visit(DrawingBlipFill fill) {
		}
		private void WritePatternType() {
			WriteAttributeCore(() => Exporter.WriteAttributeString("type", "pattern"));
		}
		void WriteGradientType(GradientType gradientType) {
			WriteAttributeCore(() => Exporter.WriteAttributeString("type", GetGradientType(gradientType)));
		}
		string GetGradientType(GradientType gradientType) {
			switch (gradientType) {
				case GradientType.Circle:
				case GradientType.Shape:
					return "gradientradial";
				default:
					return "gradient";
			}
		}
		void WriteRotate(DrawingGradientFill gradientFill) {
			if (gradientFill.UseRotateWithShape)
				WriteAttributeCore(() => Exporter.WriteAttributeString("rotate", gradientFill.RotateWithShape));
		}
		/// <summary>
		/// focus is always 100%. When the fill rectangle is not empty, focusposition is its left
		/// and top insets and focussize is the remaining width and height. Example: left 25000 and
		/// right 25000 give a width of 100000 - 50000 = 50000, written ".5", and the position 25000
		/// is written "16384f".
		/// </summary>
		void WriteFocus(RectangleOffset fillRect) {
			WriteAttributeCore(() => {
				Exporter.WriteAttributeString("focus", "100%");
				if (RectangleOffset.Empty.Equals(fillRect))
					return;
				Exporter.WriteAttributeString("focusposition", GetPercentValue(fillRect.LeftOffset) + "," + GetPercentValue(fillRect.TopOffset));
				Exporter.WriteAttributeString("focussize", GetPercentValue(100000 - (fillRect.LeftOffset + fillRect.RightOffset)) + "," + GetPercentValue(100000 - (fillRect.TopOffset + fillRect.BottomOffset)));
			});
		}
		void WriteAngle(DrawingGradientFill gradientFill) {
			if (GetAngle(gradientFill.Angle) == "0")
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("angle", GetAngle(gradientFill.Angle)));
		}
		/// <summary>
		/// Divides by 60000 with integer truncation to whole degrees, subtracts the result from 90
		/// and wraps negatives by adding 360. Example: 0 gives "90"; 5400000 gives 90 - 90 = "0",
		/// which WriteAngle skips; 16200000 gives 90 - 270 + 360 = "180".
		/// </summary>
		string GetAngle(int value) {
			value /= 60000;
			value = 90 - value;
			if (value < 0)
				value += 360;
			return value.ToString();
		}
		void WriteColors(GradientStopCollection gradientStops) {
			if (gradientStops.Count < 3)
				return;
			WriteAttributeCore(() => Exporter.WriteAttributeString("colors", GetColors(gradientStops)));
		}
		/// <summary>
		/// Each stop becomes "position #color;" and the final separator is cut off. WriteColors
		/// calls this only with at least three stops, so the builder is never empty here.
		/// </summary>
		string GetColors(GradientStopCollection gradientStops) {
			StringBuilder builder = new StringBuilder();
			foreach (DrawingGradientStop stop in gradientStops)
				builder.Append(GetPercentValue(stop.Position) + " #" + Exporter.ConvertColorToString(stop.Color.FinalColor) + ";");
			return builder.ToString(0, builder.Length - 1);
		}
		/// <summary>
		/// 0, 50000 and 100000 have short forms. Any other value is scaled to 65536ths and suffixed
		/// with "f": for example, 25000 gives round(16384) = "16384f".
		/// </summary>
		string GetPercentValue(int value) {
			if (value == 0)
				return "0";
			else if (value == 50000)
				return ".5";
			else if (value == 100000)
				return "1";
			else
				return ((int)Math.Round(65536f * value / 100000f)).ToString(CultureInfo.InvariantCulture) + "f";
		}
		void WriteColorOpacity(DrawingColor drawingColor) {
			WriteColorOpacityCore(drawingColor, alphaColorTransform => Exporter.WriteAttributeString("opacity", GetOpacityValue(alphaColorTransform.Value)));
		}
		/// <summary>
		/// opacity2 goes through the office-namespace attribute writer, unlike opacity.
		/// </summary>
		void WriteColorOpacity2(DrawingColor drawingColor) {
			WriteColorOpacityCore(drawingColor, alphaColorTransform => Exporter.WriteOfficeAttributeString<string>("opacity2", GetOpacityValue(alphaColorTransform.Value)));
		}
		void WriteColor2(DrawingColor drawingColor) {
			WriteAttributeCore(() => Exporter.WriteAttributeString("color2", "#" + Exporter.ConvertColorToString(drawingColor.FinalColor)));
		}
	}
	#endregion
}
