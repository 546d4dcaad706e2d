using System.Drawing;
using CYMENEX.Data;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.Html;

namespace CYMENEX.IxriVik.Export.Html {
	/// <summary>
	/// These are the fragments written by the HTML export. The first five are delimiters for
	/// building markup, e.g. OpenTag + TagIsClose + Body + CloseTag gives "&lt;/body&gt;". Values
	/// are written as they stand, such as "p" and "&amp;nbsp".
	/// </summary>
	public static class HtmlKeywords {
		public static readonly string OpenTag = "<";
		public static readonly string CloseTag = ">";
		public static readonly string TagIsClose = "/";
		public static readonly string Equal = "=";
		public static readonly string Semicolumn = ";";
		public static readonly string Html = "html";
		public static readonly string Head = "head";
		public static readonly string Body = "body";
		public static readonly string Underline = "underline";
		public static readonly string Italic = "italic";
		public static readonly string Bold = "bold";
		public static readonly string Paragraph = "p";
		public static readonly string Code = "code";
		public static readonly string NonBreakingSpace = "&nbsp";
		public static readonly string ParagraphAlignment = "align";
		public static readonly string LeftAlignment = "left";
		public static readonly string RightAlignment = "right";
		public static readonly string CenterAlignment = "center";
		public static readonly string JustifyAlignment = "justify";
		public static readonly string Superscript = "sup";
		public static readonly string Subscript = "sub";
		public static readonly string Image = "img";
		public static readonly string CData = "CData";
	}
}
