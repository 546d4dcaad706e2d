/*
 * Imports an MSS rent XML file into a new document, saves it and then runs the data control.
 * Execute asks for one file. AnalyzeXml turns the file into row lists keyed by target table name,
 * and FillTable writes those rows into the outcome tables. The file name and text are then stored,
 * and SaveMssRent is called. SaveMssRent copies the X_CMODE argument into the identifier's CMode
 * and starts CheckMssRent with save set; CheckMssRent refills ACCORDANCE and OPERATION from the
 * control result only when no mode is set. AfterSaveMssRent reads and resets that same CMode,
 * trims ACCORDANCE and may write a status onto checked OPERATION rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Allabex.Core.DomainControllers.Abstract.Presenters;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainControllers.Presenters;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.Forms;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.MacroFunctions;
using Allabex.Core.Utils;
using Allabex.Core.Views.Abstract.ViewContext;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Multithreading;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.WinViews.DocumentsForms;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.WinViews.Utils.Control;
using Allabex.TasksProvider.Attributes;
using Allabex.Utilities;
using Allabex.Utilities.Serialization;

namespace Allabex.Smeta.WinViews
{
    /// <summary>
    /// Импорт входных данных — MSS-платежка в формате XML. Загрузка из файла.
    /// </summary>
    public static class LoadMssRentDogXml
    {
        /// <summary>
        /// При загрузке заполняет результат выполнения функции таблицами из файла.
        /// </summary>
        [Task("LoadMssRentDogXml")]
        public static void Execute(IDocumentEditModel model, IDocumentEditPresenter presenter, MacroSequence macro)
        {
            // Import only fills a document that has not been saved yet; for an existing document
            // the task does nothing.
            if (!model.IsNewDocument)
                return;

            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = @"(*.xml)|*.xml";
                openFileDialog.Multiselect = false;

                // Cancelling the dialog leaves the document untouched.
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                // Load parses the whole file before analysis and sits outside AnalyzeXml's try
                // block, so unreadable or malformed XML surfaces as an exception here rather than
                // as the format message.
                var xDocument = XDocument.Load(openFileDialog.FileName);
                var response = AnalyzeXml(xDocument);
                // Null means AnalyzeXml has already shown the format error. A document without a
                // root gives an empty dictionary, not null, so the file name and text are still
                // stored and the document is still saved.
                if (response == null)
                    return;

                FillTable(model, response);

                // Both values go into row 0, so the saved document keeps the source file name and
                // the XML text as re-serialized by XDocument.
                MacroUtils.SetCellValue(model.Outcome.Data, "FILE_NAME", 0, openFileDialog.SafeFileName);
                MacroUtils.SetCellValue(model.Outcome.Data, "FILE", 0, xDocument.ToString());

                // Saving also starts the data control, through SaveMssRent.
                SaveMssRent(model, presenter, macro);
            }
        }

        /// <summary>
        /// Анализ входного XML.
        /// </summary>
        /// <returns> Key - название результирующей таблицы для инсерта
        /// Attributes[x][0] - название столбца атрибута, Attributes[x][1] - значение атрибута.
        /// </returns>
        public static Dictionary<string, List<List<Tuple<string, string, string>>>> AnalyzeXml(XDocument doc)
        {
            // Each top-level child of the root becomes one entry; for example <T
            // key="OPERATION"><R><SUMMA> 10 </SUMMA></R></T> yields "OPERATION" -> [[("SUMMA",
            // "10", "")]].
            var result = new Dictionary<string, List<List<Tuple<string, string, string>>>>();

            if (doc.Root == null)
                return result;
            try
            {
                foreach (var xTable in doc.Root.Elements())
                {
                    var tableName = xTable.Attribute("key");
                    // Elements without a key attribute are skipped and never reach FillTable.
                    if (tableName == null)
                        continue;

                    // Rows sit either under ArrayOfSerializableDictionary wrappers or directly
                    // under the table element; with no wrapper, the table element itself is used
                    // as the single row container.
                    var finTables = xTable.Elements().Where(elem => elem.Name == "ArrayOfSerializableDictionary").ToList();
                    if (!finTables.Any())
                    {
                        finTables = new List<XElement> { xTable };
                    }

                    // Each row element's children become tuples: the name comes from the key
                    // attribute or else the element name, then the trimmed text, then the type
                    // attribute or an empty string.
                    var rows = finTables
                        .Elements()
                        .Select(element => element
                             .Elements()
                             .Select(requisit => Tuple.Create(requisit.Attribute("key") == null ? requisit.Name.ToString() : requisit.Attribute("key")?.Value,
                                                              requisit.Value.Trim(),
                                                              requisit.Attribute("type") == null ? string.Empty : requisit.Attribute("type")?.Value))
                             .ToList()
                        ).ToList();

                    // Add throws on a repeated key, and the catch turns that into the format
                    // message and a null result, so two tables with the same key reject the whole
                    // file.
                    result.Add(tableName.Value, rows);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Неверный формат входного файла");
                // Any failure discards the partial results; Execute treats null as a signal to
                // stop.
                return null;
            }
            
            return result;
        }

        /// <summary>
        /// Метод заполняет преаналитические таблицы из файла.
        /// </summary>
        private static void FillTable(IDocumentEditModel model, Dictionary<string, List<List<Tuple<string, string, string>>>> packets)
        {
            // Packets whose key names no outcome table are ignored.
            foreach (var packet in packets)
            {
                if (!model.Outcome.Data.Tables.Contains(packet.Key))
                    continue;

                var table = model.Outcome.Data.Tables[packet.Key];
                // ORDERS becomes an auto-increment column, so the rows added below are numbered by
                // the column rather than by the file.
                if (table.Columns.Contains("ORDERS"))
                {
                    table.Columns["ORDERS"].AutoIncrement = true;
                    table.Columns["ORDERS"].AutoIncrementSeed = 1;
                    table.Columns["ORDERS"].AutoIncrementStep = 1;
                }
                var hasCheckedColumn = table.Columns.Contains("CHECKED");
                var hasLinkUpColumn = table.Columns.Contains("LINK_UP");
                // The first outcome table is treated as the header: its existing row 0 is reused
                // and never cleared, while every other target table is emptied before loading.
                var isFirstTable = table == model.Outcome.Data.Tables[0];
                if (!isFirstTable)
                    table.Clear();

                packet.Value.ForEach(res =>
                {
                    // Every packet row for the first table writes into Rows[0], so with two such
                    // rows the second row's values overwrite the first's in shared columns;
                    // Rows[0] must already exist.
                    var newRow = isFirstTable ? table.Rows[0] : table.Rows.Add();
                    // Imported rows are marked CHECKED and tied to the document through LINK_UP,
                    // where those columns exist.
                    if (hasCheckedColumn)
                        newRow["CHECKED"] = 1;
                    if (hasLinkUpColumn)
                        newRow["LINK_UP"] = model.Outcome.Link;
                    res.ForEach(tuple =>
                    {
                        // Requisites with no matching column are dropped silently.
                        if (!table.Columns.Contains(tuple.Item1))
                            return;

                        object value = null;
                        // The conversion is chosen by the prefix of the column's CLR type name,
                        // compared case-insensitively: String, Int32, Int64, Byte, DateTime, Guid
                        // and Decimal match, while a type such as Double or Boolean leaves value
                        // null.
                        var typeName = table.Columns[tuple.Item1].DataType.Name;

                        if (typeName.StartsWith("string", StringComparison.OrdinalIgnoreCase))
                            value = tuple.Item2;

                        if (typeName.StartsWith("int", StringComparison.OrdinalIgnoreCase))
                            value = Utils.ConvertToInt(tuple.Item2);

                        if (typeName.StartsWith("byte", StringComparison.OrdinalIgnoreCase))
                            value = (byte)Utils.ConvertToInt(tuple.Item2);

                        // Empty date text gives null instead of a parsed date.
                        if (typeName.StartsWith("date", StringComparison.OrdinalIgnoreCase))
                            value = Utils.IsNullOrEmpty(tuple.Item2) ? (DateTime?)null : Utils.ConvertToDateTime(tuple.Item2);

                        if (typeName.StartsWith("guid", StringComparison.OrdinalIgnoreCase) ||
                            typeName.StartsWith("ref", StringComparison.OrdinalIgnoreCase))
                            value = Utils.IsNullOrEmpty(tuple.Item2) ? null : (object)Guid.Parse(tuple.Item2);

                        if (typeName.StartsWith("decimal", StringComparison.OrdinalIgnoreCase) ||
                            typeName.StartsWith("numeric", StringComparison.OrdinalIgnoreCase))
                            value = Utils.ConvertToDouble(tuple.Item2);

                        // A null value skips the assignment, so in Rows[0] the previous content
                        // survives, and in new rows the column default stays.
                        if (value != null)
                            newRow[tuple.Item1] = value;
                    });
                });
               
            }
        }

        /// <summary>
        /// Контроль данных.
        /// Сравнение загруженных и рассчитанных значений, отображение статуса валидности документа.
        /// </summary>
        /// <param name="save"> Вызов после сохранения</param>
        [Task("CheckMssRent")]
        public static async void CheckMssRent(IDocumentEditModel model, IDocumentEditPresenter presenter, MacroSequence macro, bool save = false)
        {
            // Without save, the mode is reset, so a manual control always refills the tables.
            // After a save, the mode that SaveMssRent took from X_CMODE is kept, and when it is
            // present the refill below is skipped.
            if (!save)
                model.OutcomeIdentifier.FilterData.CMode = null;
            var mode = model.OutcomeIdentifier.FilterData.CMode;

            // The callback receives the control result: its table 0 supplies ACCORDANCE rows, and
            // its table 1 supplies new OPERATION values matched by link.
            await presenter.ControlDocumentAsync(model, async res =>
            {
                try
                {
                    await TaskBuilder
                        .FromAsync(ct =>
                        {
                            if (!Utils.IsNullOrEmpty(mode))
                                return Task.CompletedTask;

                            // Перезаполнение соответствия даными проверки.
                            var operation = model.Outcome.Data.Tables["OPERATION"];
                            // Rows.Find needs a primary key; when OPERATION has none, its link
                            // column becomes the key.
                            operation.PrimaryKey = operation.PrimaryKey.Length == 0 
                                ? new[] {model.Outcome.Data.Tables["OPERATION"].Columns["link"]} 
                                : operation.PrimaryKey;

                            // ACCORDANCE is rebuilt from scratch. BeginLoadData suspends
                            // notifications, index upkeep and constraints while rows are copied,
                            // and AcceptChanges marks the rows unchanged so the refill does not
                            // count as user edits.
                            model.Outcome.Data.Tables["ACCORDANCE"].Clear();
                            model.Outcome.Data.Tables["ACCORDANCE"].BeginLoadData();
                            foreach (DataRow row in res.Data.Tables[0].Rows)
                            {
                                var arrow = model.Outcome.Data.Tables["ACCORDANCE"].NewRow();
                                MacroUtils.InsertData(0, new List<string>(), row, arrow, "");
                                model.Outcome.Data.Tables["ACCORDANCE"].Rows.Add(arrow);
                            }
                            model.Outcome.Data.Tables["ACCORDANCE"].AcceptChanges();
                            model.Outcome.Data.Tables["ACCORDANCE"].EndLoadData();

                            // Содержание
                            if (res.Data.Tables[1].Rows.Count > 0)
                            {
                                foreach (DataRow row in res.Data.Tables[1].Rows)
                                {
                                    // Each control row updates the OPERATION row that has the same
                                    // link value.
                                    var targetRow = operation.Rows.Find(row["link"]);
                                    MacroUtils.CopyRow(row, targetRow, string.Empty, false);
                                }

                                operation.AcceptChanges();
                            }

                            return Task.CompletedTask;
                        })
                        .RunInViewContext(presenter.ViewContext, "Контроль данных...", 
                                 new ViewContextOverride { SuppressBringToForegroundMode = SuppressBringToForegroundMode.CommandsProcessing });

                    // After a save, the presenter's saved-document completion runs. Otherwise, an
                    // X_NOPROTOCOL value of true only brings the view forward instead of showing
                    // the control protocol.
                    if (save)
                        await presenter.OnControlSavedDocumentCompletedAsync(res);
                    else
                    {
                        if (StringHelper.IsTrueString(macro.TryGetStringArgument("X_NOPROTOCOL")))
                            presenter.ViewContext.BringToForeground(null, false);
                        else
                            await presenter.OnControlDocumentCompletedAsync(res);
                    }

                    // When the control produced accordance rows, focus moves to the accordance
                    // grid.
                    if (res.Data != null && res.Data.Tables[0].Rows.Count > 0)
                    {
                        var documentView = presenter.View;
                        if (documentView != null)
                            ControlUtils.SetFocus((Control)documentView.GetControlByCode("MSS_RENT_DOG_ACCORDANCE"));
                    }
                }
                catch (Exception ex)
                {
                    // Errors anywhere in the callback are shown and logged, not propagated.
                    ErrorHelper.ShowAndLogError("Ошибка при контроле данных", ex, null);
                }
            }, true);
        }

        /// <summary>
        /// Сохранение документа с последующим контролем данных.
        /// </summary>
        [Task("SaveMssRent")]
        public static void SaveMssRent(IDocumentEditModel model, IDocumentEditPresenter presenter, MacroSequence macro)
        {
            model.OutcomeIdentifier.NotUpdateAfterSaving = true;
            // A non-empty X_CMODE becomes the identifier's CMode, which both CheckMssRent and
            // AfterSaveMssRent read; an empty argument leaves any existing mode in place.
            var cmode = macro.TryGetStringArgument("X_CMODE");
            if (!string.IsNullOrEmpty(cmode))
                model.OutcomeIdentifier.FilterData.CMode = cmode;

            model.State = DocumentEditStateEnum.Regular;
            presenter.SaveStatus(true, new EndSaveEventArgs());
            // CheckMssRent is started without awaiting, so this method returns while the control
            // may still be running.
            CheckMssRent(model, presenter, macro, true);
        }

        /// <summary>
        /// Выравнивания таблиц после сохранения.
        /// Передача статуса МСС в документ СМЕТЫ.
        /// </summary>
        [Task("AfterSaveMssRent")]
        public static void AfterSaveMssRent(IDocumentEditModel model, MacroSequence macro)
        {
            // The mode is captured before it is reset, so the status rule below still sees the
            // value this save used, while later controls start without it.
            var cmode = model.OutcomeIdentifier.FilterData.CMode;
            model.OutcomeIdentifier.FilterData.CMode = null;
            // Rows flagged CREATE_NEW or already linked are deleted, and AcceptChanges then
            // removes them for good, leaving only rows with neither.
            foreach (var row in model.Outcome.Data.Tables["ACCORDANCE"].Select("CREATE_NEW = 1 OR LINK IS NOT NULL"))
                row.Delete();
            model.Outcome.Data.Tables["ACCORDANCE"].AcceptChanges();

            // Status is written to checked OPERATION rows only when no mode was set and X_STATUS
            // is given; an empty status writes nothing.
            if (Utils.IsNullOrEmpty(cmode))
            {
                var status = macro.TryGetStringArgument("X_STATUS");
                if (!Utils.IsNullOrEmpty(status))
                    foreach (var row in model.Outcome.Data.Tables["OPERATION"].Select("CHECKED = 1"))
                        row["STATUS"] = status;
            }
            
            // Clearing the changed flag keeps these post-save edits from counting as unsaved
            // changes, and completing the step lets the macro go on.
            model.IsDataChanged = false;
            MacroFunctionsManager2.InvokeStepComplete(macro);
        }
    }
}
