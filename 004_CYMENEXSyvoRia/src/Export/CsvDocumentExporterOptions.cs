/*
 * Configures how a worksheet is exported to CSV text. Every public setting overrides a base-class
 * property and hands both get and set straight to the base, so values are stored in the base
 * class. This class only adds designer metadata (descriptions, defaults, visibility) and fixes the
 * format to CSV. A DefaultValue attribute tells the property grid and designer serializer which
 * value to skip when writing and to show as unchanged. It does not assign that value to the
 * property.
 */
using System;
using System.ComponentModel;
using CYMENEX.SyvoRia.Import;

namespace CYMENEX.SyvoRia.Export {
    public class CsvDocumentExporterOptions : TextDocumentExporterOptionsBase {
        #region Properties
        /// <summary>
        /// Hidden from designer serialization and read-only: this type always reports the CSV
        /// format, whatever else is configured.
        /// </summary>
        [Description("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal override  CYMENEX.Spreadsheet.DocumentFormat Format { get { return CYMENEX.Spreadsheet.DocumentFormat.Csv; } }
        /// <summary>
        /// The comma default is expressed through the ShouldSerialize/Reset method pair rather than
        /// a DefaultValue attribute. The designer finds those methods by name through reflection.
        /// </summary>
        [Description("Gets or sets a character used to separate values in the resulting text.")]
        public override char ValueSeparator { 
            get {return base.ValueSeparator;}
            set {base.ValueSeparator = value;}
        }
        /// <summary>
        /// The designer writes the separator only when it differs from a comma. For example, a
        /// semicolon is serialized and a comma is omitted.
        /// </summary>
        bool ShouldSerializeValueSeparator() { return ValueSeparator != ','; }
        /// <summary>
        /// Called by the designer's Reset command to restore the comma separator.
        /// </summary>
        void ResetValueSeparator() { ValueSeparator = ','; }

        [Description("Gets or sets the character that encloses values in the resulting text.")]
        [DefaultValue('"')]
        public override char TextQualifier { get { return base.TextQualifier; } set { base.TextQualifier = value; } }
        [Description("Gets or sets a value indicating how to quote text values in the exported CSV document.")]
        [DefaultValue(TextQuotationMode.Auto)]
        public override TextQuotationMode QuotationMode { get { return base.QuotationMode; } set { base.QuotationMode = value; } }
        /// <summary>
        /// NotifyParentProperty makes a change here refresh the owning property in the property
        /// grid. Visible serialization writes the culture object itself rather than its contents.
        /// </summary>
        [Description("Gets or sets the culture information used to format strings of data."), NotifyParentProperty(true),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override System.Globalization.CultureInfo Culture { get { return base.Culture; } set { base.Culture = value; } }
        /// <summary>
        /// CultureInfo defines no equality operator, so this compares references. Only the
        /// InvariantCulture instance counts as the default, and any other instance is serialized.
        /// </summary>
        bool ShouldSerializeCulture() { return Culture != System.Globalization.CultureInfo.InvariantCulture; }
        /// <summary>
        /// Restores the invariant culture, which matches the check above, so a reset value is no
        /// longer serialized.
        /// </summary>
        void ResetCulture() { Culture = System.Globalization.CultureInfo.InvariantCulture; }

        [Description("Gets or sets the cell reference style used in a source document.")]
        [DefaultValue(CellReferenceStyle.A1)]
        public override CellReferenceStyle CellReferenceStyle { get { return base.CellReferenceStyle; } set { base.CellReferenceStyle = value; } }
        [Description("Gets or sets a character sequence used to define a new line.")]
        [DefaultValue(NewlineType.CrLf)]
        public override NewlineType NewlineType { get { return base.NewlineType; } set { base.NewlineType = value; } }
        [Description("Gets or sets whether to write a prefix that is the sequence of bytes that specifies the encoding used.")]
        [DefaultValue(false)]
        public override bool WritePreamble { get { return base.WritePreamble; } set { base.WritePreamble = value; } }
        /// <summary>
        /// The attribute marks CalculatedValue as the default, so the designer treats that setting
        /// as unchanged.
        /// </summary>
        [Description("Gets or sets how to export cells containing formulas.")]
        [DefaultValue(FormulaExportMode.CalculatedValue)]
        public override FormulaExportMode FormulaExportMode{ get { return base.FormulaExportMode; } set { base.FormulaExportMode = value; } }
        [Description("Gets or sets whether to use the cell Formatting.NumberFormat property to convert a cell numeric value to a string.")]
        [DefaultValue(true)]
        public override bool UseCellNumberFormat { get { return base.UseCellNumberFormat; } set { base.UseCellNumberFormat = value; } }
        [Description("Gets or sets whether the newline character sequence is inserted after the last row of the resulting text.")]
        [DefaultValue(false)]
        public override bool NewlineAfterLastRow { get { return base.NewlineAfterLastRow; } set { base.NewlineAfterLastRow = value; } }
        /// <summary>
        /// Like every override in this region, this adds only metadata and keeps the base
        /// behaviour.
        /// </summary>
        [Description("Gets or sets whether empty trailing cells in each row should not be exported.")]
        [DefaultValue(false)]
        public override bool DiscardTrailingEmptyCells { get { return base.DiscardTrailingEmptyCells; } set { base.DiscardTrailingEmptyCells = value; } }
        [Description("Gets or sets whether to skip the top left empty cells when exporting the worksheet.")]
        [DefaultValue(false)]
        public override bool ShiftTopLeft { get { return base.ShiftTopLeft; } set { base.ShiftTopLeft = value; } }
        [Description("Specifies whether to skip hidden rows when a document is exported to CSV.")]
        [DefaultValue(false)]
        public override bool SkipHiddenRows { get { return base.SkipHiddenRows; } set { base.SkipHiddenRows = value; } }
        [Description("Specifies whether to skip hidden columns when a document is exported to CSV.")]
        [DefaultValue(false)]
        public override bool SkipHiddenColumns { get { return base.SkipHiddenColumns; } set { base.SkipHiddenColumns = value; } }
        [Description("Gets or sets a value indicating whether to repeat a merged cell value for each cell in the merged range when exporting the document.")]
        [DefaultValue(false)]
        public override bool RepeatMergedCellValues { get { return base.RepeatMergedCellValues; } set { base.RepeatMergedCellValues = value; } }
        /// <summary>
        /// The designer omits the worksheet name when it equals the attribute's default.
        /// </summary>
        [Description("Gets or sets a destination worksheet to which text data are exported.")]
        [DefaultValue("")]
        public override string Worksheet { get { return base.Worksheet; } set { base.Worksheet = value; } }
        [Description("Gets or sets the worksheet range for export.")]
        [DefaultValue("")]
        public override string Range { get { return base.Range; } set { base.Range = value; } }
        /// <summary>
        /// Hidden from the property grid and from IntelliSense. It is still serialized when it
        /// differs from false.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [Description("")]
        [DefaultValue(false)]
        protected internal override bool IsNullTerminated { get { return base.IsNullTerminated; } set { base.IsNullTerminated = value; } }
        #endregion

        /// <summary>
        /// Overrides the base factory hook so that it produces a CsvDocumentExporterOptions,
        /// keeping the CSV-specific metadata and fixed format on the created object.
        /// </summary>
        protected override TextDocumentExporterOptionsBase CreateInstance() {
            return new CsvDocumentExporterOptions();
        }
    }
}
