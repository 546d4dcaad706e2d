/*
 * Feeds one shared CRC-32 accumulator with drawing property values taken from a single property
 * set, each looked up by its type. Every Calc method first adds the type code, then either data
 * from the matching property or a fallback when that property is missing. The as-casts return null
 * for a property of a different kind, so such a property is treated as missing. Each call appends
 * to the same accumulator, so the caller's order of calls decides the sequence the checksum
 * covers.
 */
using System;
using CYMENEX.Data.Export;
using CYMENEX.Office.Drawing.StreamProps;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region OfficeArtPropertiesCheckSumHelper
	class OfficeArtPropertiesCheckSumHelper {
		readonly MsoCrc32Compute crc32;
		readonly OfficeArtPropertiesBase properties;
		public OfficeArtPropertiesCheckSumHelper(MsoCrc32Compute crc32, OfficeArtPropertiesBase properties) {
			this.crc32 = crc32;
			this.properties = properties;
		}
		/// <summary>
		/// Adds the integer value, or defaultValue when no integer property of propType is found.
		/// </summary>
		public void CalcIntPropertyCheckSum(int typeCode, Type propType, int defaultValue) {
			crc32.Add(typeCode);
			OfficeDrawingIntPropertyBase intProp = OfficeArtPropertiesHelper.GetPropertyByType(properties, propType) as OfficeDrawingIntPropertyBase;
			if (intProp != null)
				crc32.Add(intProp.Value);
			else
				crc32.Add(defaultValue);
		}
		public void CalcFixedPointCheckSum(int typeCode, Type propType, int defaultValue) {
			crc32.Add(typeCode);
			OfficeDrawingFixedPointPropertyBase fixedProp = OfficeArtPropertiesHelper.GetPropertyByType(properties, propType) as OfficeDrawingFixedPointPropertyBase;
			if (fixedProp != null) {
				// A fixed-point value is hashed as the bytes of its FixedPoint encoding, while the
				// fallback is still added as a plain int.
				FixedPoint fixedPoint = new FixedPoint();
				fixedPoint.Value = fixedProp.Value;
				crc32.Add(fixedPoint.GetBytes());
			}
			else
				crc32.Add(defaultValue);
		}
		public void CalcColorPropertyCheckSum(int typeCode, Type propType, int defaultValue) {
			crc32.Add(typeCode);
			OfficeDrawingColorPropertyBase colorProp = OfficeArtPropertiesHelper.GetPropertyByType(properties, propType) as OfficeDrawingColorPropertyBase;
			if (colorProp != null)
				crc32.Add((colorProp).ColorRecord.GetBytes());
			else
				crc32.Add(defaultValue);
		}
		/// <summary>
		/// The property's Value serves as the complex data length. Bytes are hashed only when it is
		/// positive. A missing property adds 0, so it hashes the same as a zero-length one.
		/// </summary>
		public void CalcComplexPropertyCheckSum(int typeCode, Type propType) {
			crc32.Add(typeCode);
			OfficeDrawingIntPropertyBase intProp = OfficeArtPropertiesHelper.GetPropertyByType(properties, propType) as OfficeDrawingIntPropertyBase;
			if (intProp != null) {
				crc32.Add(intProp.Value);
				if (intProp.Value > 0)
					crc32.Add(intProp.ComplexData);
			}
			else
				crc32.Add(0);
		}
		/// <summary>
		/// This overload hashes only a window of complex data. For example, start 4 and count 8
		/// needs a Value of at least 12.
		/// </summary>
		public void CalcComplexPropertyCheckSum(int typeCode, Type propType, int start, int count) {
			crc32.Add(typeCode);
			OfficeDrawingIntPropertyBase intProp = OfficeArtPropertiesHelper.GetPropertyByType(properties, propType) as OfficeDrawingIntPropertyBase;
			if (intProp != null) {
				crc32.Add(intProp.Value);
				// Bytes are hashed only when the data reaches at least start + count;
				// otherwise just the length is added.
				if (intProp.Value >= start + count)
					crc32.Add(intProp.ComplexData, start, count);
			}
			else
				crc32.Add(0);
		}
		/// <summary>
		/// Element data is hashed only when ComplexData is non-empty. A missing or empty array adds
		/// 0.
		/// </summary>
		public void CalcMsoArrayProperty(int typeCode, Type propType) {
			crc32.Add(typeCode);
			OfficeDrawingMsoArrayPropertyBase arrayProp = OfficeArtPropertiesHelper.GetPropertyByType(properties, propType) as OfficeDrawingMsoArrayPropertyBase;
			if (arrayProp != null && arrayProp.ComplexData.Length > 0) {
				crc32.Add(arrayProp.GetElementsData());
			}
			else
				crc32.Add(0);
		}
	}
	#endregion
}
