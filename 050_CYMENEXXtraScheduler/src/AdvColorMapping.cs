/*
 * Converts a Color to and from the form a data source stores it in: a Color instance, a color
 * string, or an int read as ARGB or OLE. An explicit ColorSaving wins unless it is Default. In
 * that case innerColorSavingType decides, and it is derived from SourceType. Setting SourceType
 * re-derives this fallback. Until SourceType is set, the fallback is ARGB ints. Subclasses call
 * GetValueFromColor when reading a property and ValueToColor when writing one.
 */
using System;
using System.Drawing;
using System.Globalization;
using CYMENEX.Utils;

namespace CYMENEX.XtraScheduler
{
	#region AdvColorMapping
	public abstract class AdvColorMapping : MappingBase
	{
		/// <summary>
		/// Fallback used whenever ColorSaving is Default; UpdateInnerColorSavingType only ever sets
		/// it to ColorInstance, ColorString or ArgbColor.
		/// </summary>
		DXColorSavingType innerColorSavingType = DXColorSavingType.ArgbColor;
		DXColorSavingType colorSaving;
		Type sourceType = null;
		#region Properties

		public DXColorSavingType ColorSaving { get { return colorSaving; } set { colorSaving = value; } }
		public override Type Type { get { return typeof(object); } }
		internal Type SourceType
		{
			get { return sourceType; }
			set
			{
				// Assigning the same type again skips re-deriving the fallback.
				if (sourceType == value)
					return;
				sourceType = value;
				UpdateInnerColorSavingType();
			}
		}
		#endregion

		protected object GetValueFromColor(Color color)
		{
			switch (ColorSaving != DXColorSavingType.Default ? ColorSaving : innerColorSavingType)
			{
				case DXColorSavingType.ColorInstance: return color;
				case DXColorSavingType.ColorString: return Internal.WinColorToStringSerializer.ColorToString(color);
				case DXColorSavingType.ArgbColor: return color.ToArgb();
				// Reached for OleColor and any other non-Default choice, so those colors are
				// stored as OLE ints.
				default: return color.ToOle();
			}
		}
		protected Color ValueToColor(object value)
		{
			// A missing value, either null or DBNull, goes to the string deserializer with null
			// before the storage form is considered, so the ColorInstance cast below never sees
			// null.
			if (value == null || value is DBNull)
				return Internal.WinColorToStringSerializer.StringToColor(null);

			switch (ColorSaving != DXColorSavingType.Default ? ColorSaving : innerColorSavingType)
			{
				case DXColorSavingType.ColorInstance: return (Color)value;
				case DXColorSavingType.ColorString: return Internal.WinColorToStringSerializer.StringToColor(value.ToString());
				case DXColorSavingType.ArgbColor:
				default: return GetColorFromInt(value);
			}
		}
		Color GetColorFromInt(object val)
		{
			// Going through Int64 and then casting to int lets a value stored as a wider type wrap
			// in an unchecked context; for example 4294901760 becomes -65536.
			int intColor = (int)Convert.ToInt64(val, CultureInfo.InvariantCulture);
			// Applies the same ColorSaving-then-fallback rule as the switches above; any result
			// other than ArgbColor decodes the int as OLE.
			if (ColorSaving == DXColorSavingType.Default ? innerColorSavingType == DXColorSavingType.ArgbColor : ColorSaving == DXColorSavingType.ArgbColor)
				return DXColor.FromArgb(intColor);
			else
				return DXColor.FromOle(intColor);
		}
		/// <summary>
		/// Maps SourceType Color to ColorInstance and string to ColorString; anything else,
		/// including null, falls back to ArgbColor.
		/// </summary>
		void UpdateInnerColorSavingType()
		{
			if (sourceType == typeof(Color)) { innerColorSavingType = DXColorSavingType.ColorInstance; return; }
			if (sourceType == typeof(string)) { innerColorSavingType = DXColorSavingType.ColorString; return; }
			innerColorSavingType = DXColorSavingType.ArgbColor;
		}
	}
	#endregion
}
