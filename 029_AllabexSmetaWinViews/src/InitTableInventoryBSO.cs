/*
 * Registers five column handlers on the "cgrid" table of a document edit model and, when one of a
 * row's range, count, price or sum columns is edited, rewrites the others to match. Execute runs
 * as a macro step: it captures the model and view in closures, binds one Evaluate method per
 * edited column, then reports the step complete. Each Evaluate method finds the current row
 * through the view and reads its values, substituting defaults for empty ones. It then detaches
 * the table from the model's data-changing subscription, rewrites the dependent columns, and
 * reattaches the table in a finally block. Range numbers are kept twice: as zero-padded text in
 * the _C columns, padded to the row's LENGTH, and unpadded in RANGE_BEG_F / RANGE_END_F.
 */
using System;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.Views;
using Allabex.Core.DomainModels.Entities;
using System.Data;
using Allabex.TasksProvider.Attributes;
using Allabex.Core.Data;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.DomainModels.UserPermissions;
using Allabex.Core.WinViews.KSControls;
using Infragistics.Win.UltraWinGrid;

namespace Allabex.Smeta.WinViews
{
    /// <summary>
    /// Макрос определения действий на обработчиках стобцов Номера и Колличество
    /// </summary>
    public class InitTableInventoryBSO
    {
        /// <summary>
        /// Macro entry point, bound by the Task attribute to the name "InitTableInventoryBSO". It
        /// performs no calculation itself; its effect is the handler registration below, after
        /// which the Evaluate methods run whenever the matching cgrid column is handled.
        /// </summary>
        [Task("InitTableInventoryBSO")]
        public static void Execute(MacroSequence macro)
        {
            // The explicit cast throws if the document model is of another type, so only a null
            // model reaches the check below.
            IDocumentEditModel documentEditModel = (IDocumentEditModel)macro.DocumentModel;

            // With no model there is nothing to attach handlers to, but the step is still reported
            // complete, as on the normal path.
            if (documentEditModel == null)
            {
                MacroFunctionsManager2.InvokeStepComplete(macro);
                return;
            }

            // The view is captured by every handler below and queried on each call for the cgrid
            // row being edited, so the row is looked up at event time, not at registration.
            IBaseDocumentEditView view = (IBaseDocumentEditView)macro.GetView();

            // The three range/count handlers share one rule: end = begin + count - 1. Each handler
            // ignores its sender and event arguments and reads the row fresh from the table.
            documentEditModel.ColumnHandlers.AddColumnHandler("cgrid", "RANGE_BEG_F_C", (s, e) => { EvaluateRangeBegFSC(documentEditModel, view); });
            documentEditModel.ColumnHandlers.AddColumnHandler("cgrid", "RANGE_END_F_C", (s, e) => { EvaluateRangeEndFSC(documentEditModel, view); });
            documentEditModel.ColumnHandlers.AddColumnHandler("cgrid", "COUNT_F", (s, e) => { EvaluateCountFSC(documentEditModel, view); });

            // Editing PRICE_F recomputes SUM_F, while editing SUM_F recomputes either PRICE_F or
            // COUNT_F depending on whether the price cell is editable in the grid.
            documentEditModel.ColumnHandlers.AddColumnHandler("cgrid", "PRICE_F", (s, e) => { EvaluatePriceFSC(documentEditModel, view); });
            documentEditModel.ColumnHandlers.AddColumnHandler("cgrid", "SUM_F", (s, e) => { EvaluateSummaFSC(documentEditModel, view); });

            MacroFunctionsManager2.InvokeStepComplete(macro);
        }



        /// <summary>
        /// Метод, отвечающий за расчет колонок начало диапазона и кол-ва
        /// </summary>
        /// <param name="documentEditModel">Модель данных документа</param>
        /// <param name="view">Предствление документа</param>
        private static void EvaluateRangeBegFSC(IDocumentEditModel documentEditModel, IBaseDocumentEditView view)
        {
            //Получить индекс обрабатываемого элемента
            int dataRowIndex = view.GetDataRowIndex("cgrid");

            //если не найден какой либо обрабатываемый элемент
            if (dataRowIndex < 0)
                return;

            // dataRow is the same row object that is later written through Rows[dataRowIndex], so
            // reading dataRow after a write returns the new value; the locals read below keep the
            // values from before any write.
            DataRow dataRow = documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex];

