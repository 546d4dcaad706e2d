/*
 * Works out row heights for export and import with the workbook's row height calculator, which
 * keeps cached imported heights. ShouldExportEmptyRowHeight and TryGetRowHeightInfo decide whether
 * a row's height differs enough from the sheet default to be written. TryGetRowHeightInfo also
 * converts the chosen height from model units to points and caps it. SetImportedHeight stores an
 * imported height in the calculator's cache and flags the row, so GetRowHeight and
 * TryGetRowHeightInfo can later prefer that cached value.
 */
using CYMENEX.Office;
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Export {
    internal static class RowHeightHelper {
        public static bool ShouldExportEmptyRowHeight(Row row, Worksheet sheet) {
            // A custom row is written unless the sheet also has a custom default and the two
            // heights match.
            if (row.IsCustomHeight)
                return !sheet.Properties.FormatProperties.IsCustomHeight || row.Height != sheet.Properties.FormatProperties.DefaultRowHeight;
            else {
                // Under enhanced row height, a non-positive height is calculated and set on the
                // row before the comparison below. Rows with an imported height skip this step and
                // are always exported.
                if (sheet.Workbook.CompatibilityOptions.EnhancedRowHeight && row.Height <= 0) {
                    if (row.IsImportedRowHeight)
                        return true;
                    DocumentModelRowHeightCalculator heightCalculator = sheet.Workbook.RowHeightCalculator;
                    heightCalculator.CalculateAndSetRowHeight(row);
                }
                // A zero height is never exported from this branch.
                return row.Height != sheet.Properties.FormatProperties.DefaultRowHeight && row.Height != 0.0f;
            }
        }

        public static bool TryGetRowHeightInfo(Row row, Worksheet sheet, DocumentModelUnitConverter unitConverter, out float height, out bool isCustom) {
            isCustom = false;
            if (row.IsCustomHeight) {
                isCustom = true;
                height = row.Height;
            }
            else {
                DocumentModelRowHeightCalculator heightCalculator = sheet.Workbook.RowHeightCalculator;
                // An imported height equal to the sheet default is left out. Any other imported
                // height is exported without the custom flag.
                if (heightCalculator.TryGetImportedHeight(row, out height)) {
                    if (height == sheet.Properties.FormatProperties.DefaultRowHeight)
                        return false;
                }
                else {
                    height = row.Height;
                    // A non-positive model height falls back to a calculated height under enhanced
                    // row height, and to the sheet default otherwise.
                    if (height <= 0)
                        height = sheet.Workbook.CompatibilityOptions.EnhancedRowHeight ? heightCalculator.CalculateRowHeight(row) : sheet.Properties.FormatProperties.DefaultRowHeight;
                    // A height equal to the default is written only when the sheet default is
                    // custom, and it is then flagged custom.
                    if (height == sheet.Properties.FormatProperties.DefaultRowHeight) {
                        if (!sheet.Properties.FormatProperties.IsCustomHeight)
                            return false;
                        isCustom = true;
                    }
                }
            }
            // Every path that returns true passes through here, so the out height is always in
            // points and capped.
            height = PrepareExportedRowHeight(height, unitConverter);
            return true;
        }

        public static void SetImportedHeight(Row row, float heightInModelUnits, DocumentModel documentModel) {
            documentModel.RowHeightCalculator.SetCachedHeight(row, heightInModelUnits);
            row.IsImportedRowHeight = true;
        }

        public static float GetRowHeight(Row row, DocumentModel documentModel) {
            float result;
            if (documentModel.RowHeightCalculator.TryGetImportedHeight(row, out result))
                return result;
            return row.Height;
        }

        public static bool GetIsCustomHeight(Row row) {
            // A row flagged custom but with zero height reports false.
            if (row.IsCustomHeight)
                return row.Height != 0.0f;
            else
                return false;
        }

        public static float PrepareImportedRowHeight(float height, DocumentModelUnitConverter unitConverter) {
            // The cast to ushort drops the fraction, so 15.6 model units become 15.
            return (ushort)unitConverter.PointsToModelUnitsF(height);
        }

        public static float PrepareExportedRowHeight(float height, DocumentModelUnitConverter unitConverter) {
            float heightInPoints = unitConverter.ModelUnitsToPointsF(height);
            return PrepareExportedRowHeightCore(heightInPoints);
        }

        public static float PrepareExportedRowHeightCore(float heightInPoints) {
            // The cap is 8190 twips, which is 409.5 points, so any taller height is clamped to
            // that.
            return Math.Min(heightInPoints, Office.Utils.Units.TwipsToPointsF(8190f));
        }
    }
}
