/*
 * Holds a spreadsheet row's height and whether OpenDocument should use the optimal (automatic) row
 * height. On export, GetFormat builds it from a model row and Generate writes it as a
 * table-row-properties element. On import, ReadAttributes fills it from the current reader
 * element, then an ApplyFormatOnRow overload pushes it onto a model row or the row being imported.
 * Equality depends only on the height and the optimal-height flag.
 */
using CYMENEX.SyvoRia.Import.OpenDocument;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace CYMENEX.SyvoRia.Export.OpenDocument
{
    public class OdsRowFormat
    {
        public static OdsRowFormat GetFormat(Model.Row row)
        {
            return new OdsRowFormat { RowHeight = GetRowHeight(row), UseOptimalRowHeight = !GetIsCustomHeight(row) };
        }

        /// <summary>
        /// If the computed height is not positive and the row is not custom, the sheet's default
        /// height is used when the sheet marks a custom height; otherwise it falls back to 15
        /// points in model units.
        /// </summary>
        private static float GetRowHeight(Model.Row row)
        {
            Model.Worksheet sheet = row.Sheet;
            float rowHeight = RowHeightHelper.GetRowHeight(row, sheet.Workbook);
            if (rowHeight <= 0f && !row.IsCustomHeight)
            {
                if (sheet.Properties.FormatProperties.IsCustomHeight)
                    return sheet.Properties.FormatProperties.DefaultRowHeight;
                return sheet.Workbook.UnitConverter.PointsToModelUnitsF(15f);
            }
            return rowHeight;
        }

        private static bool GetIsCustomHeight(Model.Row row)
        {
            // A zero-height, non-custom row takes the sheet's custom-height flag, unless the
            // EnhancedRowHeight compatibility option is on.
            if (row.Height == 0f && !row.IsCustomHeight && !row.DocumentModel.CompatibilityOptions.EnhancedRowHeight)
                return row.Sheet.Properties.FormatProperties.IsCustomHeight;
            return row.IsCustomHeight;
        }

        public bool UseOptimalRowHeight { get; set; }
        /// <summary>
        /// Only ReadAttributes sets this (Clone copies it), so it marks a format filled from
        /// attributes.
        /// </summary>
        public bool IsNotNull { get; set; }

        public float RowHeight { get; set; }


        #region Methods

        public void ReadAttributes(System.Xml.XmlReader reader, OpenDocumentWorkbookImporter importer)
        {
            // Current values act as defaults when an attribute is missing.
            UseOptimalRowHeight = importer.GetWpSTOnOffValue(reader, "style:use-optimal-row-height", UseOptimalRowHeight);
            RowHeight = importer.GetLength(reader, "style:row-height", RowHeight);
            IsNotNull = true;
        }

        public void ApplyFormatOnRow(Model.Row row)
        {
            // A zero height hides the row; when optimal height is on, the stored height is left
            // untouched.
            if (RowHeight == 0f)
                row.IsHidden = true;

            if (!UseOptimalRowHeight)
            {
                // Heights above 8192 are clamped, e.g. 9000 becomes 8192; IsCustomHeight always
                // ends up true in this branch.
                row.Height = RowHeight > 8192 ? 8192 : RowHeight;
                row.IsCustomHeight = !UseOptimalRowHeight;
            }
        }

        public void ApplyFormatOnRow(RowDestination row)
        {
            // During streaming import, visibility goes through the sheet's visibility tracker at
            // the importer's next row index.
            if (RowHeight == 0f)
                row.Importer.CurrentSheet.Rows.RowsVisibility.OnRowVisibilityChange(row.Importer.IndexNextRow, true);

            if (!UseOptimalRowHeight)
            {
                row.CurrentRow.Height = this.RowHeight > 8192 ? 8192 : this.RowHeight;
                row.CurrentRow.IsCustomHeight = !this.UseOptimalRowHeight;
            }
        }
        public void Generate(OpenDocumentExporter exporter)
        {
            exporter.WriteStartElement("table-row-properties", "urn:oasis:names:tc:opendocument:xmlns:style:1.0");
            try
            {
                exporter.WriteBoolAttr("use-optimal-row-height", "urn:oasis:names:tc:opendocument:xmlns:style:1.0", UseOptimalRowHeight);
                // Written in inches with one decimal in invariant culture, e.g. 0.21 inches gives
                // "0.2in", so finer precision is lost.
                float valueInInches = exporter.Workbook.UnitConverter.ModelUnitsToInchesF(RowHeight);
                StringBuilder sb = new StringBuilder();
                sb.Append(valueInInches.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                sb.Append("in");
                string rowHieghtIn = sb.ToString();
                exporter.WriteStringAttr("row-height", "urn:oasis:names:tc:opendocument:xmlns:style:1.0", rowHieghtIn);
            }
            finally
            {
                // The element is closed even if writing an attribute throws.
                exporter.WriteEndElement();
            }
        }
        public override bool Equals(object obj)
        {
            OdsRowFormat format = obj as OdsRowFormat;
            if (format == null)
                return false;
            if (this.UseOptimalRowHeight.Equals(format.UseOptimalRowHeight) && this.RowHeight.Equals(format.RowHeight))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing on height alone stays consistent with Equals, since equal formats have equal
            // heights.
            return RowHeight.GetHashCode();
        }

        public OdsRowFormat Clone()
        {
            return new OdsRowFormat { RowHeight = RowHeight, UseOptimalRowHeight = UseOptimalRowHeight, IsNotNull = IsNotNull};
        }
        #endregion
    }
}
