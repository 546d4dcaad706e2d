/*
 * Maps binary shape type codes to model presets and to a default fill flag during import. Codes
 * count as custom geometry either directly or through a registered generator; every other code
 * goes through a preset lookup.
 */
using CYMENEX.IxriVik.Import.Binary;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Internal {
    public static class BinaryDrawingObjectImportHelper {
        public const string DefaultShapePath = "m,l,21600r21600,l21600,xe"; // reversed rectangle

        /// <summary>
        /// Only codes 0 and 100 are custom geometry here; other codes are checked for a generator
        /// in GetActualShapeType.
        /// </summary>
        public static bool IsCustomGeometry(int shapeTypeCode) {
            return shapeTypeCode == 0 || shapeTypeCode == 100;
        }

        public static ShapePreset GetActualShapeType(int shapeTypeCode) {
            if(IsCustomGeometry(shapeTypeCode) || BinaryCustomGeometryGenerator.ContainsCustomGeometryGenerator(shapeTypeCode))
                return ShapePreset.Custom;
            // Codes that the lookup cannot map fall back to a plain rectangle.
            return BinaryDrawingImportHelper.GetShapeType(shapeTypeCode, ShapePreset.Rect);
        }

        /// <summary>
        /// The listed codes start unfilled; every other code, unknown ones included, starts filled.
        /// </summary>
        public static bool GetFilledDefaultValue(int shapeTypeCode) {
            switch(shapeTypeCode) {
                case 19:
                case 20:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                case 75:
                case 85:
                case 86:
                case 87:
                case 88:
                case 185:
                case 186:
                    return false;
                default:
                    return true;
            }
        }
    }
}
