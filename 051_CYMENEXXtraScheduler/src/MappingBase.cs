/*
 * Typed mapping bases that turn raw data source values into property values. Each one fixes the
 * reported Type and supplies a static converter that maps DBNull to a neutral value. The color
 * mapping instead converts in both directions according to ColorSaving, storing a string, an ARGB
 * integer or the integer from DXColor.ToOle.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Design;
using System.Globalization;
namespace CYMENEX.XtraScheduler {
	#region ColorPropertyMapping
	public abstract class ColorPropertyMapping : MappingBase {
		ColorSavingType colorSaving;
		public ColorSavingType ColorSaving { get { return colorSaving; } set { colorSaving = value; } }
		public override Type Type { get { return typeof(object); } }
		/// <summary>
		/// In Color mode the string is returned unchanged; otherwise it is parsed into a Color and
		/// stored as its ARGB or OLE integer.
		/// </summary>
		protected internal virtual object GetValueFromString(string colorValue) {
			if (ColorSaving == ColorSavingType.Color)
				return colorValue;
			else {
				Color color = WinColorToStringSerializer.StringToColor(colorValue);
				if (ColorSaving == ColorSavingType.ArgbColor)
					return color.ToArgb();
				else
					return CYMENEX.Utils.DXColor.ToOle(color);
			}
		}
		/// <summary>
		/// Null, DBNull and any value that parses as integer 0 give null. A value beyond Int32,
		/// such as 4278190080, fails TryParse and still goes on to GetColorFromInt.
		/// </summary>
		protected internal virtual string ValueToString(object val) {
			if (val == null || val is DBNull)
				return null;
			if (ColorSaving == ColorSavingType.Color)
				return val as string;
			else {
				int intValue;
				if (Int32.TryParse(val.ToString(), out intValue))
					if (intValue == 0)
						return null;
				return WinColorToStringSerializer.ColorToString(GetColorFromInt(val));
			}
		}
		protected internal virtual Color GetColorFromInt(object val) {
			// Going through Int64 lets values above Int32.MaxValue convert; the cast then keeps
			// the low 32 bits in an unchecked context, so 4278190080 becomes -16777216, the ARGB
			// form of opaque black.
			int intValue = (int)Convert.ToInt64(val, CultureInfo.InvariantCulture);
			if (ColorSaving == ColorSavingType.ArgbColor)
				return CYMENEX.Utils.DXColor.FromArgb(intValue);
			else
				return CYMENEX.Utils.DXColor.FromOle((int)intValue);
		}
	}
	#endregion
	#region BooleanPropertyMapping
	public abstract class BooleanPropertyMapping : MappingBase {
		public override Type Type { get { return typeof(bool); } }
		/// <summary>
		/// DBNull gives false; other values go through Convert, so the number 1 gives true while
		/// text must read True or False.
		/// </summary>
		protected internal static bool ValueToBoolean(object val) {
			if (val is DBNull)
				return false;
			return Convert.ToBoolean(val, CultureInfo.InvariantCulture);
		}
	}
	#endregion
	#region ObjectPropertyMapping
	public abstract class ObjectPropertyMapping : MappingBase {
		public override Type Type { get { return typeof(object); } }
		/// <summary>
		/// Only DBNull is replaced, by null; every other value is returned unchanged.
		/// </summary>
		protected internal static object ValueToObject(object val) {
			if (val is DBNull)
				return null;
			return val;
		}
	}
	#endregion
	#region IntegerPropertyMapping
	public abstract class IntegerPropertyMapping : MappingBase {
		public override Type Type { get { return typeof(Int32); } }
		/// <summary>
		/// DBNull gives 0; fractional numbers round to the nearest even integer, so 2.5 gives 2,
		/// and values outside the Int32 range throw OverflowException.
		/// </summary>
		protected internal static Int32 ValueToInt32(object val) {
			if (val is DBNull)
				return 0;
			return Convert.ToInt32(val, CultureInfo.InvariantCulture);
		}
	}
	#endregion
	#region StringPropertyMapping
	public abstract class StringPropertyMapping : MappingBase {
		public override Type Type { get { return typeof(string); } }
		/// <summary>
		/// DBNull gives the empty string; other values are formatted with the invariant culture, so
		/// 1.5 becomes "1.5" whatever the current culture is.
		/// </summary>
		protected internal static string ValueToString(object val) {
			if (val is DBNull)
				return String.Empty;
			return Convert.ToString(val, CultureInfo.InvariantCulture);
		}
	}
	#endregion
}
