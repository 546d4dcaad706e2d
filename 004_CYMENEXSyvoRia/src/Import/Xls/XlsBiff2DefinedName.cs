/*
 * Imports a BIFF2 defined name. Apply parses the stored formula bytes, converts them and adds the
 * name to the workbook, or to the current worksheet for names with a built-in prefix. A name
 * already present in that scope is skipped. Parsing runs with a placeholder defined name and cell
 * (0,0) pushed on the workbook context, and the bytes get a length prefix before the RPN parser
 * sees them. Expressions with sheet-level parsed things become a #REF! error, and failed key
 * lookups become #N/A.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Import.Xls;

public class XlsBiff2DefinedName {
    public bool IsMacro { get; set; }
    public bool CanReturnArray { get; set; }
    public bool IsVbaMacro { get; set; }
    public bool IsXlmMacro { get; set; }
    public byte Key { get; set; }
    public string Name { get; set; }
    public int FormulaSize { get; set; }
    public byte[] FormulaBytes { get; set; }
    public void Apply(XlsContentBuilder contentBuilder) {
        // A macro name without formula bytes is skipped; every non-macro name is processed, even
        // with size 0.
        if (!IsMacro || FormulaSize > 0)
            {
            XlsRPNContext context = contentBuilder.RPNContext;
            ParsedExpression parsedExpression;
            try {
                parsedExpression = GetParsedExpression(contentBuilder);
                // Sheet-level parsed things are replaced by one #REF! error token instead of being
                // converted.
                if (contentBuilder.RPNContext.HasSheetParsedThings(parsedExpression)) {
                    parsedExpression.Clear();
                    parsedExpression.Add(new ParsedThingError(VariantValue.ErrorReference.ErrorValue));
                } else
                    parsedExpression = ConvertExpression(parsedExpression, contentBuilder);
            } catch (ArgumentException exc) {
                // An argument error mentioning an index on a filter-database name drops the name
                // silently; any other argument error propagates.
                if (exc.Message.Contains("index") && Name.EndsWith("xlnm._FilterDatabase"))
                    return;
                throw;
            } catch (KeyNotFoundException) {
                parsedExpression = new ParsedExpression();
                parsedExpression.Add(new ParsedThingError(VariantValue.ErrorValueNotAvailable.ErrorValue));
            }
            // Names without a built-in prefix go to workbook scope with sheet id -1; prefixed ones
            // go to the current worksheet under its SheetId.
            if (!XlBuiltInDefinedNames.HasPrefix(Name)) {
                if (!contentBuilder.DocumentModel.DefinedNames.Contains(Name, ScopeType.Workbook)) {
                    // Checked first, then pushed as the log subject while the name is built; the
                    // subject is popped in finally.
                    context.CheckParsedExpression(Name, (int)ScopeType.Workbook, contentBuilder, parsedExpression);
                    context.PushCurrentSubject(() => String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Scope_DefinedName) + " \"{0}\" ({1})", Name, SyvoRiaLocalizer.GetString(SyvoRiaStringId.Scope_Workbook)));
                    try {
                        DefinedName definedName = PrepareDefinedName(contentBuilder, parsedExpression, -1);
                        contentBuilder.DocumentModel.DefinedNames.AddWithoutHistoryAndNotifications(definedName);
                    } finally {
                        context.PopCurrentSubject();
                    }
                }
            } else {
                Worksheet ws = contentBuilder.CurrentWorksheet;
                if (!ws.DefinedNames.Contains(Name)) {
                    context.CheckParsedExpression(Name, (int)ScopeType.Sheet, contentBuilder, parsedExpression);
                    context.PushCurrentSubject(() => String.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Scope_DefinedName) + " \"{0}\" ({1})", Name, ws.Name));
                    try {
                        DefinedName definedName = PrepareDefinedName(contentBuilder, parsedExpression, ws.SheetId);
                        ws.DefinedNames.AddWithoutHistoryAndNotifications(definedName);
                    } finally {
                        context.PopCurrentSubject();
                    }
                }
            }
        }
    }

    ParsedExpression GetParsedExpression(XlsContentBuilder contentBuilder) {
        // A throwaway defined name and cell (0,0) give the parser a context; both are popped even
        // when parsing throws.
        contentBuilder.RPNContext.WorkbookContext.PushDefinedNameProcessing(new DefinedName(contentBuilder.DocumentModel, "fakeDefinedName", "=", -1));
        contentBuilder.RPNContext.WorkbookContext.PushCurrentCell(0, 0);
        ParsedExpression result;
        try {
            // The parser expects a leading length byte: FormulaSize 5 gives a 6-byte buffer of [5,
            // b0..b4].
            byte[] formulaData = new byte[FormulaSize + 1];
            formulaData[0] = (byte)FormulaSize;
            Array.Copy(FormulaBytes, 0, formulaData, 1, FormulaSize);
            result = contentBuilder.RPNContext.BinaryToExpression(formulaData);
        } finally {
            contentBuilder.RPNContext.WorkbookContext.PopDefinedNameProcessing();
            contentBuilder.RPNContext.WorkbookContext.PopCurrentCell();
        }
        return result;
    }
    ParsedExpression ConvertExpression(ParsedExpression expression, XlsContentBuilder contentBuilder) {
        // Rewrites the tokens with the defined-name visitor, which also gets the current
        // worksheet's name.
        XlsBiff2DefinedNamePtgVisitor visitor = new XlsBiff2DefinedNamePtgVisitor(contentBuilder.RPNContext.WorkbookContext, contentBuilder.CurrentWorksheet.Name);
        return visitor.Process(expression).Expression;
    }
    /// <summary>
    /// An empty model expression reaches DefinedName as null, and AssignProperties then marks the
    /// name inner.
    /// </summary>
    DefinedName PrepareDefinedName(XlsContentBuilder contentBuilder, ParsedExpression parsedExpression, int sheetId) {
        ParsedExpression modelExpression = XlsParsedThingConverter.ToModelExpression(parsedExpression, contentBuilder.RPNContext);
        contentBuilder.RPNContext.ValidateParsedExpression(Name, (int)ScopeType.Workbook, contentBuilder, modelExpression);
        if (modelExpression.Count == 0)
            modelExpression = null;
        DefinedName result = new DefinedName(contentBuilder.DocumentModel, Name, modelExpression, sheetId);
        AssignProperties(result);
        return result;
    }
    /// <summary>
    /// The hidden flag and function group are always reset, the macro flags are copied, and a name
    /// with no expression is flagged inner.
    /// </summary>
    void AssignProperties(DefinedName definedName) {
        definedName.IsHidden = false;
        definedName.IsXlmMacro = IsXlmMacro;
        definedName.IsVbaMacro = IsVbaMacro;
        definedName.IsMacro = IsMacro;
        definedName.FunctionGroupId = 0;
        if (definedName.Expression == null || definedName.Expression.Count == 0)
            definedName.IsInner = true;
    }
}
