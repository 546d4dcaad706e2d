/*
 * Serializes one external link into XLSB binary records. WriteContentCore checks whether the
 * link's workbook is a DDE workbook or an external workbook, opens a supporting-book record that
 * holds the type and its identifiers, writes the body for that type, and then closes the record. A
 * workbook link writes its sheet-name list, then the workbook-level and sheet-level defined names,
 * then one cell table per sheet. A DDE link writes one named item per DDE sheet, with its
 * properties and an optional value matrix. Each BeginCommand is paired with an EndCommand in the
 * same method, so records nest correctly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;

namespace CYMENEX.SyvoRia.Export.Xlsb;

/// <summary>
/// Emits records through the BeginCommand, WriteCommand and EndCommand helpers of BrtWriterBase,
/// using the exporter given to the constructor for link-specific state.
/// </summary>
public class ExternalsBrtWriter : BrtWriterBase
{
    /// <summary>
    /// The link whose workbook content is written; it is set once in the constructor.
    /// </summary>
    public ExternalLink ExternalLink { get; }

    public ExternalsBrtWriter(XlsbExporter exporter, BinaryWriter streamWriter, ExternalLink externalLink)
        : base(streamWriter, exporter)
    {
        ExternalLink = externalLink;
    }

    /// <summary>
    /// Supplies the begin record that the base class uses for an external-link part.
    /// </summary>
    protected override XlsbBeginCommand GetInitialCommand()
    {
        return new XlsbExternalLinkInitialCommand();
    }

    protected override void WriteContentCore()
    {
        var externalBookCommand = new XlsbBeginSupBookCommand();
        if (ExternalLink.Workbook is DdeExternalWorkbook ddeWorkbook)
        {
            externalBookCommand.Type = ExternalLinkType.DDE;
            externalBookCommand.DdeServerName = ddeWorkbook.DdeServiceName;
            externalBookCommand.TopicName = ddeWorkbook.DdeServerTopic;
        }
        else if (ExternalLink.Workbook is ExternalWorkbook)
        {
            externalBookCommand.Type = ExternalLinkType.Workbook;
            // Reads the relation id from the exporter's current external reference relation, so
            // the exporter must have set that relation for this link before the content is
            // written.
            externalBookCommand.RelationId = Exporter.CurrentExternalReferenceRelation.Id;
        }
        else
        {
            // Any other workbook type stops the export before the supporting-book record is
            // opened, so no unmatched begin record is left in the stream.
            throw new InvalidOperationException("Error exporting external workbook, whose type is not DDEWorkbook or ExternalWorkbook (Xlsb exporter).");
        }

        BeginCommand(externalBookCommand);

        // The type test is repeated after BeginCommand so that the body for each type is written
        // inside the supporting-book record.
        if (ExternalLink.Workbook is DdeExternalWorkbook ddeExternalWorkbook)
        {
            foreach (DdeExternalWorksheet ddeSheet in ddeExternalWorkbook.Sheets)
            {
                WriteDdeOleItem(ddeSheet);
            }
        }
        else if (ExternalLink.Workbook is ExternalWorkbook externalBook)
        {
            WriteExternalBook(externalBook);
        }

        EndCommand();
    }

    private void WriteExternalBook(ExternalWorkbook externalBook)
    {
        // The sheet-name list is written first, in Sheets order, so the sheet indexes used later
        // by defined names and cell tables are positions in that list.
        WriteSheetNames(externalBook);

        foreach (ExternalDefinedName definedName in externalBook.DefinedNames)
        {
            WriteDefinedName(definedName);
        }

        // Sheet-scoped names follow the workbook-level names, and sheets whose DefinedNames
        // collection is null or empty add nothing.
        for (int i = 0; i < externalBook.SheetCount; i++)
        {
            ExternalWorksheet externalWorksheet = externalBook.Sheets[i];
            if (externalWorksheet.DefinedNames != null && externalWorksheet.DefinedNames.Count > 0)
            {
                foreach (ExternalDefinedName definedName in externalWorksheet.DefinedNames)
                {
                    WriteDefinedName(definedName);
                }
            }
        }

        WriteCellTables(externalBook);
    }

    private void WriteSheetNames(ExternalWorkbook externalBook)
    {
        XlsbExternalSheetsCommand externalSheetsCommand = new XlsbExternalSheetsCommand();
        // With zero sheets, Names is left unset and an empty sheets record is still written.
        if (externalBook.SheetCount > 0)
        {
            externalSheetsCommand.Names = new List<XLWideString>(externalBook.SheetCount);
            for (int i = 0; i < externalBook.SheetCount; i++)
            {
                string sheetName = externalBook.Sheets[i].Name;
                string decoded = ExcelXmlCharsCodec.Decode(sheetName);
                externalSheetsCommand.Names.Add(new XLWideString(decoded));
            }
        }

        WriteCommand(externalSheetsCommand);
    }

    private void WriteDefinedName(ExternalDefinedName definedName)
    {
        bool builtInName = false;
        string name = definedName.Name;
        // A "_xlnm." prefix marks a built-in name; the six prefix characters are removed and the
        // flag is set, so "_xlnm.Print_Area" is written as "Print_Area" with BuiltInName true.
        if (name.StartsWith("_xlnm."))
        {
            name = name.Remove(0, 6);
            builtInName = true;
        }

        XlsbExternalNameBeginCommand externalNameBeginCommand = new XlsbExternalNameBeginCommand();
        externalNameBeginCommand.Name = name;
        BeginCommand(externalNameBeginCommand);

        XlsbExtNameFormulaCommand extNameFormulaCommand = new XlsbExtNameFormulaCommand();
        extNameFormulaCommand.ExternalWorkbook = ExternalLink.Workbook;

        // Only an expression of exactly one token is written as is; a null or empty expression, or
        // one with two or more tokens, is replaced by a single error token.
        if (definedName.Expression == null || definedName.Expression.Count == 0 || definedName.Expression.Count > 1)
        {
            extNameFormulaCommand.Ptg = new ParsedThingError();
        }
        else
        {
            extNameFormulaCommand.Ptg = definedName.Expression[0];
        }

        // Ptg is assigned before this line because the record size depends on it; the formula size
        // is that size minus two 4-byte values, so a record size of 17 gives 9.
        extNameFormulaCommand.FormulaSizeInBytes = extNameFormulaCommand.GetRecordSize() - 4 - 4;
        WriteCommand(extNameFormulaCommand);

        XlsbExtNamePropertiesCommand extNamePropertiesCommand = new XlsbExtNamePropertiesCommand();
        extNamePropertiesCommand.BuiltInName = builtInName;
        // ScopedSheetId -1 means workbook scope and is written as -1; any other value is resolved
        // to a sheet, and that sheet's name is looked up to get its position in Sheets.
        if (definedName.ScopedSheetId == -1)
        {
            extNamePropertiesCommand.ExternalSheetIndex = -1;
        }
        else
        {
            var worksheet = ExternalLink.Workbook.GetSheetByIndex(definedName.ScopedSheetId);
            extNamePropertiesCommand.ExternalSheetIndex = ExternalLink.Workbook.Sheets.GetSheetIndexByName(worksheet.Name);
        }

        WriteCommand(extNamePropertiesCommand);

        EndCommand();
    }

    private void WriteCellTables(ExternalWorkbook externalBook)
    {
        for (int i = 0; i < externalBook.SheetCount; i++)
        {
            // The loop index is passed as the sheet index, so it matches the sheet's position in
            // the sheet-name list.
            WriteCellTable(externalBook.Sheets[i], i);
        }
    }

    private void WriteCellTable(ExternalWorksheet sheet, int sheetIndex)
    {
        XlsbExternalTableBeginCommand externalTableBeginCommand = new XlsbExternalTableBeginCommand();
        externalTableBeginCommand.SheetIndex = sheetIndex;
        externalTableBeginCommand.RefreshError = sheet.RefreshFailed;
        BeginCommand(externalTableBeginCommand);

        // Only rows that exist are written, and a sheet with no rows still gets an empty begin and
        // end pair.
        if (sheet.Rows.Count > 0)
        {
            foreach (ExternalRow row in sheet.Rows.GetExistingRows())
            {
                WriteExternalRow(row);
            }
        }

        EndCommand();
    }

    private void WriteExternalRow(ExternalRow row)
    {
        // A row has no end record; the cell records written after it belong to it until the next
        // row record.
        XlsbExternalRowCommand externalRowCommand = new XlsbExternalRowCommand();
        externalRowCommand.RowIndex = row.RowIndex;
        WriteCommand(externalRowCommand);

        foreach (ExternalCell cell in row.Cells)
        {
            WriteExternalCell(cell);
        }
    }

    private void WriteExternalCell(ExternalCell cell)
    {
        XlsbExternalCellBaseCommand externalCellCommand;
        // The concrete command type decides how the value is encoded; a type outside the listed
        // cases is written as blank, the same as None.
        switch (cell.Value.Type)
        {
            case VariantValueType.None:
                externalCellCommand = new XlsbExternalCellBlankCommand();
                break;
            case VariantValueType.Error:
                externalCellCommand = new XlsbExternalCellErrorCommand();
                break;
            case VariantValueType.Boolean:
                externalCellCommand = new XlsbExternalCellBoolCommand();
                break;
            case VariantValueType.InlineText:
                externalCellCommand = new XlsbExternalCellStringCommand();
                break;
            case VariantValueType.Numeric:
                externalCellCommand = new XlsbExternalCellNumericCommand();
                break;
            default:
                externalCellCommand = new XlsbExternalCellBlankCommand();
                break;
        }

        // Column index and value are set on the base command type, whatever subclass was chosen
        // above.
        externalCellCommand.ColumnIndex = cell.Index;
        externalCellCommand.Value = cell.Value;
        WriteCommand(externalCellCommand);
    }

    private void WriteDdeOleItem(DdeExternalWorksheet ddeSheet)
    {
        // Each DDE sheet becomes a named item whose name is written unchanged, with no built-in
        // prefix handling.
        XlsbExternalNameBeginCommand externalNameBeginCommand = new XlsbExternalNameBeginCommand();
        externalNameBeginCommand.Name = ddeSheet.Name;
        BeginCommand(externalNameBeginCommand);

        XlsbExtNamePropertiesCommand extNamePropertiesCommand = new XlsbExtNamePropertiesCommand();
        extNamePropertiesCommand.NeedNotificationOnDataChange = ddeSheet.Advise;
        extNamePropertiesCommand.HasPictureBasedFormat = ddeSheet.IsDataImage;
        extNamePropertiesCommand.SupportingObjectLinking = ddeSheet.IsUsesOLE;
        WriteCommand(extNamePropertiesCommand);

        // The value matrix is written only when the sheet has rows; its size comes from RowCount
        // and ColumnCount, and cells are written row by row with no row or column records, so
        // their order alone gives their position.
        if (ddeSheet.RowCount > 0)
        {
            XlsbDdeOleValueBeginCommand ddeOleValueBeginCommand = new XlsbDdeOleValueBeginCommand();
            ddeOleValueBeginCommand.RowsCount = ddeSheet.RowCount;
            ddeOleValueBeginCommand.ColumnsCount = ddeSheet.ColumnCount;
            BeginCommand(ddeOleValueBeginCommand);

            foreach (ExternalRow row in ddeSheet.Rows)
            {
                foreach (ExternalCell cell in row.Cells)
                {
                    WriteDdeOleCell(cell);
                }
            }

            EndCommand();
        }

        EndCommand();
    }

    private void WriteDdeOleCell(ExternalCell cell)
    {
        XlsbDdeOleCellBaseCommand ddeOleCellCommand;
        switch (cell.Value.Type)
        {
            // None and any value type not listed below are both written as a nil cell.
            case VariantValueType.None:
            default:
                ddeOleCellCommand = new XlsbDdeOleCellNilCommand();
                break;
            case VariantValueType.Error:
                ddeOleCellCommand = new XlsbDdeOleCellErrorCommand();
                break;
            case VariantValueType.Boolean:
                ddeOleCellCommand = new XlsbDdeOleCellBooleanCommand();
                break;
            case VariantValueType.InlineText:
                ddeOleCellCommand = new XlsbDdeOleCellStringCommand();
                break;
            case VariantValueType.Numeric:
                ddeOleCellCommand = new XlsbDdeOleCellNumericCommand();
                break;
        }

        ddeOleCellCommand.Value = cell.Value;
        WriteCommand(ddeOleCellCommand);
    }
}
