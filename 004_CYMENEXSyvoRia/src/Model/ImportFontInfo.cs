/*
 * Holds optional font attributes. Every value-typed attribute is nullable, so an unset attribute
 * reads null and can be told apart from an explicit false or zero.
 */
#region Using Directives

using CYMENEX.Export.Xl;

#endregion

namespace CYMENEX.SyvoRia.Model {
	public class ImportFontInfo {
		#region Properties
		public bool? Bold { get; set; }
		public bool? Condense { get; set; }
		public bool? Extend { get; set; }
		public bool? Italic { get; set; }
		public bool? Outline { get; set; }
		public bool? Shadow { get; set; }
		public bool? StrikeThrough { get; set; }
		public XlFontSchemeStyles? SchemeStyle { get; set; }
		public XlScriptType? Script { get; set; }
		public XlUnderlineType? Underline { get; set; }
		public int? Charset { get; set; }
		public int? FontFamily { get; set; }
		public double? Size { get; set; }
		public int? ColorIndex { get; set; }
		/// <summary>
		/// Unset also reads as null for the name, since string is a reference type.
		/// </summary>
		public string Name { get; set; }
		#endregion
	}
}
