/*
 * Converts image adjustment values between plain floats, fixed-point integers scaled by 65536, and
 * 0-to-1 percentages for contrast, brightness and crop. The overloads that take a unit string
 * first pass the value through ConvertToFloat: "f" divides by 65536, "%" divides by 100, and any
 * other unit leaves the value as is. They then call the float overloads.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public static class HFValueConverter {
		const int fractionalCoeff = 65536;
		public static float ConvertContrastToPercentage(string unitType, float contrast) {
			return ConvertContrastToPercentage(ConvertToFloat(unitType, contrast));
		}
		/// <summary>
		/// This is piecewise: values up to 1 are halved, and values up to 100 use 1 - 1/(2c). For
		/// example, 0.5 gives 0.25, 2 gives 0.75, and anything above 100 gives 1.
		/// </summary>
		public static float ConvertContrastToPercentage(float contrast) {
			if(contrast <= 1f)
				return contrast / 2f;
			else if(contrast > 1f && contrast <= 100f)
				return 1 - 1f / (2f * contrast);
			else
				return 1f;
		}
		/// <summary>
		/// The input is read as a 0-to-1 percentage. Below 0.5 the mapping is linear, so 0.25 gives
		/// 32768. From 0.5 up it is reciprocal, so 0.75 gives 65536/0.5 = 131072. An input of 1 or
		/// more gives int.MaxValue.
		/// </summary>
		public static int ConvertContrastToFraction(float contrast) {
			if(contrast < 1f) {
				double value;
				if(contrast < 0.5f)
					value = fractionalCoeff * 2f * contrast;
				else
					value = fractionalCoeff / (2f * (1f - contrast));
				return (int)Math.Round(value, MidpointRounding.AwayFromZero);
			}
			else
				return int.MaxValue;
		}
		public static float ConvertBrightnessToPercentage(string unitType, float brightness) {
			return ConvertBrightnessToPercentage(ConvertToFloat(unitType, brightness));
		}
		public static float ConvertBrightnessToPercentage(float brightness) {
			// Inputs outside -0.5 to 0.5 fall back to 0.5 rather than being clamped. An input of
			// 0.2 gives 0.7.
			if(brightness >= -0.5 && brightness <= 0.5)
				return brightness + 0.5f;
			else
				return 0.5f;
		}
		public static int ConvertBrightnessToFraction(float brightness) {
			// A percentage of 0.75 gives 0.25 * 65536 = 16384.
			return (int)Math.Round((brightness - 0.5) * fractionalCoeff, MidpointRounding.AwayFromZero);
		}
		public static int ConvertCropToFraction(float value, float originalValue) {
			// This is the crop as a ratio of originalValue in 1/65536 units. A value of 50 against
			// 200 gives 16384.
			return (int)Math.Round(value / originalValue * fractionalCoeff, MidpointRounding.AwayFromZero);
		}
		public static int ConvertCropToModelUnits(float value, float originalValue) {
			// An empty unit type leaves the value unscaled in ConvertToFloat.
			return ConvertCropToModelUnits(string.Empty, value, originalValue);
		}
		public static int ConvertCropToModelUnits(string unitType, float value, float originalValue) {
			return (int)Math.Round(originalValue * ConvertToFloat(unitType, value), MidpointRounding.AwayFromZero);
		}
		public static float ConvertToFloat(string unitType, float value) {
			if(unitType == "f")
				return value / (float)fractionalCoeff;
			else if(unitType == "%")
				return value / 100;
			else
				return value;
		}
	}
}
