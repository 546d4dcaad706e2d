/*
 * Collects accounting entries and document data from files the user picks (text lines, XML, XML
 * reshaped by XSL, Excel sheets and DBF tables) and forwards them for import. Most Excel and XML
 * tasks load the file into a DataSet with a layout of their own, then pass it with a mode string
 * to ImportAsync. ImportAsync runs the macro read-and-action call, shows any protocol, and
 * refreshes or opens the documents it returns. Two static Excel tasks send their DataSet through a
 * different identifier and model with a column count. The DBF and salary XML tasks write into the
 * open document's own tables and then signal the macro step as complete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainControllers.Models;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Utils;
using Allabex.Core.Views;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Utils.DBF;
using Allabex.Smeta.DomainControllers.Models;
using Allabex.TasksProvider.Attributes;
using Allabex.Utilities;
using Allabex.TasksProvider.Interfaces;
using Allabex.Core.DomainControllers.Presenters;
using Allabex.Smeta.DomainControllers.Tasks;

namespace Allabex.Smeta.WinViews
{
    using System.Xml.Xsl;

    using Allabex.Core.DomainObjects;
    using Allabex.Core.Utils.Misc;

    using CellReferenceMode = Infragistics.Documents.Excel.CellReferenceMode;

    /// <summary>
    /// Groups the import tasks; only ImportAsync uses instance state, so most of the static tasks
    /// work without the injected DocumentTasks.
    /// </summary>
    public class ExcelTasks : IHaveTasks
    {
        /// <summary>
        /// Used after an import that yields exactly one document link, to open that document for
        /// editing.
        /// </summary>
        private readonly DocumentTasks m_documentTasks;

        public ExcelTasks(DocumentTasks documentTasks)
        {
            m_documentTasks = documentTasks;
        }

        /// <summary>
        /// Импорт проводок из банковского клиента
        /// </summary>
        [Task("Smeta.Document.ImportEntryFromSber")]
        public void ImportEntryFromSber(IDocumentListModel model,
                                        IDocumentListPresenter presenter,
                                        MacroSequence macro)
        {
            // The dialog accepts several files at once; each file is read as plain text lines
            // below.
            using (var fileDialog = new OpenFileDialog { Filter = "All Files (*.*)|*.*|(*.txt)|*.txt", Multiselect = true})
            {
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Each text line becomes one row: its 1-based position within its file, the file's
                // short name and the raw line text.
                var data = new DataSet();
                var dataTable = new DataTable("dataTable");
                dataTable.Columns.Add("order", typeof(int));
                dataTable.Columns.Add("filename", typeof(string));
                dataTable.Columns.Add("data", typeof(string));
                data.Tables.Add(dataTable);

                var files = fileDialog.FileNames;
                // Files whose names end in "dbf" in any letter case are skipped; all other
                // selected files are read in the system's default ANSI encoding.
                foreach (var filename in files.Where(filename => !filename.EndsWith("dbf", StringComparison.OrdinalIgnoreCase)))
                {
                    using (var sr = new StreamReader(filename, Encoding.Default))
                    {
                        // The first line is read outside the loop so it is always stored with
                        // order 1; an empty file still adds a row with order 1.
                        var readed = sr.ReadLine();
                        // The short name is matched to the full path by substring, so the first
                        // safe name contained in the path is taken.
                        var oldname = fileDialog.SafeFileNames.FirstOrDefault(name => filename.Contains(name));
                        dataTable.Rows.Add(new object[] { 1, oldname, readed });
                        int index = 1;
                        // For a file of three lines the orders run 1, 2, 3; the counter restarts
                        // for every file.
                        while ((readed = sr.ReadLine()) != null)
                        {
                            dataTable.Rows.Add(new object[] { ++index, oldname, readed });
                        }
                    }
                }
                // Runs even when every selected file was skipped, in which case the table reaches
                // the import with no rows.
                ImportAsync(model, presenter, data, "entry", macro);
            }
        }

        [Task("Smeta.Document.ImportXmlProv")]
        public void ImportProv(IDocumentListModel model, IDocumentListPresenter presenter, MacroSequence macro)
        {
            using (var filedialog = new OpenFileDialog { Filter = "XML|*.xml" })
            {
                if (filedialog.ShowDialog() == DialogResult.OK)
                {
                    var data = new DataSet();
                    // The XML is read as it stands, with the DataSet inferring tables from the
                    // element structure.
                    data.ReadXml(filedialog.FileName);
                    ImportAsync(model, presenter, data, "prov", macro);
                }
            }
        }
        [Task("Smeta.Document.ImportProvKamin")]
        public void ImportProvKamin(IDocumentListModel model, IDocumentListPresenter presenter, MacroSequence macro)
        {
            using (var filedialog = new OpenFileDialog { Filter = "XML|*.xml" })
            {
                if (filedialog.ShowDialog() == DialogResult.OK)
                {
                    var data = new DataSet();
                    data.ReadXml(filedialog.FileName);
                    // Same path as ImportProv, told apart on the receiving side only by the mode
                    // string.
                    ImportAsync(model, presenter, data, "kamin", macro);
                }
            }
        }

        [Task("Smeta.Document.ImportXmlProv1С")]
        public void ImportXmlProv1С(IDocumentListModel model, IDocumentListPresenter presenter, MacroSequence macro)
        {
            using (var filedialog = new OpenFileDialog { Filter = "XML|*.xml" })
            {
                if (filedialog.ShowDialog() == DialogResult.OK)
                {
                    // The XML is first reshaped by the XSL held in the resources, and the DataSet
                    // then reads the transformed file.
                    string htmlResultPath = ApplyXslToXml(filedialog.FileName, Properties.Resources.export);
                    var data = new DataSet();
                    data.ReadXml(htmlResultPath);
                    // Relations inferred while reading the nested XML are dropped, leaving flat
                    // tables for the import.
                    data.Relations.Clear();

                    if (data.Relations.Contains("Свойство_Ссылка"))
                    {
                        data.Relations.Remove("Свойство_Ссылка");
                    }

                    ImportAsync(model, presenter, data, "1c", macro);
                }
            }
        }

        [Task("Smeta.Document.ImportXmlProvXmlParus")]
        public void ImportXmlProvXmlParus(IDocumentListModel model, IDocumentListPresenter presenter, MacroSequence macro)
        {
            using (var filedialog = new OpenFileDialog { Filter = "XML|*.xml" })
            {
                if (filedialog.ShowDialog() == DialogResult.OK)
                {
                    // Same reshape-and-read path as the 1С import, with a different stylesheet and
                    // mode string.
                    var htmlResultPath = ApplyXslToXml(filedialog.FileName, Properties.Resources.xsl_parus);
                    var data = new DataSet();
                    data.ReadXml(htmlResultPath);
                    data.Relations.Clear();
                    ImportAsync(model, presenter, data, "Parus_xml", macro);
                }
            }
        }

        /// <summary>
        /// Compiles the stylesheet text and writes the result beside the source file, returning
        /// that output path for the caller to read back.
        /// </summary>
        private static string ApplyXslToXml(string xmlFile, string xsl)
        {
            var xct = new XslCompiledTransform();
            using (var strReader = new StringReader(xsl))
            {
                var xrSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Parse
                };
                // The stylesheet reader parses DTDs, and XsltSettings(true, true) turns on the
                // document() function and embedded script for this stylesheet.
                using (var xrXsltReader = XmlReader.Create(strReader, xrSettings))
                {
                    var xsltSettings = new XsltSettings(true, true);
                    xct.Load(xrXsltReader, xsltSettings, null);
                }
            }

            // For a source such as data.xml the output is data.html in the same folder, so an
            // existing file of that name is overwritten.
            var htmlResultPath = Path.Combine(Path.GetDirectoryName(xmlFile) ?? string.Empty, Path.GetFileNameWithoutExtension(xmlFile) + ".html");
            xct.Transform(xmlFile, htmlResultPath);
            return htmlResultPath;
        }

        /// <summary>
        /// Импорт проводок (временный, базируется на жесткой структуре Excel-таблицы)
        /// </summary>
        [Task("Smeta.Document.ExcelImport")]
        public void ExcelImport(IDocumentListModel model, IDocumentListPresenter presenter, MacroSequence macro)
        {
            using (var fileDialog = new OpenFileDialog { Filter = "Книга Excel|*.xls;*.xlsx" })
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Walks the first worksheet only, cutting it into a head table and numbered
                    // tables by marker rows in column A.
                    var wb = Workbook.Load(fileDialog.FileName);
                    var data = new DataSet();
                    var addToHead = false;
                    var addToTable = false;
                    var tableIndex = 0;
                    var stopIndex = -1;

                    // stopIndex keeps the index of the last row handled; a data row counts only
                    // when it directly follows it, so sections must be contiguous.
                    foreach (var row in wb.Worksheets[0].Rows)
                    {
                        // An empty first cell ends whatever section is open.
                        if (row.Cells[0].Value == null)
                        {
                            addToHead = addToTable = false;
                            stopIndex = row.Index;
                            continue;
                        }

                        var firstValue = row.Cells[0].Value.ToString();
                        // A first cell beginning with "таблица" in any case opens a new table;
                        // with table1 and table2 already present, this one becomes table3.
                        if (firstValue.ToLower().StartsWith("таблица"))
                        {
                            tableIndex = data.Tables.OfType<DataTable>().Count(t => t.TableName.StartsWith("table")) + 1;
                            data.Tables.Add("table" + tableIndex);
                            addToHead = false;
                            addToTable = true;
                            stopIndex = row.Index;
                            continue;
                        }
                        // A "Реквизиты" marker opens the head table; the name must not exist yet,
                        // since adding a second table called head throws.
                        if (firstValue.Equals("Реквизиты", StringComparison.OrdinalIgnoreCase))
                        {
                            data.Tables.Add("head");
                            addToHead = true;
                            addToTable = false;
                            stopIndex = row.Index;
                            continue;
                        }

                        // Rows outside any open section are passed over, but still move stopIndex
                        // so a section can only start right after its marker.
                        if (!addToHead && !addToTable)
                        {
                            stopIndex = row.Index;
                            continue;
                        }

                        // A jump in row index means the worksheet enumeration skipped an absent
                        // row, which also closes the section.
                        if (row.Index != stopIndex + 1)
                        {
                            addToHead = addToTable = false;
                            stopIndex = row.Index;
                            continue;
                        }

                        stopIndex = row.Index;

                        // The open section decides the target: head, or the table number set by
                        // the latest marker.
                        var tableType = addToHead ? "head" : "table" + tableIndex;

                        if (data.Tables[tableType] != null)
                        {
                            var dataRow = data.Tables[tableType].NewRow();
                            foreach (var cells in row.Cells)
                            {

                                // Columns are created on demand and named by sheet position, so a
                                // value in column C goes to col3 whatever the order of cells.
                                var columnName = "col" + (cells.ColumnIndex + 1);

                                if (!data.Tables[tableType].Columns.Contains(columnName))
                                {
                                    data.Tables[tableType].Columns.Add(columnName);
                                }

                                double doubleValue;
                                // Cells formatted "m/d/yyyy" whose value parses as a number are
                                // taken as Excel date serials and stored as yyyyMMdd text.
                                if (cells.CellFormat.FormatString == "m/d/yyyy"
                                    && cells.Value != null && double.TryParse(cells.Value.ToString(), out doubleValue))
                                {
                                    var dateTime = Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToDateTime(null, doubleValue);
                                    if (dateTime != null)
                                    {
                                        dataRow[columnName] = dateTime.Value.ToString("yyyyMMdd");
                                    }

                                }
                                // The raw cell value is written only when the date branch left the
                                // column empty.
                                if (dataRow[columnName] is DBNull)
                                {
                                    dataRow[columnName] = cells.Value;
                                }
                            }

                            data.Tables[tableType].Rows.Add(dataRow);
                        }
                    }

                    // The first row collected under each table marker is dropped from every
                    // numbered table; the head table keeps all its rows.
                    foreach (var table in data.Tables.OfType<DataTable>().Where(t => t.TableName.StartsWith("table")))
                    {
                        if (table.Rows.Count > 0)
                        {
                            table.Rows.RemoveAt(0);
                        }
                    }
                    // Excel import uses the empty mode, the same as the four-argument ImportAsync
                    // overload.
                    ImportAsync(model, presenter, data, String.Empty, macro);
                }
            }
        }

        /// <summary>
        /// Получение стиля адреса ячейки
        /// </summary>
        private static string GetAddress(Workbook wb, string address)
        {
            // GetCell is given addresses in the workbook's own style; in R1C1 mode the text is
            // returned unchanged.
            if (wb.CellReferenceMode == CellReferenceMode.R1C1)
            {
                return address;
            }
            // The loop counts the leading letters, since digits sort below 'A': for "N1" it stops
            // with i = 1.
            int i = 0, col = 0;
            do
            {
                i++;
            } while (address[i - 1] >= 'A');
            i--;
            for (int j = 0; j < i; j++)
            {
                // Letters are read as base 26 from A = 1: "N" gives 14, "AB" gives 1 * 26 + 2 =
                // 28, so "N1" becomes "R1C14" and "G3" becomes "R3C7".
                col = (26 * col) + Convert.ToInt32(address[j].ToString().ToUpper()[0]) -
                      Convert.ToInt32('A') + 1;
            }
            var row = col;
            // Everything after the letters is taken as the row number without checks.
            var num = address.Substring(i);
            return "R" + num + "C" + row;
        }

        /// <summary>
        /// Импорт проводок (временный, базируется на жесткой структуре Excel-таблицы), поддерживает 2 разных формата таблиц - дт и кт в одной строке и в разных
        /// </summary>
        [Task("Smeta.Document.ExcelParusImport")]
        public async Task ExcelImportParusAsync(IDocumentListModel model, IDocumentListPresenter presenter, MacroSequence macro)
        {
            using (var fileDialog = new OpenFileDialog { Filter = "Книга Excel|*.xls;*.xlsx" })
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Workbook wb;
                    try
                    {
                        // Load errors other than InvalidOperationException propagate to the
                        // caller.
                        wb = Workbook.Load(fileDialog.FileName);
                    }
                    catch (InvalidOperationException ex)
                    {
                        // The message is compared as exact English text; any other
                        // InvalidOperationException returns without telling the user.
                        if (ex.Message == "The workbook file was saved in BIFF5/BIFF7, a format which is not supported.")
                        {
                            ChooseBox.Show("Невозможно открыть книгу Excel'95. Откройте книгу в Excel и сохраните как книгу Excel'97 или старше.", "Внимание", ChooseIcons.Warning);
                        }
                        return;
                    }
                    var data = new DataSet();

                    // реквизиты документа
                    var head = new DataTable("head");
                    head.Columns.Add("col1");
                    head.Columns.Add("col2");

                    var newRow = head.NewRow();

                    newRow["col1"] = GetValue(wb.Worksheets[0].GetCell(GetAddress(wb, "N1")));
                    newRow["col2"] = GetValue(wb.Worksheets[0].GetCell(GetAddress(wb, "G3")));
                    head.Rows.Add(newRow);
                    data.Tables.Add(head);
                    var firstCell = string.Empty;

                    // A row with a value in column A sets the group label carried into the rows
                    // below it; rows with column A empty are the data lines.
                    foreach (var row in wb.Worksheets[0].Rows)
                    {
                        // Data lines are taken only after the first label has been seen; rows
                        // before it are skipped.
                        if (row.Cells[0].Value == null)
                        {
                            if (!string.IsNullOrEmpty(firstCell))
                            {
                                if (data.Tables["table"] != null)
                                {
                                    if (!data.Tables["table"].Columns.Contains("col1"))
                                    {
                                        data.Tables["table"].Columns.Add("col1");
                                    }
                                    var dataRow = data.Tables["table"].NewRow();
                                    int i = 1;
                                    // Row.Index is zero-based while A1 rows start at 1, so for
                                    // Index 9 the cells read are B10, G10 and O10; ToList then
                                    // reads them in that order into col2, col3 and col4.
                                    var cells = (new[] { "B", "G", "O" }).Select(col => row.Worksheet.GetCell(GetAddress(wb, col + (row.Index + 1))));

                                    foreach (var cell in cells.ToList())
                                    {
                                        var colName = "col" + (i + 1);
                                        if (!data.Tables["table"].Columns.Contains(colName))
                                        {
                                            data.Tables["table"].Columns.Add(colName);
                                        }
                                        dataRow[colName] = GetValue(cell);
                                        i++;
                                    }

                                    // At this point col1 is still empty, so a line is kept only
                                    // when at least two of the cells B, G and O hold values.
                                    if (dataRow.ItemArray.Count(v => !(v is DBNull)) > 1) // 1 Значение в строке всегда будет содержать значение firstCell
                                    {
                                        dataRow["col1"] = firstCell;
                                        data.Tables["table"].Rows.Add(dataRow);
                                    }

                                }
                            }

                            continue;
                        }
                        // The table is created once, at the first labelled row; later labels only
                        // change firstCell.
                        firstCell = row.Cells[0].Value.ToString();
                        if (data.Tables.Contains("table"))
                        {
                            continue;
                        }
                        data.Tables.Add("table");
                    }
                    // Goes through the overload that supplies the empty mode.
                    await ImportAsync(model, presenter, data, macro);
                }
            }
        }
        /// <summary>
        /// Получение значения ячейки для таблицы БД импорта Excel
        /// </summary>
        /// <param name="cell">ссылка на ячейку</param>
        /// <returns>значение ячейки для таблицы БД импорта Excel</returns>
        private static object GetValue(WorksheetCell cell)
        {
            // A missing cell and an empty cell both become DBNull, so table columns read as empty
            // rather than null.
            if (cell == null || cell.Value == null)
            {
                return DBNull.Value;
            }
            // Three date formats are recognised; a cell in one of them whose value parses as a
            // number is taken as an Excel serial and returned as yyyyMMdd text.
            if (cell.CellFormat.FormatString == "m/d/yyyy" || cell.CellFormat.FormatString == @"dd\.mm\.yyyy" || cell.CellFormat.FormatString == @"dd.mm.yyyy")
            {
                double doubleValue;
                if (Double.TryParse(cell.Value.ToString(), out doubleValue))
                {
                    var dateTime = Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToDateTime(null, doubleValue);
                    if (dateTime != null)
                    {
                        return dateTime.Value.ToString("yyyyMMdd");
                    }
                }
            }
            // All other values, including date-formatted cells that do not parse as numbers, are
            // returned as stored.
            return cell.Value;
        }

        /// <summary>
        /// Асинхронный метод для импорта документов
        /// </summary>
        /// <param name="model">документ</param>
        /// <param name="presenter">презентер</param>
        /// <param name="data">dataset с данными импорта</param>
        /// <param name="macro">выполняемый макрос</param>
        /// <returns>асинхронный метод для импорта документов</returns>

        private Task ImportAsync(IDocumentListModel model, IDocumentListPresenter presenter, DataSet data, MacroSequence macro)
        {
            // Import with the empty mode string.
            return ImportAsync(model, presenter, data, string.Empty, macro);
        }

        /// <summary>
        /// Асинхронный метод для импорта документов
        /// </summary>
        /// <param name="model">документ</param>
        /// <param name="presenter">презентер</param>
        /// <param name="data">dataset с данными импорта</param>
        /// <param name="macro">выполняемый макрос</param>
        /// <param name="mode">режим импорта документов</param>
        /// <returns>асинхронный метод для импорта документов</returns>
        private Task ImportAsync(IDocumentListModel model, IDocumentListPresenter presenter, DataSet data, string mode, MacroSequence macro)
        {
            // AcceptChanges marks every row Unchanged, so the DataSet carries no pending added
            // rows when it is handed over.
            data.AcceptChanges();
            data.AcceptChanges();
            // The mode string lets the receiving side tell the source layouts apart (entry, prov,
            // kamin, 1c, Parus_xml or empty).
            var outcome = new CreateDocumentByExcelDataIdentifier()
            {
                Data = data,
                ObjectCode = model.ObjectCode,
                Mode = mode,
            };
            // The action runs with the macro's view context once the model has processed the
            // identifier.
            return macro.ExecuteReadAndActionAsync<CreateDocumentByExcelDataModel, CreateDocumentByExcelDataIdentifier>(outcome, async (dataModel, m) =>
            {
                var htmlResultData = dataModel.Outcome.HtmlResultData;
                if (htmlResultData == null)
                {
                    return;
                }
                // With no HTML protocol, the result counts as a single created document only when
                // its first table is exactly one column by one row and holds a value.
                if (String.IsNullOrEmpty(htmlResultData.HtmlCode))
                {

                    // That single value is taken as a document link: the list is refreshed with
                    // it, then the document is opened through DocumentTasks.
                    if (htmlResultData.Data != null
                                                    && htmlResultData.Data.Tables.Count > 0
                                                    && htmlResultData.Data.Tables[0].Columns.Count == 1
                                                    && htmlResultData.Data.Tables[0].Rows.Count == 1
                                                    && !htmlResultData.Data.Tables[0].Rows[0][0].IsNullOrDBNullOrEmpty())
                    {
                        var link = htmlResultData.Data.Tables[0].Rows[0][0].ToString();
                        await presenter.UpdateListFromServerAsync(new[] { link }.ToList(), openInFirstRow: false);
                        await m_documentTasks.DocumentEditAsync(model, model.ObjectCode, null, new DocumentLink(link), model.DataSource);
                    }

                    return;
                }
                // A protocol is shown whenever HTML is present, even if the tables below are
                // missing.
                presenter.View.ShowProtocol("Протокол выполнения", htmlResultData, false);

                // The fourth result table, when it has one column, lists links to refresh; empty
                // cells are skipped and nothing is refreshed if none remain.
                if (htmlResultData.Data != null
                    && htmlResultData.Data.Tables.Count > 3
                    && htmlResultData.Data.Tables[3].Columns.Count == 1
                    && htmlResultData.Data.Tables[3].Rows.Count > 0)
                {
                    var rowsToBeUpdated = htmlResultData.Data.Tables[3].AsEnumerable().Where(r => !r[0].IsNullOrDBNullOrEmpty()).Select(r => r[0].ToString()).ToList();
                    if (rowsToBeUpdated.Count > 0)
                    {
                        await presenter.UpdateListFromServerAsync(rowsToBeUpdated, openInFirstRow: false);
                    }
                }
            }, macro.GetViewContext());
        }

        /// <summary>
        /// Процесс загрузки проводок
        /// </summary>
        /// <param name="macro">макрос</param>
        /// <param name="model">документ</param>
        /// <param name="presenter">презентер</param>
        [Task("ExcelRodPlataImport")]
        public static async Task ExcelRodPlataImportAsync(MacroSequence macro, IDocumentListModel model, IDocumentListPresenter presenter)
        {
            // Both are assigned only on the OK path, and every other path returns, so the action
            // below always sees them set.
            DataSet data;
            DataTable dataTable;
            using (var fileDialog = new OpenFileDialog { Filter = "Книга Excel|*.xls;*.xlsx" })
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Workbook wb;
                    try
                    {
                        wb = Workbook.Load(fileDialog.FileName);
                    }
                    catch (InvalidOperationException ex)
                    {
                        if (ex.Message == "The workbook file was saved in BIFF5/BIFF7, a format which is not supported.")
                        {
                            ChooseBox.Show("Невозможно открыть книгу Excel'95. Откройте книгу в Excel и сохраните как книгу Excel'97 или старше.", "Внимание", ChooseIcons.Warning);
                        }
                        return;
                    }

                    data = new DataSet();
                    var head = new DataTable("head");

                    head.Columns.Add("INN");

                    var newRow = head.NewRow();
                    // INN is read from B1 before the workbook's reference mode is changed.
                    newRow["INN"] = GetValue(wb.Worksheets[0].GetCell(GetAddress(wb, "B1")));
                    // From here on GetCell takes R1C1 addresses, which the literal "R4C" and "R" +
                    // j + "C" strings below rely on.
                    wb.CellReferenceMode = CellReferenceMode.R1C1;
                    head.Rows.Add(newRow);
                    data.Tables.Add(head);

                    dataTable = new DataTable("dataTable");

                    // Row 4 is the header: columns C1, C2 and so on are added until the first
                    // empty header cell, so headers in columns 1 to 3 followed by a blank give
                    // three columns.
                    int flag = 0;
                    var i = 1;
                    while (flag == 0)
                    {
                        if (GetValue(wb.Worksheets[0].GetCell("R4C" + i)).IsDBNullOrEmpty())
                        {
                            flag = 1;
                        }
                        else
                        {
                            dataTable.Columns.Add("C" + i);
                        }

                        i++;
                    }

                    flag = 0;
                    // Data starts at row 5 and stops at the first row whose column 1 is empty;
                    // blank cells in later columns do not stop it.
                    var j = 5;
                    while (flag == 0)
                    {
                        if (GetValue(wb.Worksheets[0].GetCell("R" + j + "C1")).IsNullOrDBNullOrEmpty())
                        {
                            flag = 1;
                        }
                        else
                        {
                            var newRow1 = dataTable.NewRow();

                            // Each row copies exactly as many cells as there are header columns,
                            // so values right of the header are ignored.
                            for (var k = 1; k <= dataTable.Columns.Count; k++)
                            {
                                newRow1["C" + k] = GetValue(wb.Worksheets[0].GetCell("R" + j + "C" + k));
                            }
                            dataTable.Rows.Add(newRow1);
                            j++;
                        }
                    }

                    // Rows are marked Unchanged before the table joins the DataSet.
                    dataTable.AcceptChanges();
                    data.Tables.Add(dataTable);
                }
                else
                {
                    return;
                }
            }
            // The identifier carries no data; the DataSet is passed straight to the model's
            // ImportByExcel inside the action.
            var outcome = new ExportByExcelRodPlataIdentifier();
            await macro.ExecuteReadAndActionAsync<ExportByExcelRodPlataModel, ExportByExcelRodPlataIdentifier>(outcome, (plataModel, m) =>
            {
                // The header column count is passed with the data, and the file name is left empty
                // for this import.
                var htmlResultData = plataModel.ImportByExcel(data, model.ObjectCode, dataTable.Columns.Count, "");
                if (htmlResultData != null)
                {
                    presenter.View.ShowProtocol("Протокол выполнения", htmlResultData, false);
                    // When no HTML is produced but Result is nonzero, the protocol is shown again
                    // in the macro's document view, when that view exists.
                    if (htmlResultData.HtmlCode.IsNullOrDBNullOrEmpty() && htmlResultData.Result != 0 && macro.DocumentModel != null && macro.GetView() != null)
                    {
                        ((IDocumentView)macro.GetView()).ShowProtocol("Протокол", htmlResultData, false);
                    }
                }
            }, macro.GetViewContext());
        }

        /// <summary>
        /// Процесс загрузки аренды
        /// </summary>
        /// <param name="macro">макрос</param>
        /// <param name="model">документ</param>
        /// <param name="presenter">презентер</param>
        [Task("ExcelArendaImport")]
        public static async Task ExcelArendaImportAsync(MacroSequence macro, IDocumentListModel model, IDocumentListPresenter presenter)
        {
            DataSet data;
            DataTable dataTable;
            // The dialog is disposed in finally instead of a using block; its FileName is still
            // read later inside the action.
            var fileDialog = new OpenFileDialog { Filter = "Книга Excel|*.xls;*.xlsx" };
            try
            {
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    Workbook wb;
                    try
                    {
                        wb = Workbook.Load(fileDialog.FileName);
                    }
                    catch (InvalidOperationException ex)
                    {
                        if (ex.Message == "The workbook file was saved in BIFF5/BIFF7, a format which is not supported.")
                        {
                            ChooseBox.Show("Невозможно открыть книгу Excel'95. Откройте книгу в Excel и сохраните как книгу Excel'97 или старше.", "Внимание", ChooseIcons.Warning);
                        }
                        return;
                    }

                    data = new DataSet();
                    dataTable = new DataTable("dataTable");

                    int flag = 0;
                    var i = 1;
                    // A column counts while either of the two header rows has a value, so one
                    // header may span two rows; scanning stops at the first column where both are
                    // empty.
                    while (flag == 0)
                    {
                        var value1 = GetValue(wb.Worksheets[0].GetCell("R1C" + i));
                        var value2 = GetValue(wb.Worksheets[0].GetCell("R2C" + i));
                        if (value1.IsDBNullOrEmpty() && value2.IsDBNullOrEmpty())
                        {
                            flag = 1;
                        }
                        else
                        {
                            dataTable.Columns.Add("C" + i);
                        }

                        i++;
                    }

                    flag = 0;
                    // Data rows start at row 3 and stop at the first empty cell in column 1; there
                    // is no head table in this import.
                    var j = 3;
                    while (flag == 0)
                    {
                        if (GetValue(wb.Worksheets[0].GetCell("R" + j + "C1")).IsNullOrDBNullOrEmpty())
                        {
                            flag = 1;
                        }
                        else
                        {
                            var newRow1 = dataTable.NewRow();

                            for (var k = 1; k <= dataTable.Columns.Count; k++)
                            {
                                newRow1["C" + k] = GetValue(wb.Worksheets[0].GetCell("R" + j + "C" + k));

                            }
                            dataTable.Rows.Add(newRow1);
                            j++;
                        }
                    }

                    dataTable.AcceptChanges();
                    data.Tables.Add(dataTable);
                }
                else
                {
                    return;
                }
            }
            finally
            {
                fileDialog?.Dispose();
            }

            // Uses the same identifier and model as ExcelRodPlataImportAsync.
            var outcome = new ExportByExcelRodPlataIdentifier();
            await macro.ExecuteReadAndActionAsync<ExportByExcelRodPlataModel, ExportByExcelRodPlataIdentifier>(outcome, (plataModel, m) =>
            {
                // Unlike that import, the full path of the chosen file is passed to ImportByExcel.
                var htmlResultData = plataModel.ImportByExcel(data, model.ObjectCode, dataTable.Columns.Count, fileDialog.FileName);
                if (htmlResultData != null)
                {
                    presenter.View.ShowProtocol("Протокол выполнения", htmlResultData, false);
                    if (htmlResultData.HtmlCode.IsNullOrDBNullOrEmpty() && htmlResultData.Result != 0 && macro.DocumentModel != null && macro.GetView() != null)
                    {
                        ((IDocumentView)macro.GetView()).ShowProtocol("Протокол", htmlResultData, false);
                    }
                }
            }, macro.GetViewContext());
        }

        /// <summary>
        /// Процесс загрузки проводок с последующей проверкой и сохранением
        /// </summary>
        /// <param name="model">документ</param>
        /// <param name="presenter">презентер</param>
        /// <param name="macro">макрос</param>
        [Task("LoadEntryFromDBF")]
        public static async Task LoadEntryFromDBFAsync(IDocumentEditModel model, IDocumentEditPresenter presenter, MacroSequence macro)
        {
            // Saving after the check happens only when the X_SAVE argument is present and converts
            // to true.
            var isSaveAfterCheck = macro.Arguments.ContainsKey("X_SAVE")
                                   && macro.TryGetStringArgument("X_SAVE").ConvertToBool();

            // не обновляем данные после сохранения
            model.OutcomeIdentifier.NotUpdateAfterSaving = true;
            using (var fileDialog = new OpenFileDialog { Filter = @"(*.dbf)|*.dbf", Multiselect = false })
            {
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                var filename = fileDialog.SafeFileName;
                var dataTable = UtilsDBF.DataTableFromDBF(fileDialog.FileName);
                // The file name becomes a constant expression column; single quotes are doubled so
                // that "O'Neil.dbf" turns into the literal 'O''Neil.dbf'.
                dataTable.Columns.Add("filename", typeof(string), "'" + filename.Replace("'", "''") + "'");
                // Rows replace the content of dbfTable only when the document has such a table;
                // MissingSchemaAction.Ignore drops DBF columns it does not define.
                if (model.Outcome.Data.Tables.Contains("dbfTable"))
                {
                    model.Outcome.Data.Tables["dbfTable"].Clear();
                    model.Outcome.Data.Tables["dbfTable"].Merge(dataTable, true, MissingSchemaAction.Ignore);
                }

                // The short file name is also written to the FILE_NAME cell of row 0.
                MacroUtils.SetCellValue(model.Outcome.Data, "FILE_NAME", 0, filename);

                // The check runs whether or not dbfTable was filled, and signals step completion
                // itself.
                await CheckEntryFromDBFAsync(model, presenter, macro, isSaveAfterCheck);
            }
            // A cancelled dialog returns before this call, so the step is signalled only after a
            // file was loaded.
            MacroFunctionsManager2.InvokeStepComplete(macro);
        }

        /// <summary>
        /// Процесс проверки проводок с последующим их сохранением (если это было предусмотрено)
        /// </summary>
        /// <param name="model">модель для проверки</param>
        /// <param name="presenter">презентер</param>
        /// <param name="macro">макрос</param>
        /// <param name="save">флаг, указывающий, что документ должен быть сохранен</param>
        [Task("CheckEntryFromDBF")]
        public static async Task CheckEntryFromDBFAsync(IDocumentEditModel model, IDocumentEditPresenter presenter, MacroSequence macro, bool save)
        {
            // The callback gets the control result; when it carries data, that data replaces the
            // current dbfTable rows.
            await presenter.ControlDocumentAsync(model, async res =>
            {
                if (res.Data != null)
                {
                    // Rows come from the first result table and are copied into new dbfTable rows
                    // through MacroUtils.CopyRow.
                    model.Outcome.Data.Tables["dbfTable"].Clear();
                    foreach (DataRow dataRow in res.Data.Tables[0].Rows)
                    {
                        var newRow = model.Outcome.Data.Tables["dbfTable"].Rows.Add();
                        MacroUtils.CopyRow(dataRow, newRow);
                    }
                }

                // The save flag picks which completion handler of the presenter receives the
                // control result.
                if (save)
                {
                    await presenter.OnControlSavedDocumentCompletedAsync(res);
                }
                else
                {
                    await presenter.OnControlDocumentCompletedAsync(res);
                }
            }, true);

            MacroFunctionsManager2.InvokeStepComplete(macro);
        }

        /// <summary>
        /// Сохранение проводок
        /// </summary>
        /// <param name="model">модель для сохранения</param>
        /// <param name="presenter">презентер</param>
        /// <param name="macro">макрос</param>
        [Task("SaveEntryFromDBF")]
        public static async Task SaveEntryFromDBFAsync(IDocumentEditModel model, IDocumentEditPresenter presenter, MacroSequence macro)
        {
            // The document is put into the saving state and the presenter's save status set before
            // the check starts.
            model.State = DocumentEditStateEnum.Saving;
            presenter.SaveStatus(true);

            // The check is forced to save, so the saving completion handler receives the result.
            await CheckEntryFromDBFAsync(model, presenter, macro, true);
            MacroFunctionsManager2.InvokeStepComplete(macro);
        }

        [Task("DocSalaryImportXml")]
        public static void DocSalaryImportXml(IDocumentEditModel model, MacroSequence macro)
        {
            // Source and destination table lists are semicolon-separated and paired by position;
            // any difference in their counts ends the task.
            var xsourcetables = macro.TryGetStringArgument("X_SOURCETABLES").Split(';');
            var xdestinationtables = macro.TryGetStringArgument("X_DESTINATIONTABLES").Split(';');
            if (xsourcetables.Length != xdestinationtables.Length)
            {
                return;
            }
            // The column lists hold one entry per table pair, split by semicolon, each entry being
            // a comma-separated column list.
            var xsourcecolumns = macro.TryGetStringArgument("X_SOURCECOLUMNS").Split(';');
            var xdestinationcolumns = macro.TryGetStringArgument("X_DESTINATIONCOLUMNS").Split(';');
            using (var fileDialog = new OpenFileDialog { Filter = @"(*.xml)|*.xml", Multiselect = false })
            {
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                var sourceDataSet = new DataSet();
                sourceDataSet.ReadXml(fileDialog.FileName);
                var collection = model.Outcome.Data.Tables;
                for (int index = 0; index < xsourcetables.Length; index++)
                {
                    var sourceTableName = xsourcetables[index];
                    var destinationTableName = xdestinationtables[index];
                    // A pair is skipped when either table is absent; with X_SOURCECOLUMNS "A,B;C",
                    // the first pair maps columns A and B, the second pair column C.
                    if (sourceDataSet.Tables.Contains(sourceTableName) && collection.Contains(destinationTableName))
                    {
                        var sourceTable = sourceDataSet.Tables[sourceTableName];
                        var destinationTable = collection[destinationTableName];
                        var sourceColumnNames = xsourcecolumns[index].Split(',');
                        var destinationColumnNames = xdestinationcolumns[index].Split(',');
                        // A pair is also skipped when its source and destination column lists
                        // differ in length.
                        if (sourceColumnNames.Length == destinationColumnNames.Length)
                        {
                            foreach (DataRow sourceRow in sourceTable.Rows)
                            {
                                // The first table of the document keeps one row, so every source
                                // row writes into its row 0 and the last one wins; other tables
                                // get one new row per source row.
                                var destinationRow = destinationTable == collection[0]
                                                         ? destinationTable.Rows[0]
                                                         : destinationTable.Rows.Add();

                                for (int columnIndex = 0; columnIndex < sourceColumnNames.Length; columnIndex++)
                                {
                                    var destinationColumnName = destinationColumnNames[columnIndex];
                                    if (destinationTable.Columns.Contains(destinationColumnName))
                                    {
                                        var sourceColumnName = sourceColumnNames[columnIndex];
                                        // A source entry starting with a quote is a constant:
                                        // "'01'" writes 01 into every row.
                                        if (sourceColumnName.StartsWith("'"))
                                        {
                                            destinationRow[destinationColumnName] = sourceColumnName.Trim('\'');
                                        }
                                        else
                                        {
                                            if (sourceTable.Columns.Contains(sourceColumnName))
                                            {
                                                var sourceStrValue = sourceRow[sourceColumnName].ToString();
                                                object destinationValue = null;
                                                // The value is converted by the prefix of the
                                                // destination type name: String, Int…, Date…, Guid
                                                // or Decimal; any other type leaves the cell
                                                // unchanged.
                                                var dataType = destinationTable.Columns[destinationColumnName].DataType.Name;
                                                if (dataType.StartsWith("string", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    destinationValue = sourceStrValue;
                                                }
                                                if (dataType.StartsWith("int", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    destinationValue = sourceStrValue.ConvertToInt();
                                                }
                                                if (dataType.StartsWith("date", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    // A six-character value gets a dot after its fourth
                                                    // character before conversion, so "123456" becomes
                                                    // "1234.56".
                                                    sourceStrValue = sourceStrValue.Length == 6 ? sourceStrValue.Insert(4, ".") : sourceStrValue;
                                                    destinationValue = sourceStrValue.IsNullOrEmpty() ? null : (object)sourceStrValue.ConvertToDateTime();
                                                }
                                                if (dataType.StartsWith("guid", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    destinationValue = sourceStrValue.IsNullOrEmpty() ? null : (object)Guid.Parse(sourceStrValue);
                                                }
                                                if (dataType.StartsWith("decimal", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    destinationValue = sourceStrValue.ConvertToDouble();
                                                }
                                                // A null result, as from an empty date or guid,
                                                // leaves the existing destination value in place.
                                                if (destinationValue != null)
                                                {
                                                    destinationRow[destinationColumnName] = destinationValue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // FILE_NAME is set and the step signalled only when a file was chosen; a cancelled
                // dialog returns first.
                MacroUtils.SetCellValue(model.Outcome.Data, "FILE_NAME", 0, fileDialog.SafeFileName);
                MacroFunctionsManager2.InvokeStepComplete(macro);
            }
        }
    }
}
