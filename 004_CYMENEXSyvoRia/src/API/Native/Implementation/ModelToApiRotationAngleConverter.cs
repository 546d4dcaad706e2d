/*
 * Converts text rotation between model units and API degrees, limited to the range -90 to 90.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region ModelToApiRotationAngleConverter
	public static class ModelToApiRotationAngleConverter {
		const int MaxRotation = 90;
		public static int ConvertToApiValue(int valueInModelUnits, DocumentModelUnitConverter unitConverter) {
			int valueInDegrees = unitConverter.ModelUnitsToDegree(valueInModelUnits);
			// Degrees above 90 are folded to negative values, so a model angle of 135 degrees is
			// returned as 90 - 135 = -45.
			int intValueInDegrees =  valueInDegrees > MaxRotation ? (MaxRotation - valueInDegrees) : valueInDegrees;
			return intValueInDegrees;
		}
		public static int ConvertToModelValue(int value, DocumentModelUnitConverter unitConverter) {
			// Bounds are inclusive, so -90 and 90 are accepted and 91 throws.
			if(value < -MaxRotation || value > MaxRotation)
				Utils.SpreadsheetExceptions.ThrowArgumentOutOfRangeException(Localization.SyvoRiaStringId.Msg_ErrorIncorectRotationAngleValue, "value");
			int degrees = RotatedTextUtils.ConvertDegreesRelativeHorizon(value);
			int modelUnits = unitConverter.DegreeToModelUnits(degrees);
			return modelUnits;
		}
	}
	#endregion
}
