/*
 * Imports a BIFF2 formula cell. ReadCore reads the cached result, an option byte and the formula
 * bytes, which the BIFF2 RPN context parses. On apply, the record registers itself as the content
 * builder's FormulaBuilder, replacing any pending one, and calls Build. Build only acts once
 * GetCompleted holds: a string result waits for a later string record through Build(string), and
 * an array part waits until its array exists, which Build(IXlsArrayFormulaData) creates from an
 * array record. Once complete, Build applies the formula or array part, the cached value, the cell
 * format and the recalculation flags. It then unregisters unless the cell belongs to an array or
 * table.
 */
namespace CYMENEX.SyvoRia.Import.Xls;

using System;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using FormulaValue = CYMENEX.XtraExport.Xls.XlsFormulaValue;
using ParsedExpression = CYMENEX.SyvoRia.Model.ParsedExpression;
public class XlsBiff2CommandFormula : XlsBiff2CommandCellBase, IXlsFormulaBuilder {
    /// <summary>
    /// Starts as a single zero byte; the setter also keeps at least one byte.
    /// </summary>
    byte[] formulaBytes = new byte[] { 0 };
    /// <summary>
    /// Text result supplied by Build(string); GetInstance clears it between records.
    /// </summary>
    string stringValue = String.Empty;
    ParsedExpression parsedExpression = new ParsedExpression();
    /// <summary>
    /// Set by Register; Build, Unregister and FindArrayFormula rely on it, so Register must run
    /// first.
    /// </summary>
    XlsContentBuilder contentBuilder;
    /// <summary>
    /// False when the document forbids formulas or parsing gave an empty expression; then only the
    /// cached value and format are applied.
    /// </summary>
    bool formulasAllowed = true;

    public XlsBiff2CommandFormula() {
        Value = new FormulaValue();
    }
    public FormulaValue Value { get; }
    public bool AlwaysCalc { get; set; }

    public byte[] FormulaBytes {
        get { return formulaBytes; }
        set {
            // Null or empty input is stored as one zero byte.
            if (value == null || value.Length == 0)
                formulaBytes = new byte[1];
            else {
                if (value.Length < 1)
                    throw new ArgumentException("value must be at least 1 byte long");
                formulaBytes = value;
            }
        }
    }
    /// <summary>
    /// A first token of ParsedThingExp means the cell refers to an array formula's host cell rather
    /// than holding its own formula.
    /// </summary>
    public bool PartOfArrayFormula {
        get {
            if (ParsedExpression.Count > 0)
                return ParsedExpression[0] is ParsedThingExp;
            return false;
        }
    }
    /// <summary>
    /// A first token of ParsedThingDataTable marks a data-table cell; GetCompleted never reports
    /// such a cell complete while formulas are allowed.
    /// </summary>
    public bool PartOfTable {
        get {
            if (ParsedExpression.Count > 0)
                return ParsedExpression[0] is ParsedThingDataTable;
            return false;
        }
    }
    public ParsedExpression ParsedExpression { get { return parsedExpression; } }

