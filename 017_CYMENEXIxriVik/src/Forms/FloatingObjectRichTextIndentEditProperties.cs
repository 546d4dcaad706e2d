/*
 * Holds what an indent editor needs: a default display unit, the converter to model units, and a
 * value range derived from a fixed 31680-twip limit converted once in the constructor.
 */
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Forms {
	public class FloatingObjectRichTextIndentEditProperties {
		readonly int maxValue;
		readonly DocumentUnit defaultUnitType;
		readonly DocumentModelUnitConverter valueUnitConverter;
		public FloatingObjectRichTextIndentEditProperties(DocumentUnit defaultUnitType, DocumentModelUnitConverter valueUnitConverter) {
			maxValue = valueUnitConverter.TwipsToModelUnits(31680);
			this.defaultUnitType = defaultUnitType;
			this.valueUnitConverter = valueUnitConverter;
		}
		public int MaxValue { get { return maxValue; } }
		public DocumentUnit DefaultUnitType { get { return defaultUnitType; } }
		public DocumentModelUnitConverter ValueUnitConverter { get { return valueUnitConverter; } }
		/// <summary>
		/// Converts the same twip limit again and negates it, so the range is symmetric around
		/// zero; without negatives the floor is zero.
		/// </summary>
		public int GetMinValue(bool allowNegativeValues) {
			return allowNegativeValues ? -valueUnitConverter.TwipsToModelUnits(31680) : 0;
		}
	}
}
