/*
 * Defines one property accessor class per font setting of a cell range: italic, name, outline,
 * script, size, strike-through, style, scheme style and underline type. Each class passes its
 * range to RangeFormatsValuePropertyAccessor and overrides only CreateModifier, which returns a
 * new modifier of the matching property type. The value type of each accessor must match the type
 * of its modifier, or the override does not compile. Reading and writing the values across the
 * range is handled by the shared base, so each class here adds just the pairing of a value type
 * with a modifier.
 */
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
	#region FontItalicPropertyAccessor
	public class FontItalicPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
	{
		public FontItalicPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		/// <summary>
		/// A new modifier is created on each call, and no state is kept between calls.
		/// </summary>
		protected internal override FormatBasePropertyModifier<bool> CreateModifier()
		{
			return new FontItalicPropertyModifier();
		}
	}
	#endregion
	#region FontNamePropertyAccessor
	public class FontNamePropertyAccessor : RangeFormatsValuePropertyAccessor<string>
	{
		public FontNamePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<string> CreateModifier()
		{
			return new FontNamePropertyModifier();
		}
	}
	#endregion
	#region FontOutlinePropertyAccessor
	public class FontOutlinePropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
	{
		public FontOutlinePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<bool> CreateModifier()
		{
			return new FontOutlinePropertyModifier();
		}
	}
	#endregion
	#region FontScriptPropertyAccessor
	/// <summary>
	/// The script setting uses the export library's XlScriptType, not a type from the spreadsheet
	/// API.
	/// </summary>
	public class FontScriptPropertyAccessor : RangeFormatsValuePropertyAccessor<XlScriptType>
	{
		public FontScriptPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<XlScriptType> CreateModifier()
		{
			return new FontScriptPropertyModifier();
		}
	}
	#endregion
	#region FontSizePropertyAccessor
	/// <summary>
	/// Font size is a double, so fractional point sizes can be passed to the modifier unchanged.
	/// </summary>
	public class FontSizePropertyAccessor : RangeFormatsValuePropertyAccessor<double>
	{
		public FontSizePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<double> CreateModifier()
		{
			return new FontSizePropertyModifier();
		}
	}
	#endregion
	#region FontStrikeThroughPropertyAccessor
	public class FontStrikeThroughPropertyAccessor : RangeFormatsValuePropertyAccessor<bool>
	{
		public FontStrikeThroughPropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<bool> CreateModifier()
		{
			return new FontStrikeThroughPropertyModifier();
		}
	}
	#endregion
	#region FontStylePropertyAccessor
	/// <summary>
	/// This is the only accessor in the group typed with the API's SpreadsheetFontStyle. The other
	/// enum-typed accessors use types from the export library.
	/// </summary>
	public class FontStylePropertyAccessor : RangeFormatsValuePropertyAccessor<Spreadsheet.SpreadsheetFontStyle>
	{
		public FontStylePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<Spreadsheet.SpreadsheetFontStyle> CreateModifier()
		{
			return new FontStylePropertyModifier();
		}
	}
	#endregion
	#region FontSchemeStylePropertyAccessor
	/// <summary>
	/// The scheme style takes the export library's XlFontSchemeStyles type.
	/// </summary>
	public class FontSchemeStylePropertyAccessor : RangeFormatsValuePropertyAccessor<XlFontSchemeStyles>
	{
		public FontSchemeStylePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<XlFontSchemeStyles> CreateModifier()
		{
			return new FontSchemeStylePropertyModifier();
		}
	}
	#endregion
	#region FontUnderlineTypePropertyAccessor
	/// <summary>
	/// The underline kind is handled as XlUnderlineType, not as a plain bool.
	/// </summary>
	public class FontUnderlineTypePropertyAccessor : RangeFormatsValuePropertyAccessor<XlUnderlineType>
	{
		public FontUnderlineTypePropertyAccessor(CellRangeBase range)
			: base(range)
		{
		}
		protected internal override FormatBasePropertyModifier<XlUnderlineType> CreateModifier()
		{
			return new FontUnderlineTypePropertyModifier();
		}
	}
	#endregion
}
