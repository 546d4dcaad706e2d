/*
 * Decides a row's exported height, custom flag and whether to write it at all. A row with no
 * custom flag and zero height takes the sheet's default settings.
 */
namespace CYMENEX.SyvoRia.Export {
    using CYMENEX.SyvoRia.Model;

    internal static class RowExportHelper {
        public static float GetRowHeight(Row row, Worksheet sheet) {
            // Example: a zero-height, non-custom row on a sheet with a custom default returns
            // DefaultRowHeight; otherwise it returns 0.
            if (!row.IsCustomHeight && row.Height == 0.0f) {
                if (sheet.Properties.FormatProperties.IsCustomHeight)
                    return sheet.Properties.FormatProperties.DefaultRowHeight;
            }
            return row.Height;
        }

        public static bool GetIsCustomHeight(Row row, Worksheet sheet) {
            if (!row.IsCustomHeight && row.Height == 0.0f)
                return sheet.Properties.FormatProperties.IsCustomHeight;
            else
                return row.IsCustomHeight;
        }

        public static bool ShouldExportRowHeight(Row row, Worksheet sheet) {
            if (!row.IsCustomHeight && row.Height == 0.0f) {
                return sheet.Properties.FormatProperties.IsCustomHeight;
            }
            else if (row.Height != 0.0f) {
                return true;
            }
            else {
                return row.IsCustomHeight;
            }
        }
    }
}