            if (dataRow == null)
                return;

            object RANGE_BEG_F_C = dataRow["RANGE_BEG_F_C"];

            if (RANGE_BEG_F_C == null)
                return;

            object RANGE_END_F_C = dataRow["RANGE_END_F_C"];

            if (RANGE_END_F_C == null)
                return;

            object COUNT_F = dataRow["COUNT_F"];

            if (COUNT_F == null)
                return;

            // An empty count is read as 0 and an empty price as 1, so with no price the sum
            // written below equals the count.
            if (COUNT_F == DBNull.Value)
                COUNT_F = 0;

            double count = Convert.ToDouble(COUNT_F);

            object curPrice = dataRow["PRICE_F"];

            if (curPrice == null)
                return;

            if (curPrice == DBNull.Value)
                curPrice = 1;

            double price = Convert.ToDouble(curPrice);

            object Len = dataRow["LENGTH"];

            if (Len == null)
                return;

            // LENGTH is concatenated into the format string: 6 gives "D6", which formats 42 as
            // "000042", and an empty LENGTH becomes "D0", which adds no padding. The "D" format
            // never truncates a longer number.
            if (Len == DBNull.Value)
                Len = 0;

            // The cgrid table is detached from the model's data-changing subscription before any
            // write and reattached in the finally block, which runs on every exit from the try,
            // including the early return and a swallowed exception.
            documentEditModel.UnsubscribeFromDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);

