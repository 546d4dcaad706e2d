/*
 * Reads the fill, outline, scroll-bar and name/macro parts of a BIFF5 drawing object record and
 * applies them to model objects. Each class works in two steps: Read consumes its bytes from the
 * reader's current position into private fields, and Execute converts those values onto shape
 * properties, form-control properties or a named drawing object. Colors are kept as palette
 * indexes and resolved only in Execute against the document's style sheet palette, so the palette
 * must be in place by then.
 */
using System;
using System.Drawing;
using System.Text;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	/// <summary>
	/// Fill block of four bytes: background palette index, foreground palette index, pattern, and
	/// one skipped byte.
	/// </summary>
	public class BIFF5DrawingObjectFillContent {
		#region Fields
		int backColorIndex;
		int foreColorIndex;
		XlPatternType fillPattern;
		#endregion
		public void Read(XlReader reader) {
			this.backColorIndex = reader.ReadByte();
			this.foreColorIndex = reader.ReadByte();
			this.fillPattern = (XlPatternType)reader.ReadByte();
			// Skips the fourth byte so the reader ends just after the block.
			reader.Seek(1, System.IO.SeekOrigin.Current); 
		}
		/// <summary>
		/// Pattern None leaves properties.Fill unchanged. Solid uses only the foreground color,
		/// while every other pattern combines foreground and background.
		/// </summary>
		public void Execute(XlsContentBuilder contentBuilder, ShapeProperties properties) {
			if (this.fillPattern == XlPatternType.None)
				return;
			Color backColor = contentBuilder.DocumentModel.StyleSheet.Palette[this.backColorIndex];
			Color foreColor = contentBuilder.DocumentModel.StyleSheet.Palette[this.foreColorIndex];
			if (this.fillPattern == XlPatternType.Solid) {
				DrawingSolidFill solidFill = DrawingSolidFill.Create(contentBuilder.DocumentModel, foreColor);
				properties.Fill = solidFill;
			}
			else {
				DrawingPatternFill patternFill = DrawingPatternFill.Create(contentBuilder.DocumentModel, foreColor, backColor, ConvertPattern(this.fillPattern));
				properties.Fill = patternFill;
			}
		}
		/// <summary>
		/// Solid never reaches this method because Execute handles it first; it and any unmapped
		/// value throw ArgumentException.
		/// </summary>
		DrawingPatternType ConvertPattern(XlPatternType pattern) {
			switch (pattern) {
				case XlPatternType.MediumGray:
					return DrawingPatternType.Percent50;
				case XlPatternType.DarkGray:
					return DrawingPatternType.Percent25;
				case XlPatternType.LightGray:
					return DrawingPatternType.Percent75;
				case XlPatternType.DarkHorizontal:
					return DrawingPatternType.DarkHorizontal;
				case XlPatternType.DarkVertical:
					return DrawingPatternType.DarkVertical;
				case XlPatternType.DarkDown:
					return DrawingPatternType.DarkDownwardDiagonal;
				case XlPatternType.DarkUp:
					return DrawingPatternType.DarkUpwardDiagonal;
				case XlPatternType.DarkGrid:
					return DrawingPatternType.LargeCheckerBoard;
				case XlPatternType.DarkTrellis:
					return DrawingPatternType.Trellis;
				case XlPatternType.LightHorizontal:
					return DrawingPatternType.LightHorizontal;
				case XlPatternType.LightVertical:
					return DrawingPatternType.LightVertical;
				case XlPatternType.LightDown:
					return DrawingPatternType.LightDownwardDiagonal;
				case XlPatternType.LightUp:
					return DrawingPatternType.LightUpwardDiagonal;
				case XlPatternType.LightGrid:
					return DrawingPatternType.SmallGrid;
				case XlPatternType.LightTrellis:
					return DrawingPatternType.DottedDiamond;
				case XlPatternType.Gray125:
					return DrawingPatternType.Percent10;
				case XlPatternType.Gray0625:
					return DrawingPatternType.Percent5;
				case XlPatternType.Solid:
				default:
					throw new ArgumentException($"Xls BIFF5: Incorrect Biff5 FillPatternType {pattern}"); 
			}
		}
	}
	/// <summary>
	/// Outline block of four bytes: line palette index, line style, line weight, and one skipped
	/// byte.
	/// </summary>
	public class BIFF5DrawingObjectOutlineContent {
		#region Fields
		int lineColorIndex;
		BIFF5LineStyle lineStyle;
		BIFF5LineWeight lineWeight;
		#endregion
		/// <summary>
		/// Maps model dashing back to a chart line style, merging several dashings into one style.
		/// For example, SystemDash, Dash and LongDash all become Dash, and any unlisted value
		/// becomes Solid.
		/// </summary>
		public static CYMENEX.SyvoRia.Model.XlsChartLineStyle ConvertDashingBack(OutlineDashing dashing) {
			switch (dashing) {
				case OutlineDashing.SystemDash:
				case OutlineDashing.Dash:
				case OutlineDashing.LongDash:
					return CYMENEX.SyvoRia.Model.XlsChartLineStyle.Dash;
				case OutlineDashing.SystemDashDot:
				case OutlineDashing.DashDot:
				case OutlineDashing.LongDashDot:
					return CYMENEX.SyvoRia.Model.XlsChartLineStyle.DashDot;
				case OutlineDashing.SystemDot:
				case OutlineDashing.Dot:
					return CYMENEX.SyvoRia.Model.XlsChartLineStyle.Dot;
				case OutlineDashing.SystemDashDotDot:
				case OutlineDashing.LongDashDotDot:
					return CYMENEX.SyvoRia.Model.XlsChartLineStyle.DashDotDot;
				case OutlineDashing.Solid:
				default:
					return CYMENEX.SyvoRia.Model.XlsChartLineStyle.Solid;
			}
		}
		public void Read(XlReader reader) {
			this.lineColorIndex = reader.ReadByte();
			this.lineStyle = (BIFF5LineStyle)reader.ReadByte();
			this.lineWeight = (BIFF5LineWeight)reader.ReadByte();
			reader.Seek(1, System.IO.SeekOrigin.Current);
		}
		/// <summary>
		/// Line style None leaves the outline untouched; any other style sets the color, a solid
		/// outline type, the dashing and the width together.
		/// </summary>
		public void Execute(XlsContentBuilder contentBuilder, ShapeProperties properties) {
			if (this.lineStyle == BIFF5LineStyle.None)
				return;
			Color lineColor = contentBuilder.DocumentModel.StyleSheet.Palette[this.lineColorIndex];
			properties.OutlineColor = DrawingColor.Create(contentBuilder.DocumentModel, lineColor);
			properties.OutlineType = OutlineType.Solid;
			properties.Outline.Dashing = ConvertDashing(this.lineStyle);
			properties.Outline.Width = ConvertWidth(this.lineWeight);
		}
		/// <summary>
		/// The gray line styles have no dashing equivalent and map to Solid, as does any unknown
		/// value.
		/// </summary>
		OutlineDashing ConvertDashing(BIFF5LineStyle dashing) {
			switch (dashing) {
				case BIFF5LineStyle.LongDash:
					return OutlineDashing.LongDash;
				case BIFF5LineStyle.Dash:
					return OutlineDashing.Dash;
				case BIFF5LineStyle.DashDot:
					return OutlineDashing.DashDot;
				case BIFF5LineStyle.DashDotDot:
					return OutlineDashing.SystemDashDotDot;
				case BIFF5LineStyle.Solid:
				case BIFF5LineStyle.DarkGray:
				case BIFF5LineStyle.MediumGray:
				case BIFF5LineStyle.LightGray:
				default:
					return OutlineDashing.Solid;
			}
		}
		/// <summary>
		/// Narrow, Medium and unknown weights share the value 15, so they cannot be told apart
		/// after conversion.
		/// </summary>
		int ConvertWidth(BIFF5LineWeight weight) {
			switch (weight) {
				case BIFF5LineWeight.Hairline:
					return 0;
				case BIFF5LineWeight.Double:
					return 27;
				case BIFF5LineWeight.Thick:
					return 39;
				case BIFF5LineWeight.Narrow:
				case BIFF5LineWeight.Medium:
				default:
					return 15;
			}
		}
	}
	/// <summary>
	/// Scroll-bar block: five unsigned 16-bit settings, two skipped bytes, the width, and an option
	/// word.
	/// </summary>
	public class BIFF5DrawingObjectScrollContent {
		#region Fields
		int position;
		int minimum;
		int maximum;
		int arrowClick;
		int scrollClick;
		int width;
		bool no3DShading;
		#endregion
		public void Read(XlReader reader) {
			this.position = reader.ReadUInt16();
			this.minimum = reader.ReadUInt16();
			this.maximum = reader.ReadUInt16();
			this.arrowClick = reader.ReadUInt16();
			this.scrollClick = reader.ReadUInt16();
			reader.Seek(2, System.IO.SeekOrigin.Current);
			this.width = reader.ReadUInt16();
			// Only bit 0x0008 of the option word is kept, as the no-3D-shading flag.
			this.no3DShading = (reader.ReadUInt16() & 0x0008) != 0;
		}
		public void Execute(FormControlProperties properties) {
			properties.Value = this.position;
			properties.Min = this.minimum;
			properties.Max = this.maximum;
			properties.Increment = this.arrowClick;
			properties.Page = this.scrollClick;
			properties.DX = this.width;
			properties.NoThreeD = this.no3DShading;
			// The single flag is copied to both NoThreeD and NoThreeD2.
			properties.NoThreeD2 = this.no3DShading;
		}
	}
	public class BIFF5DrawingObjectNameAndFmlaContent {
		#region Fields
		string name;
		int expressionLength;
		byte[] formulaData; 
		#endregion
		/// <summary>
		/// The name is a one-byte length followed by that many bytes, decoded with the import's
		/// actual encoding, so a name holds at most 255 bytes.
		/// </summary>
		public void ReadName(XlReader reader, XlsContentBuilder contentBuilder) {
			int nameLength = reader.ReadByte();
			this.name = contentBuilder.Options.ActualEncoding.GetString(reader.ReadBytes(nameLength));
		}
		/// <summary>
		/// formulaLength covers the whole block: a 2-byte expression length, 4 skipped bytes, then
		/// the token bytes. For example, a length of 20 leaves 14 token bytes. A length of 0 reads
		/// nothing and leaves formulaData null.
		/// </summary>
		public void ReadFormula(XlReader reader, int formulaLength) {
			if (formulaLength == 0)
				return;
			this.expressionLength = reader.ReadUInt16();
			reader.Seek(4, System.IO.SeekOrigin.Current);
			this.formulaData = reader.ReadBytes(formulaLength - 6); 
		}
		/// <summary>
		/// Sets the name, and when a formula was read, converts its tokens through the builder's
		/// RPN context into the shape's macro expression.
		/// </summary>
		public void Execute(XlsContentBuilder contentBuilder, ModelShape shape) {
			ExecuteName(shape.DrawingObject);
			if (this.formulaData != null) {
				ParsedExpression macros = contentBuilder.RPNContext.BinaryToExpression(this.formulaData, this.expressionLength);
				shape.Macro.Expression = macros;
			}
		}
		public void Execute(XlsContentBuilder contentBuilder, FormControlBase control) {
			ExecuteName(control.DrawingObject);
			if (this.formulaData != null) {
				ParsedExpression macros = contentBuilder.RPNContext.BinaryToExpression(this.formulaData, this.expressionLength);
				control.Macro = macros;
			}
		}
		public void Execute(XlsContentBuilder contentBuilder, Picture picture) {
			ExecuteName(picture.DrawingObject);
			if (this.formulaData != null) {
				ParsedExpression macros = contentBuilder.RPNContext.BinaryToExpression(this.formulaData, this.expressionLength);
				picture.Macro.Expression = macros;
			}
		}
		/// <summary>
		/// A null or empty name leaves the drawing object's existing name in place.
		/// </summary>
		public void ExecuteName(DrawingObject drawingObject) {
			if (!string.IsNullOrEmpty(this.name))
				drawingObject.SetNameCore(this.name);
		}
		public void Execute(XlsContentBuilder contentBuilder, Chart chart) {
			if (!string.IsNullOrEmpty(name))
				chart.DrawingObject.SetNameCore(this.name);
			if (this.formulaData != null) {
				ParsedExpression macros = contentBuilder.RPNContext.BinaryToExpression(this.formulaData, this.expressionLength);
			}
		}

	}
}
