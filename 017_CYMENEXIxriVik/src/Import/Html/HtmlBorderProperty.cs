/*
 * Collects a border's width, color and line style from HTML, each with a flag recording whether it
 * was set explicitly. Only flagged parts are written to a model border or merged into another
 * property, so unset parts fall through to the target, the parent or the other operand. Each
 * setter raises its flag, and CopyFrom copies values and flags together. A style is written as
 * None when the width was explicitly set to zero or less.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.Html {
	#region HtmlBorderProperty
	public class HtmlBorderProperty {
		#region Static Members
		static readonly int DefaultWidth = 0;
		static readonly Color DefaultColor = Color.Black;
		static readonly BorderLineStyle DefauLineStyle = BorderLineStyle.None;
		#endregion
		#region Fields
		int width;
		Color color;
		BorderLineStyle lineStyle;
		bool useWidth;
		bool useColor;
		bool useLineStyle;
		#endregion
		/// <summary>
		/// Every Use flag starts false, so a new instance reports IsDefaultProperties as true.
		/// </summary>
		public HtmlBorderProperty() {
			this.color = DXColor.Empty;
		}
		#region Border
		public int Width {
			get { return this.width; }
			set {
				this.width = value;
				this.useWidth = true;
			}
		}
		public Color Color {
			get { return this.color; }
			set {
				this.color = value;
				this.useColor = true;
			}
		}
		public BorderLineStyle LineStyle {
			get { return this.lineStyle; }
			set {
				this.lineStyle = value;
				this.useLineStyle = true;
			}
		}
		public bool UseColor { get { return this.useColor; } }
		public bool UseLineStyle { get { return this.useLineStyle; } }
		public bool UseWidth { get { return this.useWidth; } }
		#endregion
		public void CopyFrom(HtmlBorderProperty source) {
			this.width = source.width;
			this.color = source.color;
			this.lineStyle = source.lineStyle;
			this.useWidth = source.useWidth;
			this.useColor = source.useColor;
			this.useLineStyle = source.useLineStyle;
		}
		/// <summary>
		/// Writes only the flagged parts. For example, a style of Solid with an explicit width of 0
		/// writes width 0 and style None, while Solid with no width set writes Solid.
		/// </summary>
		public void Apply(BorderBase border) {
			if (this.UseWidth)
				border.Width = Width;
			if (this.UseColor)
				border.SetColorIndex(this.color);
			if (this.UseLineStyle) {
				if (!this.UseWidth || this.Width > 0)
					border.Style = this.LineStyle;
				else
					border.Style = BorderLineStyle.None;
			}
		}
		/// <summary>
		/// The parent's width is used only when this property sets its own color or style, and the
		/// parent's style only when this property sets its own color or width. A property that sets
		/// nothing therefore leaves the border untouched. The zero-width check looks only at this
		/// property's width, never the parent's.
		/// </summary>
		public void Apply(BorderBase border, HtmlBorderProperty parent) {
			if (this.UseWidth)
				border.Width = Width;
			else if (parent.UseWidth && (UseColor || UseLineStyle))
				border.Width = parent.Width;
			if (this.UseColor)
				border.SetColorIndex(this.color);
			if (this.UseLineStyle) {
				if (!this.UseWidth || this.Width > 0)
					border.Style = this.LineStyle;
				else
					border.Style = BorderLineStyle.None;
			}
			else if (parent.UseLineStyle && (UseColor || UseWidth))
				border.Style = parent.LineStyle;
		}
		/// <summary>
		/// Returns true when at least one part was written, so the caller can tell whether the
		/// border changed. Unlike the other overloads, the color is resolved through the given
		/// color provider.
		/// </summary>
		public bool Apply(BorderInfo border, IColorProvider colorProvider) {
			bool result = false;
			if (UseWidth) {
				border.Width = Width;
				result = true;
			}
			if (this.UseColor) {
				border.SetColorIndex(colorProvider, this.color);
				result = true;
			}
			if (this.UseLineStyle) {
				result = true;
				if (!this.UseWidth || this.Width > 0)
					border.Style = this.LineStyle;
				else
					border.Style = BorderLineStyle.None;
			}
			return result;
		}
		public bool IsDefaultProperties() {
			return !UseWidth && !UseColor && !UseLineStyle;
		}
		/// <summary>
		/// For each part this instance wins if its flag is set, otherwise the other's value is
		/// taken. A part set in neither stays unset in the result.
		/// </summary>
		public HtmlBorderProperty MergeWith(HtmlBorderProperty other) {
			HtmlBorderProperty result = new HtmlBorderProperty();
			if (UseLineStyle)
				result.LineStyle = LineStyle;
			else if (other.UseLineStyle)
				result.LineStyle = other.LineStyle;
			if (UseColor)
				result.Color = Color;
			else if (other.UseColor)
				result.Color = other.Color;
			if (UseWidth)
				result.Width = Width;
			else if (other.UseWidth)
				result.Width = other.Width;
			return result;
		}
		/// <summary>
		/// Like MergeWith, but a parent value equal to the static default is not inherited: style
		/// None, width 0, or black. Color is compared by ARGB, so any color with black's ARGB
		/// counts as black. For example, a parent with an explicit width of 0 leaves the result's
		/// width unset.
		/// </summary>
		public HtmlBorderProperty MergeWithParent(HtmlBorderProperty parent) {
			HtmlBorderProperty result = new HtmlBorderProperty();
			if (UseLineStyle)
				result.LineStyle = LineStyle;
			else if (parent.UseLineStyle && parent.LineStyle != DefauLineStyle)
				result.LineStyle = parent.LineStyle;
			if (UseColor)
				result.Color = Color;
			else if (parent.UseColor && parent.Color.ToArgb() != DefaultColor.ToArgb())
				result.Color = parent.Color;
			if (UseWidth)
				result.Width = Width;
			else if (parent.UseWidth && parent.Width != DefaultWidth)
				result.Width = parent.Width;
			return result;
		}
		/// <summary>
		/// Colors are compared with the Color == operator, which also compares name and state, so a
		/// named black and an ARGB black are not equal here.
		/// </summary>
		public bool IsEqual(HtmlBorderProperty border) {
			return Width == border.Width &&
					Color == border.Color &&
					LineStyle == border.LineStyle &&
					UseColor == border.UseColor &&
					UseLineStyle == border.UseLineStyle &&
					UseWidth == border.UseWidth;
		}
	}
	#endregion
}
