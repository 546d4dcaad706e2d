/*
 * SVG element, attribute and keyword names kept as constants, so each name is spelled in one
 * place.
 */
namespace CYMENEX.Diagram.Core.Native {
	internal static class SvgConst {
		public const string Svg = "svg";
		public const string Width = "width";
		public const string Height = "height";
		public const string Xmlns = "xmlns";

		public const string Rect = "rect";
		public const string X = "x";
		public const string Y = "y";
		public const string Fill = "fill";
		public const string Stroke = "stroke";
		/// <summary>
		/// The constant name says thickness, but its value is the SVG attribute stroke-width.
		/// </summary>
		public const string StrokeThickness = "stroke-width";
		public const string StrokeDashArray = "stroke-dasharray";

		public const string Text = "text";
		public const string FontFamily = "font-family";
		public const string FontSize = "font-size";
		public const string FontStretch = "font-stretch";
		public const string FontStyle = "font-style";
		public const string FontWeight = "font-weight";
		/// <summary>
		/// In SVG, tspan is a sub-span of a text element, and dy shifts it vertically relative to
		/// the previous position.
		/// </summary>
		public const string TSpan = "tspan";
		public const string Dy = "dy";
		public const string WordSpacing = "word-spacing";
		public const string TextAnchor = "text-anchor";
		public const string Style = "style";

		public const string G = "g";
		public const string Transform = "transform";

		/// <summary>
		/// clip-path is the attribute that refers to a clip and clipPath is the element that
		/// defines it; SVG is case-sensitive, so the spellings must stay distinct.
		/// </summary>
		public const string ClipPathAttribute = "clip-path";
		public const string ClipPathRule = "clipPath";

		public const string Image = "image";
		/// <summary>
		/// XRef holds a bare href, with no xlink prefix.
		/// </summary>
		public const string XRef = "href";
		public const string Id = "id";

		public const string Pt = "pt";
		public const string Url = "url";

		public const string Matrix = "matrix";

		public const string Middle = "middle";
		public const string Start = "start";
		public const string End = "end";

		/// <summary>
		/// nameof yields the string Item, so renaming this constant also changes its value.
		/// </summary>
		public const string Item = nameof(Item);

		/// <summary>
		/// In SVG, xMidYMid centers the image; meet fits it inside, slice fills and crops, and none
		/// stretches it.
		/// </summary>
		public const string PreserveAspectRatio = "preserveAspectRatio";
		public const string XMidYMid = "xMidYMid";
		public const string Meet = "meet";
		public const string Slice = "slice";
		public const string None = "none";

		/// <summary>
		/// Data URI prefix: appending base64-encoded PNG bytes gives an image reference that can be
		/// embedded.
		/// </summary>
		public const string Base64prefix = "data:image/png;base64,";
		public const string TextDecorationLine = "text-decoration-line";
		public const string Underline = "underline";
		public const string StrikeThrough = "line-through";

		/// <summary>
		/// Unlike the lowercase SVG names above, these names are PascalCase.
		/// </summary>
		public const string SvgElementFill = "Fill";
		public const string SvgElementStroke = "Stroke";
		public const string SvgElementFillOpacity = "FillOpacity";
		public const string SvgElementStrokeOpacity = "StrokeOpacity";
		public const string SvgElementContent = "Content";
		public const string SvgElementParent = "Parent";
	}
}