    #region Read
    protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
        base.ReadCore(reader, contentBuilder);
        Value.Read(reader);
        byte flags = reader.ReadByte();
        AlwaysCalc = (flags & 1)  !=  0;
        // Sixteen record bytes come before the formula; a record Size of 25 leaves 9 formula
        // bytes.
        int formulaSize = Size - 16;
        formulaBytes = reader.ReadBytes(formulaSize);
        try {
            parsedExpression = contentBuilder.Biff2RPNContext.BinaryToExpression(formulaBytes);
        } catch {
            parsedExpression = new ParsedExpression();
        }
    }
    #endregion
    protected override void ApplySheetContent(XlsContentBuilder contentBuilder) {
        contentBuilder.RegisterBiff2DefinedNames();
        Register(contentBuilder);
        Build();
    }
    /// <summary>
    /// Makes this record the single pending formula builder, unregistering whichever one was
    /// pending, and decides formulasAllowed from the document capabilities and the parsed
    /// expression.
    /// </summary>
    public void Register(XlsContentBuilder contentBuilder) {
        if (contentBuilder.FormulaBuilder != null)
            contentBuilder.FormulaBuilder.Unregister();
        contentBuilder.FormulaBuilder = this;
        this.contentBuilder = contentBuilder;
        formulasAllowed = contentBuilder.DocumentModel.DocumentCapabilities.FormulasAllowed && !CYMENEX.SyvoRia.Model.ParsedExpression.IsNullOrEmpty(parsedExpression);
    }
    public void Unregister() {
        contentBuilder.FormulaBuilder = null;
    }
    /// <summary>
    /// Does nothing until GetCompleted holds, so Build(string) or Build(IXlsArrayFormulaData) can
    /// call it again once the missing piece arrives.
    /// </summary>
    public void Build() {
        if (GetCompleted()) {
            DocumentModel documentModel = contentBuilder.DocumentModel;
            WorkbookDataContext workbookDataContext = documentModel.DataContext;
            ICell cell = contentBuilder.CurrentWorksheet.Rows[RowIndex].Cells[ColumnIndex];
            if (formulasAllowed) {
                // Cells inside an array get an ArrayFormulaPart pointing at the host cell; the
                // host already holds the ArrayFormula from Build(IXlsArrayFormulaData) and is only
                // counted.
                if (PartOfArrayFormula) {
                    ArrayFormula arrayFormula = FindArrayFormula();
                    CellRange cellRange = arrayFormula.Range;
                    ICell hostCell = cell.Worksheet[cellRange.TopLeft];
                    contentBuilder.ValidCountOfFormulas++;
                    if (cell != hostCell) {
                        cell.ApplyFormulaCore(new ArrayFormulaPart(cell, hostCell));
                    }
                }
                else if (!PartOfTable) {
                    // The current cell and log subject are pushed for conversion and logging, and
                    // are always popped in finally.
                    workbookDataContext.PushCurrentCell(cell);
                    contentBuilder.RPNContext.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell));
                    try {
                        // Checked on the raw expression before conversion; a formula with
                        // sheet-level parsed things is dropped with a warning instead of applied.
                        var sheetParsedThings = contentBuilder.RPNContext.HasSheetParsedThings(parsedExpression);
                        parsedExpression = ConvertExpression(parsedExpression, contentBuilder);
                        CheckFormulaCompliance(contentBuilder, parsedExpression);
                        var expression = XlsParsedThingConverter.ToModelExpression(parsedExpression, contentBuilder.RPNContext);

                        if (!sheetParsedThings && XlsParsedExpressionValidator.IsValidExpression(expression, contentBuilder)) {
                            Formula f = new Formula(cell, expression);
                            cell.ApplyFormulaCore(f);
                            contentBuilder.ValidCountOfFormulas++;
                        }
                        else {
                            string position = cell.Position.ToString();
                            var message = String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_InvalidFormulaRemoved), position, cell.Sheet.Name);
                            contentBuilder.LogMessage(LogCategory.Warning, message);
                        }
                    } finally {
                        workbookDataContext.PopCurrentCell();
                        contentBuilder.RPNContext.PopCurrentSubject();
                    }
                }
            }
            // The cached result is written even when the formula was dropped or formulas are not
            // allowed.
            ApplyCellValue(cell);
            XlsBiff2FormatInfo cellFormatInfo = GetXFInfo(XFIndex, contentBuilder);
            int cellFormatIndex = cellFormatInfo.GetCellFormatIndex(contentBuilder);
            // Only a format index above the default is set; a cell at the default needs no
            // assignment.
            if (cellFormatIndex > contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex)
                cell.SetCellFormatIndex(cellFormatIndex);
            if (formulasAllowed) {
                // AlwaysCalc requests recalculation after load whenever the calculation chain is
                // enabled; without the chain, only when the applied formula is volatile.
                if (AlwaysCalc) {
                    if (cell.HasFormula)
                        cell.FormulaInfo.CalculateAlways = AlwaysCalc;
                    if (documentModel.CalculationChain.Enabled)
                        documentModel.RecalculateAfterLoad = true;
                    else if (cell.HasFormula && cell.Formula.IsVolatile())
                        documentModel.RecalculateAfterLoad = true;
                }
            }
            // Array and table cells stay registered, so a following array record can still reach
            // this builder through FormulaBuilder.
            if (!PartOfArrayFormula && !PartOfTable)
                Unregister();
        }
    }
    /// <summary>
    /// A non-empty string becomes the pending text that lets GetCompleted pass for a string result;
    /// an empty one sets the blank-string flag instead.
    /// </summary>
    public void Build(string data) {
        if (String.IsNullOrEmpty(data))
            Value.IsBlankString = true;
        else
            stringValue = data;
        Build();
    }
    /// <summary>
    /// Builds the array formula over the array record's range with this cell as host, then reruns
    /// Build so the host's own value and format are applied.
    /// </summary>
    public void Build(IXlsArrayFormulaData data) {
        if (!formulasAllowed)
            return;
        ICell cell = contentBuilder.CurrentWorksheet.Rows[RowIndex].Cells[ColumnIndex];
        CellRange range = new CellRange(cell.Sheet, data.Range.First, data.Range.Last);
        XlsRPNContext context = contentBuilder.RPNContext;
        context.WorkbookContext.PushArrayFormulaProcessing(true);
        context.WorkbookContext.PushCurrentCell(cell);
        context.PushCurrentSubject(() => XlsLogServiceHelper.GetDescription(cell, range));
        try {
            // An expression not allowed in an array formula is logged and replaced by a single
            // #N/A error token, so the range still gets a formula.
            if (!data.ParsedExpression.IsXlsArrayFormulaCompliant()) {
                var position = new CellPosition(cell.ColumnIndex, cell.RowIndex).ToString();
                var message = String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_IncompliantArrayParsedFormula), position, cell.Sheet.Name);
                contentBuilder.LogMessage(LogCategory.Warning, message);
                data.ParsedExpression.Clear();
                data.ParsedExpression.Add(new ParsedThingError(VariantValue.ErrorValueNotAvailable.ErrorValue));
            }
            var expression = ConvertExpression(data.ParsedExpression, contentBuilder);
            expression = XlsParsedThingConverter.ToModelExpression(expression, context);
            if (XlsParsedExpressionValidator.IsValidExpression(expression, contentBuilder)) {
                ArrayFormula af = new ArrayFormula(range, expression);
                // Adding the array to the sheet's collection is what FindArrayFormula's non-empty
                // check and last-range comparison look at.
                cell.Worksheet.ArrayFormulas.AddWithoutNotifications(af);
                FormulaInfo formula = cell.Worksheet.ArrayFormulas.GetByCellPosition(cell.Position).HostFormulaInfo;
                cell.ApplyFormulaCore(af);
                contentBuilder.ValidCountOfFormulas++;
            }
            else {
                var position = new CellPosition(cell.ColumnIndex, cell.RowIndex).ToString();
                var message = String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_InvalidFormulaRemoved), position, cell.Sheet.Name);
                contentBuilder.LogMessage(LogCategory.Warning, message);
            }
        } finally {
            context.WorkbookContext.PopArrayFormulaProcessing();
            context.WorkbookContext.PopCurrentCell();
            context.PopCurrentSubject();
        }
        Build();
    }
    /// <summary>
    /// Does nothing for shared formula data.
    /// </summary>
    public void Build(IXlsSharedFormulaData data) {
    }
    /// <summary>
    /// Runs the BIFF2 formula visitor over the tokens and returns its rewritten expression.
    /// </summary>
    ParsedExpression ConvertExpression(ParsedExpression expression, XlsContentBuilder contentBuilder) {
        XlsBiff2FormulaPtgVisitor visitor = new XlsBiff2FormulaPtgVisitor(contentBuilder.RPNContext.WorkbookContext);
        return visitor.Process(expression).Expression;
    }
    /// <summary>
    /// Pending states: an array part whose array is not found yet, any table cell while formulas
    /// are allowed, or a string result with no text yet.
    /// </summary>
    internal bool GetCompleted() {
        if (formulasAllowed) {
            if (PartOfArrayFormula) {
                if (FindArrayFormula() == null)
                    return false;
            }
            if (PartOfTable)
                return false;
        }
        if (Value.IsString)
            return !String.IsNullOrEmpty(stringValue);
        return true;
    }
    /// <summary>
    /// Finds the array through the host cell named by the first ParsedThingExp token. When that
    /// token points at this same cell, the result counts only if the newest array on the sheet
    /// starts here, e.g. host B2 with last array range B2:C3. Otherwise the host's formula is
    /// returned as an ArrayFormula, which may be null.
    /// </summary>
    ArrayFormula FindArrayFormula() {
        ArrayFormulaCollection formulas = contentBuilder.CurrentWorksheet.ArrayFormulas;
        if (formulas.Count > 0) {
            ParsedThingExp exp = ParsedExpression[0] as ParsedThingExp;
            ICell cell = contentBuilder.CurrentWorksheet.TryGetCell(exp.Position.Column, exp.Position.Row);
            ArrayFormula arrFormula = null;
            if (cell != null)
                arrFormula = cell.GetFormula() as ArrayFormula;
            if (exp.Position.Row == RowIndex && exp.Position.Column == ColumnIndex) {
                CellRange range = formulas[formulas.Count - 1].Range;
                if (exp.Position.EqualsPosition(range.TopLeft))
                    return arrFormula;
            }
            else
                return arrFormula;
        }
        return null;
    }
    /// <summary>
    /// The suppress flag is cleared only around the assignment and then set back to what it was.
    /// </summary>
    void ApplyCellValue(ICell cell) {
        DocumentModel documentModel = cell.Worksheet.Workbook;
        bool oldBuildingSuppressCellValueAssignment = documentModel.SuppressCellValueAssignment;
        documentModel.SuppressCellValueAssignment = false;
        ApplyCellValueCore(cell);
        documentModel.SuppressCellValueAssignment = oldBuildingSuppressCellValueAssignment;
    }
    /// <summary>
    /// The first matching result kind wins, in this order: number, error, boolean, string, blank
    /// string; if none matches, the cell value is left alone.
    /// </summary>
    void ApplyCellValueCore(ICell cell) {
        if (Value.IsNumeric)
            cell.AssignValueCore(Value.NumericValue);
        else if (Value.IsError)
            cell.AssignValueCore(Value.GetErrorValue());
        else if (Value.IsBoolean)
            cell.AssignValueCore(Value.BooleanValue);
        else if (Value.IsString)
            AssignStringValue(cell, stringValue);
        else if (Value.IsBlankString)
            AssignStringValue(cell, String.Empty);
    }
    /// <summary>
    /// With formulas allowed the text is assigned directly; otherwise it is registered in the
    /// shared string table and assigned by its index.
    /// </summary>
    void AssignStringValue(ICell cell, string text) {
        if (formulasAllowed)
            cell.AssignValueCore(text);
        else {
            VariantValue value = new VariantValue();
            SharedStringTable table = contentBuilder.DocumentModel.SharedStringTable;
            SharedStringIndex stringIndex = table.RegisterString(text);
            value.SetSharedString(table, stringIndex);
            cell.AssignValueCore(value);
        }
    }
    /// <summary>
    /// Empty because Build assigns the value itself through ApplyCellValue.
    /// </summary>
    protected override void AssignCellValueCore(ICell cell, XlsContentBuilder contentBuilder) { }

    /// <summary>
    /// Replaces an expression not allowed in a cell formula with one #N/A error token, changing the
    /// caller's object in place, and logs the current cell from the workbook context.
    /// </summary>
    void CheckFormulaCompliance(XlsContentBuilder contentBuilder, ParsedExpression parsedExpression) {
        if (!parsedExpression.IsXlsCellFormulaCompliant()) {
            WorkbookDataContext workbookContext = contentBuilder.RPNContext.WorkbookContext;
            var position = new CellPosition(workbookContext.CurrentColumnIndex, workbookContext.CurrentRowIndex).ToString();
            var message = String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_IncompliantCellParsedFormula), position, workbookContext.CurrentWorksheet.Name);
            contentBuilder.LogMessage(LogCategory.Warning, message);
            parsedExpression.Clear();
            parsedExpression.Add(new ParsedThingError(VariantValue.ErrorValueNotAvailable.ErrorValue));
        }
    }
    #region IXlsCommand implementations
    /// <summary>
    /// Clears text left over from an earlier record, because this same object is reused.
    /// </summary>
    public override IXlsCommand GetInstance() {
        stringValue = String.Empty;
        return this;
    }
    #endregion
}
