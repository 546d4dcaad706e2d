/*
 * Rescales integer, float, size and margin values from one resolution to another by multiplying
 * them by the ratio toDpi / fromDpi. Overloads that take DXGraphicsUnit values turn each unit into
 * a dpi with DXGraphicsDpi.UnitToDpi and hand off to the matching dpi overload. Every dpi overload
 * returns its input untouched when both resolutions are equal.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.Drawing {
	public static class DXGraphicsUnitConverter {
		/// <summary>
		/// The ratio is worked out in double precision, for example 96 to 300 dpi gives 3.125.
		/// </summary>
		static double GetScale(float fromDpi, float toDpi) {
			return (double)toDpi / (double)fromDpi;
		}
		static int Conv(int val, double scale) {
			// Convert.ToInt32 rounds to the nearest integer with ties going to the even one, so 10
			// at scale 1.25 becomes 12, and a product outside the int range throws
			// OverflowException.
			return System.Convert.ToInt32(val * scale);
		}
		static float ConvF(float val, double scale) {
			return (float)(val * scale) + 0f;
		}
		public static int Convert(int val, float fromDpi, float toDpi) {
			// An exact float comparison, so only identical dpi values skip the multiplication and
			// give the value back with no rounding.
			if (fromDpi == toDpi) {
				return val;
			} else {
				double scale = GetScale(fromDpi, toDpi);
				return Conv(val, scale);
			}
		}
		public static float Convert(float val, float fromDpi, float toDpi) {
			if (fromDpi == toDpi)
				return val;
			else {
				double scale = GetScale(fromDpi, toDpi);
				return ConvF(val, scale);
			}
		}
		public static float Convert(float val, DXGraphicsUnit fromUnit, DXGraphicsUnit toUnit) {
			return DXGraphicsUnitConverter.Convert(val, DXGraphicsDpi.UnitToDpi(fromUnit), DXGraphicsDpi.UnitToDpi(toUnit));
		}
		public static Size Convert(Size size, float fromDpi, float toDpi) {
			if (fromDpi == toDpi) {
				return size;
			} else {
				double scale = GetScale(fromDpi, toDpi);
				// Each side is rounded on its own, for example Size(100, 50) from 96 to 72 dpi has
				// scale 0.75 and becomes Size(75, 38).
				return new Size(Conv(size.Width, scale), Conv(size.Height, scale));
			}
		}
		public static SizeF Convert(SizeF size, float fromDpi, float toDpi) {
			if (fromDpi == toDpi) {
				return size;
			} else {
				double scale = GetScale(fromDpi, toDpi);
				return new SizeF(ConvF(size.Width, scale), ConvF(size.Height, scale));
			}
		}
		public static SizeF Convert(SizeF size, DXGraphicsUnit fromUnit, DXGraphicsUnit toUnit) {
			return DXGraphicsUnitConverter.Convert(size, DXGraphicsDpi.UnitToDpi(fromUnit), DXGraphicsDpi.UnitToDpi(toUnit));
		}
		public static DXMargins Convert(DXMargins margins, float fromDpi, float toDpi) {
			if (fromDpi == toDpi) {
				// When the dpis match, the argument itself comes back. Otherwise all four edges
				// are scaled into a freshly built DXMargins.
				return margins;
			} else {
				double scale = GetScale(fromDpi, toDpi);
				DXMargins result = new DXMargins();
				result.Left = ConvF(margins.Left, scale);
				result.Right = ConvF(margins.Right, scale);
				result.Top = ConvF(margins.Top, scale);
				result.Bottom = ConvF(margins.Bottom, scale);
				return result;
			}
		}
		internal static MarginsF Convert(MarginsF val, float fromDpi, float toDpi) {
			if (fromDpi == toDpi) {
				return val;
			} else {
				double scale = GetScale(fromDpi, toDpi);
				MarginsF result = new MarginsF();
				result.Left = ConvF(val.Left, scale);
				result.Right = ConvF(val.Right, scale);
				result.Top = ConvF(val.Top, scale);
				result.Bottom = ConvF(val.Bottom, scale);
				return result;
			}
		}
		internal static MarginsF Convert(MarginsF margins, DXGraphicsUnit fromUnit, DXGraphicsUnit toUnit) {
			return DXGraphicsUnitConverter.Convert(margins, DXGraphicsDpi.UnitToDpi(fromUnit), DXGraphicsDpi.UnitToDpi(toUnit));
		}
	}
}