            try
            {
                //если 'Нач.номер' и 'Кон.номер' не содержат данныx
                if (RANGE_BEG_F_C == DBNull.Value && RANGE_END_F_C == DBNull.Value)
                    return;
                //если 'Нач.номер' содержит данные, а 'Кон.номер' нет
                else if (RANGE_BEG_F_C != DBNull.Value && RANGE_END_F_C == DBNull.Value)
                {
                    // A text begin number is parsed by Convert; a non-numeric value throws here,
                    // before this branch has written anything to the row.
                    double rbf = Convert.ToDouble(RANGE_BEG_F_C);

                    // Example: begin 100, count 5, LENGTH 6 gives RANGE_END_F_C "000104" and
                    // RANGE_END_F 104. A zero count instead clears both end columns, leaving the
                    // range open.
                    if (!count.Equals(0))
                    {
                        //Кон.ном = Колич. + Нач.ном - 1
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"]
                            = (Convert.ToUInt64(RANGE_BEG_F_C) + Convert.ToUInt64(COUNT_F) - 1).ToString("D" + Len);
                        // The numeric copy is computed in double, while the text copy above uses
                        // unsigned 64-bit arithmetic on the same inputs.
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"]
                            = rbf + count - 1;
                    }
                    else
                    {
                        //Кон.ном устанавливаем в DBNull
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"] = DBNull.Value;
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = DBNull.Value;
                    }

                    //Колич.ном = Колич.
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["COUNT_F"]
                        = count;
                }
                //если 'Нач.номер' НЕ содержит данные, а 'Кон.номер' содержит
                else if (RANGE_BEG_F_C == DBNull.Value && RANGE_END_F_C != DBNull.Value)
                {
                    //Кон.ном устанавливаем в DBNull
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"] = DBNull.Value;
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = DBNull.Value;
                }
                //если и 'Нач.номер' и 'Кон.номер' содержат данные
                else
                {
                    // With both ends present the count is derived from them and replaces the
                    // entered count, e.g. 100 to 104 gives 5. This branch writes no range column
                    // before the shared writes below.
                    double rbf = Convert.ToDouble(RANGE_BEG_F_C);

                    //Колич.ном = Кон.ном - Нач.ном + 1
                    count = (Convert.ToDouble(RANGE_END_F_C) - rbf) + 1;

                    //Колич.ном = Колич...
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["COUNT_F"]
                        = count;
                }

                //Сумма=Колич.*Цена
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["SUM_F"]
                    = Math.Round(count * price, 4);

                // Перезапись нач.ном из DataRow в выходную таблицу
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                   = Convert.ToUInt64(RANGE_BEG_F_C).ToString("D" + Len);
                // Reached by the three non-empty cases after SUM_F has been set to count times
                // price rounded to 4 places (e.g. 5 x 2.5 = 12.5). RANGE_BEG_F receives the begin
                // value as read before any write. NUM_F, written next, takes the end number from
                // dataRow and so shows the end just written, e.g. "000100 - 000104".
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"] = RANGE_BEG_F_C;

                //Отобразить в №
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                   = Convert.ToUInt64(RANGE_BEG_F_C).ToString("D" + Len) + " - " + Convert.ToUInt64(dataRow["RANGE_END_F_C"]).ToString("D" + Len);

                return;
            }
            catch (Exception)
            {
                // Any exception in the writes above ends the handler without a message; values
                // already written to the row stay in place.
                return;
            }
            finally
            {
                documentEditModel.SubscribeToDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);
            }
        }

        /// <summary>
        /// Метод, отвечающий за расчет колонок конец диапазона и кол-ва
        /// </summary>
        /// <param name="documentEditModel">Модель данных документа</param>
        /// <param name="view">Предствление документа</param>
        private static void EvaluateRangeEndFSC(IDocumentEditModel documentEditModel, IBaseDocumentEditView view)
        {
            //Получить индекс обрабатываемого элемента
            int dataRowIndex = view.GetDataRowIndex("cgrid");

            //если не найден какой либо обрабатываемый элемент
            if (dataRowIndex < 0)
                return;

            // Mirrors EvaluateRangeBegFSC with the two ends swapped: here the end number is the
            // edited value and the begin number is derived from it.
            DataRow dataRow = documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex];

            if (dataRow == null)
                return;

            object RANGE_BEG_F_C = dataRow["RANGE_BEG_F_C"];

            if (RANGE_BEG_F_C == null)
                return;

            object RANGE_END_F_C = dataRow["RANGE_END_F_C"];

            if (RANGE_END_F_C == null)
                return;

            object COUNT_F = dataRow["COUNT_F"];

            if (COUNT_F == null)
                return;

            if (COUNT_F == DBNull.Value)
                COUNT_F = 0;

            double count = Convert.ToDouble(COUNT_F);

            object curPrice = dataRow["PRICE_F"];

            if (curPrice == null)
                return;

            if (curPrice == DBNull.Value)
                curPrice = 1;

            double price = Convert.ToDouble(curPrice);

            object Len = dataRow["LENGTH"];

            if (Len == null)
                return;

            if (Len == DBNull.Value)
                Len = 0;

            // Same detach/reattach pairing as in the begin handler; every write below happens
            // while the table is detached.
            documentEditModel.UnsubscribeFromDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);

            try
            {
                //если 'Нач.номер' и 'Кон.номер' не содержат данныx
                if (RANGE_BEG_F_C == DBNull.Value && RANGE_END_F_C == DBNull.Value)
                    return;
                //если 'Нач.номер' не содержит данные, а 'Кон.номер' содержит
                else if (RANGE_BEG_F_C == DBNull.Value && RANGE_END_F_C != DBNull.Value)
                {
                    // Convert.ToUInt64 on the double end value rounds to the nearest integer,
                    // halves to even, before the unsigned subtraction.
                    double ref_c = Convert.ToDouble(RANGE_END_F_C);

                    // Example: end 104, count 5, LENGTH 6 gives RANGE_BEG_F_C "000100".
                    // RANGE_BEG_F is rounded to 4 places because the count may be fractional. A
                    // zero count clears both begin columns.
                    if (!count.Equals(0))
                    {
                        //Нач.ном = Кон.ном - Колич. + 1
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                            = (Convert.ToUInt64(ref_c) - Convert.ToUInt64(count) + 1).ToString("D" + Len);
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"]
                            = Math.Round(ref_c - count + 1, 4);
                    }
                    else
                    {
                        //Нач.ном устанавливаем в DBNull
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"] = DBNull.Value;
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"] = DBNull.Value;
                    }

                    //Колич.ном = Колич.
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["COUNT_F"]
                        = count;
                }
                //если 'Нач.номер' содержит данные, а 'Кон.номер' нет
                else if (RANGE_BEG_F_C != DBNull.Value && RANGE_END_F_C == DBNull.Value)
                {
                    //Нач.ном устанавливаем в DBNull
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"] = DBNull.Value;
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"] = DBNull.Value;
                }
                //если и 'Нач.номер' и 'Кон.номер' содержат данные
                else
                {
                    // Both ends present: count = end - begin + 1, e.g. 100 to 104 gives 5,
                    // replacing the entered count.
                    double rbf = Convert.ToDouble(RANGE_BEG_F_C);

                    //Колич.ном = Кон.ном - Нач.ном + 1
                    count = (Convert.ToDouble(RANGE_END_F_C) - rbf) + 1;

                    //Колич.ном = Колич...
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["COUNT_F"]
                        = count;
                }


                //Сумма=Колич.*Цена
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["SUM_F"]
                    = Math.Round(count * price, 4);

                // Перезапись кон.ном из DataRow в выходную таблицу
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"]
                   = Convert.ToUInt64(RANGE_END_F_C).ToString("D" + Len);
                // RANGE_END_F receives the end value as read at the start of the method.
                // RANGE_END_F_C is reformatted with the row's padding, so an end entered as "42"
                // with LENGTH 4 is stored as "0042".
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = RANGE_END_F_C;

                //Отобразить в №
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                   = Convert.ToUInt64(RANGE_BEG_F_C).ToString("D" + Len) + " - " + (Convert.ToUInt64(RANGE_END_F_C) + Convert.ToUInt64(COUNT_F) - 1).ToString("D" + Len);

                return;
            }
            catch (Exception)
            {
                // As in the begin handler, failures are swallowed and any partial writes are kept.
                return;
            }
            finally
            {
                documentEditModel.SubscribeToDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);
            }
        }

        /// <summary>
        /// Метод, отвечающий за расчет колонок кол-во
        /// </summary>
        /// <param name="documentEditModel">Модель данных документа</param>
        /// <param name="view">Предствление документа</param>
        private static void EvaluateCountFSC(IDocumentEditModel documentEditModel, IBaseDocumentEditView view)
        {
            //Получить индекс обрабатываемого элемента
            int dataRowIndex = view.GetDataRowIndex("cgrid");

            //если не найден какой либо обрабатываемый элемент
            if (dataRowIndex < 0)
                return;

            // Triggered when COUNT_F changes. Unlike the range handlers it never derives the
            // count; it only moves the range ends to fit the count and recomputes the sum.
            DataRow dataRow = documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex];

            if (dataRow == null)
                return;

            object RANGE_BEG_F_C = dataRow["RANGE_BEG_F_C"];

            if (RANGE_BEG_F_C == null)
                return;

            object RANGE_END_F_C = dataRow["RANGE_END_F_C"];

            if (RANGE_END_F_C == null)
                return;

            object COUNT_F = dataRow["COUNT_F"];

            if (COUNT_F == null)
                return;

            if (COUNT_F == DBNull.Value)
                COUNT_F = 0;

            double count = Convert.ToDouble(COUNT_F);

            object curPrice = dataRow["PRICE_F"];

            if (curPrice == null)
                return;

            if (curPrice == DBNull.Value)
                curPrice = 1;

            double price = Convert.ToDouble(curPrice);
            // Same read pattern as the range handlers: empty count 0, empty price 1, empty LENGTH
            // no padding.
            object Len = dataRow["LENGTH"];
            if (Len == null)
                return;

            if (Len == DBNull.Value)
                Len = 0;

            documentEditModel.UnsubscribeFromDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);

            try
            {
                // A nonzero count fits the range to it, and zero clears the whole range. With a
                // nonzero count and neither end set, no range column is touched and only SUM_F is
                // updated.
                if (!count.Equals(0))
                {
                    //если 'Нач.номер' и 'Кон.номер' содержат данныx
                    if (RANGE_BEG_F_C != DBNull.Value && RANGE_END_F_C != DBNull.Value)
                    {
                        // Begin and end both set: the end is moved, not the begin. A begin of 0 is
                        // treated as 1, so begin 0 with count 5 yields 1 to 5, while begin 10 with
                        // count 5 yields 10 to 14.
                        double rbf = Convert.ToDouble(RANGE_BEG_F_C);
                        //Кон.ном = Нач.ном + Колич. - 1
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"]
                            = (!rbf.Equals(0)) ? (Convert.ToUInt64(rbf) + Convert.ToUInt64(count) - 1).ToString("D" + Len)
                                             : (Convert.ToUInt64(rbf) + Convert.ToUInt64(count)).ToString("D" + Len);
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"]
                            = (!rbf.Equals(0)) ? Math.Round(rbf + count - 1, 4) : Math.Round(rbf + count, 4);

                        // Rewriting the begin column turns a stored 0 into 1 with the row's
                        // padding; a nonzero begin is only reformatted.
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                            = (rbf.Equals(0)) ? 1.ToString("D" + Len) : Convert.ToUInt64(rbf).ToString("D" + Len);
                        // Перезапись нач.ном из DataRow в выходную таблицу
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"]
                            = (!rbf.Equals(0)) ? rbf : 1;

                        //Отобразить в №
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                           = Convert.ToUInt64(RANGE_BEG_F_C).ToString("D" + Len) + " - " + (Convert.ToUInt64(RANGE_END_F_C) + Convert.ToUInt64(COUNT_F) - 1).ToString("D" + Len);
                    }
                    //если 'Нач.номер' содержит данные, а 'Кон.номер' нет
                    else if (RANGE_BEG_F_C != DBNull.Value && RANGE_END_F_C == DBNull.Value)
                    {
                        // Only the begin is set: the end is derived with the same 0-as-1 rule, but
                        // the begin column itself is not rewritten here, so a begin of 0 stays 0
                        // while the end becomes the count. NUM_F reads the new end back from
                        // dataRow.
                        double rbf = Convert.ToDouble(RANGE_BEG_F_C);
                        //Кон.ном = Нач.ном + Колич. - 1
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"]
                            = (!rbf.Equals(0)) ? (Convert.ToUInt64(rbf) + Convert.ToUInt64(count) - 1).ToString("D" + Len)
                                              : (Convert.ToUInt64(rbf) + Convert.ToUInt64(count)).ToString("D" + Len);
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"]
                            = (!rbf.Equals(0)) ? Math.Round(rbf + count - 1, 4) : Math.Round(rbf + count, 4);

                        //Отобразить в №
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                           = Convert.ToUInt64(RANGE_BEG_F_C).ToString("D" + Len) + " - " + Convert.ToUInt64(dataRow["RANGE_END_F_C"]).ToString("D" + Len);
                    }
                    //если 'Нач.номер' не содержит данные, а 'Кон.номер' содержит
                    else if (RANGE_BEG_F_C == DBNull.Value && RANGE_END_F_C != DBNull.Value)
                    {
                        // Only the end is set: the begin is derived as end - count + 1, e.g. end
                        // 20 with count 5 gives 16; the end itself is left as entered.
                        double rcf = Convert.ToDouble(RANGE_END_F_C);

                        //Нач.ном = Кон.ном - Колич. + 1
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                            = (Convert.ToUInt64(rcf) - Convert.ToUInt64(count) + 1).ToString("D" + Len);
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"]
                            = Math.Round(rcf - count + 1, 4);

                        //Отобразить в №
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                           = Convert.ToUInt64(RANGE_BEG_F_C).ToString("D" + Len) + " - " + (Convert.ToUInt64(RANGE_END_F_C) + Convert.ToUInt64(COUNT_F) - 1).ToString("D" + Len);
                    }
                }
                else
                {
                    //Кон.ном устанавливаем в DBNull
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"] = DBNull.Value;
                    // A zero count leaves no range, so all four begin/end columns are emptied;
                    // SUM_F then becomes 0 times the price, that is 0.
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = DBNull.Value;
                    //Нач.ном устанавливаем в DBNull
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"] = DBNull.Value;
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"] = DBNull.Value;
                }

                //Сумма=Колич.*Цена
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["SUM_F"]
                    = Math.Round(count * price, 4);

                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                documentEditModel.SubscribeToDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);
            }
        }

        /// <summary>
        /// Метод, отвечающий за расчет колонок цена
        /// </summary>
        /// <param name="documentEditModel">Модель данных документа</param>
        /// <param name="view">Предствление документа</param>
        private static void EvaluatePriceFSC(IDocumentEditModel documentEditModel, IBaseDocumentEditView view)
        {
            //Получить индекс обрабатываемого элемента
            int dataRowIndex = view.GetDataRowIndex("cgrid");

            //если не найден какой либо обрабатываемый элемент
            if (dataRowIndex < 0)
                return;

            // Editing PRICE_F only recomputes SUM_F. The range and LENGTH columns are not read, so
            // this handler does not depend on them.
            DataRow dataRow = documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex];

            if (dataRow == null)
                return;

            object COUNT_F = dataRow["COUNT_F"];

            if (COUNT_F == null)
                return;

            if (COUNT_F == DBNull.Value)
                COUNT_F = 0;

            double count = Convert.ToDouble(COUNT_F);

            object curPrice = dataRow["PRICE_F"];

            if (curPrice == null)
                return;

            // Empty count and price default to 0 and 1, so an empty count gives a sum of 0; count
            // 3 with price 2.5 gives 7.5.
            if (curPrice == DBNull.Value)
                curPrice = 1;

            double price = Convert.ToDouble(curPrice);

            // The single write happens with the table detached, as in the other handlers.
            documentEditModel.UnsubscribeFromDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);

            try
            {
                //Сумма=Колич.*Цена
                documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["SUM_F"]
                    = Math.Round(count * price, 4);

                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                documentEditModel.SubscribeToDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);
            }
        }

        /// <summary>
        /// Метод, отвечающий за расчет колонок Сумма
        /// </summary>
        /// <param name="documentEditModel">Модель данных документа</param>
        /// <param name="view">Предствление документа</param>
        private static void EvaluateSummaFSC(IDocumentEditModel documentEditModel, IBaseDocumentEditView view)
        {
            //Получить индекс обрабатываемого элемента
            int dataRowIndex = view.GetDataRowIndex("cgrid");

            //если не найден какой либо обрабатываемый элемент
            if (dataRowIndex < 0)
                return;

            // The grid control found through alias "2" supplies the editability of the PRICE_F
            // cell, which decides below which value the sum drives.
            string gridCode = ((IDocumentEditView)view).GetGridCodeByAlias("2");
            KSGrid2 grid = (KSGrid2)((IDocumentEditView)view).GetControlByCode(gridCode);


            // All values are read up front, with defaults of 0 for count and sum and 1 for price.
            // rangeBegF, rangeEndF and count keep their pre-write values through the whole method.
            DataRow dataRow = documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex];

            if (dataRow == null)
                return;

            object rangeBegF = dataRow["RANGE_BEG_F_C"];

            if (rangeBegF == null)
                return;

            object rangeEndF = dataRow["RANGE_END_F_C"];

            if (rangeEndF == null)
                return;

            object count = dataRow["COUNT_F"];

            if (count == null)
                return;

            if (count == DBNull.Value)
                count = 0;

            double dCount = Convert.ToDouble(count);

            object price = dataRow["PRICE_F"];

            if (price == null)
                return;

            if (price == DBNull.Value)
                price = 1;

            double dPrice = Convert.ToDouble(price);

            object sum = dataRow["SUM_F"];

            if (sum == null)
                return;

            if (sum == DBNull.Value)
                sum = 0;

            double dSum = Convert.ToDouble(sum);

            // LENGTH pads every text range value written below, as in the other handlers.
            object Len = dataRow["LENGTH"];

            if (Len == null)
                return;

            if (Len == DBNull.Value)
                Len = 0;

            documentEditModel.UnsubscribeFromDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);

            try
            {
                //Cтоимость .Next(((/*R37.1.119.b:*/) && (R40.1.12.c==0))) { = Колич. .PRICE_F(Round( / R37.1.119.a.1: Sum_F /, 4))}
                UltraGridCell cell = ((grid).UltraGrid).Rows[dataRowIndex].Cells["PRICE_F"];
                // The grid row is taken at the same index as the data row. If the price cell is
                // editable at both cell and column level and the count is nonzero, price is
                // derived from the sum: sum 10 with count 3 gives 3.3333. The next condition is
                // the exact negation of the editability test, so for any row at most one of the
                // two paths applies.
                if (cell.Activation == Activation.AllowEdit && cell.Column.CellActivation == Activation.AllowEdit && !dCount.Equals(0))
                    documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["PRICE_F"]
                    = Math.Round(dSum / dCount, 4);

                //Колич..Next(((R37.1.119.c) && (R40.1.12.c==0))) { = Колич. COUNT_F(Round(R37.1.119.b.1.2.1: Sum_F / R37.1.119.b.1.2.2: Price_F, 4))}
                if (cell.Activation != Activation.AllowEdit || cell.Column.CellActivation != Activation.AllowEdit)
                    if (!dSum.Equals(0))
                    {
                        // Price not editable and sum nonzero: the count is derived instead, e.g.
                        // sum 50 at price 10 gives 5. An empty price counts as 1, so the count
                        // then equals the sum. A zero sum changes nothing.
                        dCount = Math.Round(dSum / dPrice, 4);
                        // COUNT_F is written before the range columns, which then use the new
                        // count.
                        documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["COUNT_F"] = dCount;
                        double rangeBeg, rangeEnd;

                        // Begin and end both set: the end is recomputed from the begin and the new
                        // count, with the same 0-as-1 rule as EvaluateCountFSC, e.g. begin 100 and
                        // count 5 give 104.
                        if (rangeBegF != DBNull.Value && rangeEndF != DBNull.Value)
                        {
                            rangeBeg = Convert.ToDouble(rangeBegF);
                            rangeEnd = (!rangeBeg.Equals(0)) ? (rangeBeg + dCount - 1) : (rangeBeg + dCount);
                            // Convert.ToUInt64 rounds a fractional end to the nearest integer,
                            // halves to even: begin 100 with count 2.5 gives RANGE_END_F 101.5 but
                            // RANGE_END_F_C "102" when LENGTH is 0.
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"] = Convert.ToUInt64(rangeEnd).ToString("D" + Len);
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = rangeEnd;

                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                                = (rangeBeg.Equals(0)) ? 1.ToString("D" + Len) : Convert.ToUInt64(rangeBeg).ToString("D" + Len);
                            // Перезапись нач.ном из DataRow в выходную таблицу
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"]
                                = (!rangeBeg.Equals(0)) ? rangeBeg : 1;

                            //Отобразить в №
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                               = Convert.ToUInt64(rangeBegF).ToString("D" + Len) + " - " + Convert.ToUInt64(rangeEnd).ToString("D" + Len);
                        }
                        else if (rangeBegF != DBNull.Value && rangeEndF == DBNull.Value)
                        {
                            // Only the begin set: same computation as the branch above, with rEnd
                            // in place of rangeEnd.
                            rangeBeg = Convert.ToDouble(rangeBegF);
                            double rEnd = (!rangeBeg.Equals(0)) ? (rangeBeg + dCount - 1) : (rangeBeg + dCount);
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"] = Convert.ToUInt64(rEnd).ToString("D" + Len);
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = rEnd;

                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                                = (rangeBeg.Equals(0)) ? 1.ToString("D" + Len) : Convert.ToUInt64(rangeBeg).ToString("D" + Len);
                            // Перезапись нач.ном из DataRow в выходную таблицу
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"]
                                = (!rangeBeg.Equals(0)) ? rangeBeg : 1;

                            //Отобразить в №
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                               = Convert.ToUInt64(rangeBegF).ToString("D" + Len) + " - " + (Convert.ToUInt64(rangeEndF) + Convert.ToUInt64(count) - 1).ToString("D" + Len);
                        }
                        else if (rangeBegF == DBNull.Value && rangeEndF != DBNull.Value)
                        {
                            // Only the end set: the end is kept and reformatted, and the begin is
                            // derived as end - count + 1, e.g. end 20 with count 4 gives 17.
                            double rEnd = Convert.ToDouble(rangeEndF);
                            double rangeBeg1 = rEnd - dCount + 1;
                            //Cтоимость .Next(((R37.1.119.c) && (R40.1.12.c==0))) { = Колич. RANGE_BEG_F(Round(R37.1.119.b.1.3: RANGE_END_F R37.1.119.b.1.1: Sum_F/ R37.1.119.b.1.2 1))}
                          documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F_C"] =Convert.ToUInt64(rEnd).ToString("D" + Len);
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_END_F"] = rEnd;
                           
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F_C"]
                                = Convert.ToUInt64(rangeBeg1).ToString("D" + Len);
                            // Перезапись нач.ном из DataRow в выходную таблицу
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["RANGE_BEG_F"]
                                = rangeBeg1;

                            //Отобразить в №
                            documentEditModel.Outcome.Data.Tables["cgrid"].Rows[dataRowIndex]["NUM_F"]
                               = Convert.ToUInt64(rangeBegF).ToString("D" + Len) + " - " + (Convert.ToUInt64(rangeEndF) + Convert.ToUInt64(count) - 1).ToString("D" + Len);
                        }
                }

                return;
            }
            catch (Exception)
            {
                // Failures are swallowed as in the other handlers; writes already made to PRICE_F
                // or COUNT_F remain.
                return;
            }
            finally
            {
                // Reattaches the table on every exit from the try, matching the detach before it.
                documentEditModel.SubscribeToDataChanging(documentEditModel.Outcome.Data.Tables["cgrid"]);
            }
        }
    }
}
