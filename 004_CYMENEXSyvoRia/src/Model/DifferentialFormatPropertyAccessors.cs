/*
 * Pairs each property of a DifferentialFormat with the flag that says whether the format sets it,
 * using one stateless class per property behind IDifferentialFormatPropertyAccessor<T>. GetApply
 * reads a flag from a flag group, and GetValue reads the matching stored value, so generic code
 * can treat number format, font and fill properties alike. The number format and font accessors
 * read FirstFlags, while the fill accessors read SecondFlags. No accessor keeps state, so one
 * instance can serve any number of formats. GetValue never consults the flag, so a caller that
 * must honor it has to check GetApply itself.
 */
#region Using Directives
using CYMENEX.Export.Xl;


#endregion

namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// The number format index is stored on the format itself, not inside FontInfo or FillInfo, but
	/// its flag still sits in FirstFlags with the font flags.
	/// </summary>
	public class DifferentialFormatNumberFormatInfoIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor<int> Members
		public bool GetApply(DifferentialFormat differentialFormat) {
			return differentialFormat.FirstFlags.ApplyNumberFormat;
		}
		/// <summary>
		/// Returns the stored index whatever ApplyNumberFormat holds, so the two results must be
		/// read as a pair.
		/// </summary>
		public int GetValue(DifferentialFormat differentialFormat) {
			return differentialFormat.NumberFormatIndex;
		}
		#endregion
	}

	#region Font Properties
	/// <summary>
	/// Every font accessor has the same shape: the flag comes from FirstFlags and the value from
	/// FontInfo.
	/// </summary>
	public class DifferentialFormatFontNameAccessor : IDifferentialFormatPropertyAccessor<string> {
		#region IDifferentialFormatPropertyAccessor<string> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontName;
		}
		/// <summary>
		/// The name is passed through as stored, and no check for null or empty text happens here.
		/// </summary>
		public string GetValue(DifferentialFormat format) {
			return format.FontInfo.Name;
		}
		#endregion
	}

	public class DifferentialFormatFontColorIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor<int> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontColor;
		}
		/// <summary>
		/// Yields the index as stored, with no range check against any table.
		/// </summary>
		public int GetValue(DifferentialFormat format) {
			return format.FontInfo.ColorIndex;
		}
		#endregion
	}

	/// <summary>
	/// Bool accessors report two separate facts: GetApply tells whether the format sets the style
	/// at all, and GetValue tells whether it turns the style on. For example, with ApplyFontBold
	/// true and Bold false, GetApply gives true and GetValue gives false, so the format explicitly
	/// sets bold off. With ApplyFontBold false, the format leaves bold alone whatever Bold holds.
	/// </summary>
	public class DifferentialFormatFontBoldAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontBold;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.Bold;
		}
		#endregion
	}

	public class DifferentialFormatFontExtendAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontExtend;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.Extend;
		}
		#endregion
	}

	public class DifferentialFormatFontCondenseAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontCondense;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.Condense;
		}
		#endregion
	}

	public class DifferentialFormatFontItalicAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontItalic;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.Italic;
		}
		#endregion
	}

	public class DifferentialFormatFontOutlineAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontOutline;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.Outline;
		}
		#endregion
	}

	public class DifferentialFormatFontShadowAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontShadow;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.Shadow;
		}
		#endregion
	}

	public class DifferentialFormatFontStrikeThroughAccessor : IDifferentialFormatPropertyAccessor<bool> {
		#region IDifferentialFormatPropertyAccessor<bool> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontStrikeThrough;
		}
		public bool GetValue(DifferentialFormat format) {
			return format.FontInfo.StrikeThrough;
		}
		#endregion
	}
	/// <summary>
	/// Charset and family come back as plain ints, so any mapping to named values is left to the
	/// caller.
	/// </summary>
	public class DifferentialFormatFontCharsetAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor<int> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontCharset;
		}
		public int GetValue(DifferentialFormat format) {
			return format.FontInfo.Charset;
		}
		#endregion
	}

	public class DifferentialFormatFontFamilyAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor<int> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontFamily;
		}
		public int GetValue(DifferentialFormat format) {
			return format.FontInfo.FontFamily;
		}
		#endregion
	}
	/// <summary>
	/// Size is a double, so fractional sizes pass through without rounding.
	/// </summary>
	public class DifferentialFormatFontSizeAccessor : IDifferentialFormatPropertyAccessor<double> {
		#region IDifferentialFormatPropertyAccessor<double> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontSize;
		}
		public double GetValue(DifferentialFormat format) {
			return format.FontInfo.Size;
		}
		#endregion
	}

	/// <summary>
	/// Enum accessors return the stored member as is, and no check here confirms that it is a
	/// defined member of the enum.
	/// </summary>
	public class DifferentialFormatFontSchemeStyleAccessor : IDifferentialFormatPropertyAccessor<XlFontSchemeStyles> {
		#region IDifferentialFormatPropertyAccessor<XlFontSchemeStyles> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontSchemeStyle;
		}
		public XlFontSchemeStyles GetValue(DifferentialFormat format) {
			return format.FontInfo.SchemeStyle;
		}
		#endregion
	}
	public class DifferentialFormatFontScriptAccessor : IDifferentialFormatPropertyAccessor<XlScriptType> {
		#region IDifferentialFormatPropertyAccessor<XlScriptType> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontScript;
		}
		public XlScriptType GetValue(DifferentialFormat format) {
			return format.FontInfo.Script;
		}
		#endregion
	}

	/// <summary>
	/// Underline follows the same flag and value pairing as the other enum-valued font properties
	/// above.
	/// </summary>
	public class DifferentialFormatFontUnderlineAccessor : IDifferentialFormatPropertyAccessor<XlUnderlineType> {
		#region IDifferentialFormatPropertyAccessor<XlUnderlineType> Members
		public bool GetApply(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontUnderline;
		}
		public XlUnderlineType GetValue(DifferentialFormat format) {
			return format.FontInfo.Underline;
		}
		#endregion
	}
	#endregion

	#region Fill Properties
	/// <summary>
	/// Fill accessors take their flag from SecondFlags and their value from FillInfo, unlike every
	/// accessor above.
	/// </summary>
	public class DifferentialFormatFillPatternTypeAccessor : IDifferentialFormatPropertyAccessor<XlPatternType> {
		#region IDifferentialFormatPropertyAccessor<XlPatternType> Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyFillPatternType;
		}
		public XlPatternType GetValue(DifferentialFormat format) {
			return format.FillInfo.PatternType;
		}
		#endregion
	}

	/// <summary>
	/// The pattern type and the foreground color index have separate flags, so a format can set one
	/// without the other.
	/// </summary>
	public class DifferentialFormatFillForeColorIndexAccessor : IDifferentialFormatPropertyAccessor<int> {
		#region IDifferentialFormatPropertyAccessor<int> Members
		public bool GetApply(DifferentialFormat format) {
			return format.SecondFlags.ApplyFillForeColor;
		}
		public int GetValue(DifferentialFormat format) {
			return format.FillInfo.ForeColorIndex;
		}
		#endregion
	}
	#endregion
}
