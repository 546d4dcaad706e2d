/*
 * Drives an open document edit form from UI tests. It finds the form's controls through the
 * control schemas of the form's model and acts on them with TestingUtils. Opened must be read
 * first, because it is the only place that sets _form, and the lookups and actions here rely on
 * that field. Function lists from a schema are sorted into dictionary kinds purely by function
 * name. When several functions compete for a KBK cell, the choice is made against the form's
 * current table data. Both Verify methods pick a random grid row, tick a checkbox or select a
 * cell, then confirm through the save tool or OK and look for error forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.Data.Entity.Infrastructure;
using Allabex.Budget.WinViews.UI;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using Allabex.Core.Testing.Data;
using Allabex.Core.Testing.Data.UI.Tools.Properties;
using Allabex.Core.Testing.Tools;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Smeta.WinViews.UI;
using Allabex.Smeta.WinViews.UI.CompositeDictionary;

namespace Allabex.Smeta.Testing.WinViews
{
    public class DocumentEditViewTest
    {
        /// <summary>
        /// Save and EditDsCheckedVerify both find the save tool by this caption text.
        /// </summary>
        private const string TOOLBUTTONSAVE = "Сохранить";

        /// <summary>
        /// Set only by Opened. It is null until Opened finds a form, and it also becomes null when
        /// the found form is not a BaseDocumentEditView.
        /// </summary>
        private BaseDocumentEditView _form;
        public bool Opened
        {
            get
            {
                try
                {
                    // Returns true whenever TestingUtils.Opened yields a form, but sends the
                    // progress message only when that form is a BaseDocumentEditView. Any
                    // exception during the lookup turns into false instead of propagating.
                    var form = TestingUtils.Opened(typeof(BaseDocumentEditView));
                    if (form != null)
                    {
                        _form = form as BaseDocumentEditView;
                        if (_form != null)
                            ProcessUtils.SendProcessInfo("Открыта форма \"" + _form.Text + "\"");
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return false;
            }
        }
        //Возвращает хранилище схем
        public ControlSchemasDictionary ControlSchemas
        {
            get
            {
                // Yields null when the model is not an IDocumentEditModel or has no schema. A
                // non-null schema of a type other than DocumentSchemaOutcome2 makes the cast
                // throw.
                var model = _form.Model as IDocumentEditModel;
                return ((DocumentSchemaOutcome2)model?.DocumentSchema)?.ControlSchemas;
            }
        }

        /// <summary>
        /// Получить контрол по названию
        /// </summary>
        /// <param name="name">Название контрола из БД</param>
        /// <param name="title">Название контрола</param>
        /// <returns></returns>
        public Control GetControl(string name, out string title)
        {
            // Scans the schemas in dictionary order for the first whose ObjectCode equals name,
            // then lets the form resolve the control from that code. With no schemas or no match,
            // the result is null and title stays empty. A match whose control is not a Control
            // still sets title but returns null.
            Control result = null;
            var ids = _form.Model as IDocumentEditModel;
            title = string.Empty;
            if (ids != null)
            {
                var li = ControlSchemas;
                if (li != null)
                    foreach (var value in li)
                    {
                        var schema = value.Value;
                        if (schema.ObjectCode == name)
                        {
                            title = schema.Title;
                            result = _form.GetControlByCode(schema.ObjectCode) as Control;
                            break;
                        }
                    }
            }
            return result;
        }
        public bool IsTreeSelectDictionary(IEnumerable<FunctionsFunction> functions)
        {
            return functions.Any(function => function.Name == "TreeSelect");
        }
        /// <summary>
        /// Uses All, so an empty list counts as composite. A list that mixes
        /// CompositeDictionarySelect with any other function does not.
        /// </summary>
        public bool IsCompositeDictionary(IEnumerable<FunctionsFunction> functions)
        {
            return functions.All(function => function.Name == "CompositeDictionarySelect");
        }
        /// <summary>
        /// True when none of the four listed functions occurs, including for an empty list. A list
        /// holding only MacroExecuter or KBKSelect therefore still counts as simple.
        /// </summary>
        public bool IsSimpleDictionary(IEnumerable<FunctionsFunction> functions)
        {
            return functions.All(function => function.Name != "EditDSChecked"
                                             && function.Name != "ShowBasises"
                                             && function.Name != "CompositeDictionarySelect"
                                             && function.Name != "TreeSelect");
        }

        public bool IsBasis(IEnumerable<FunctionsFunction> functions)
        {
            return functions.Any(fucntion => fucntion.Name == "ShowBasises");
        }
        public bool IsAnalytic(IEnumerable<FunctionsFunction> functions)
        {
            return functions.Any(function => function.Name == "EditDSChecked");
        }
        public bool IsMacroExecuter(IEnumerable<FunctionsFunction> functions)
        {
            return functions.Any(function => function.Name == "MacroExecuter");
        }

        /// <summary>
        /// For grid cells, true unless getDocFilter or getDictRelBK is present; an empty list also
        /// gives true.
        /// </summary>
        public bool IsSimpleDictionaryCell(IEnumerable<FunctionsFunction> functions)
        {
            return functions.All(function => function.Name != "getDocFilter"
                                            && function.Name != "getDictRelBK");
        }

        /// <summary>
        /// A list containing KBKSelect or getDictRelBK is a candidate. A single-function list
        /// decides on that alone. With two or more functions, the answer is true only if
        /// GetFunctionFromCondition picks KBKSelect. For example, [getDictRelBK with a failing
        /// condition, KBKSelect] passes through the next marker to KBKSelect and returns true.
        /// </summary>
        public bool IsKbkDictionaryCell(FunctionsFunction[] functions)
        {
            bool isKbk = functions.Any(function => function.Name == "KBKSelect")
                         || functions.Any(function => function.Name == "getDictRelBK");
            if (isKbk && functions.Length > 1)
            {
                string str = GetFunctionFromCondition(functions);
                return str == "KBKSelect";
            }

            return isKbk;
        }
        //Вернуть первую найденную функцию, которая прошла по условиям.
        private string GetFunctionFromCondition(IEnumerable<FunctionsFunction> functions)
        {
            string str = string.Empty;
            foreach (var function in functions)
            {
                // Conditions are tested only while nothing has been chosen. Once str is next, the
                // else branch takes the following function's name regardless of its own Condition.
                // A chosen real name is never replaced.
                if (function.Condition != null && string.IsNullOrEmpty(str))
                {
                    try
                    {
                        // Only the first two parts of the split are used. A condition without =
                        // throws on conditions[1], and the empty catch moves on to the next
                        // function with str unchanged.
                        string[] conditions = function.Condition.Split(new string[] {"="}, StringSplitOptions.None);
                        string digitStr = conditions[1];
                        // Removing braces and splitting on the dot turns {3.CODE} into table index
                        // 2 and column CODE. A non-numeric prefix or a missing dot throws into the
                        // catch.
                        int index = int.Parse(conditions[0].Replace("{", "").Replace("}", "")
                                        .Split(new string[] { "." }, StringSplitOptions.None)[0]) - 1;
                        string columnName = conditions[0].Replace("{", "").Replace("}", "")
                            .Split(new string[] { "." }, StringSplitOptions.None)[1];
                        foreach (DataRow row in ((RelationalOutcome)((IDocumentEditModel)_form.Model).Outcome).Data.Tables[index].Rows)
                        {
                            // DBNull is not null, so rows holding database nulls are also
                            // compared, as an empty string.
                            if (row[columnName] != null)
                            {
                                str = row[columnName].ToString() == digitStr ? function.Name : "next";
                            }
                        }
                    }
                    catch (Exception)
                    {
                    } 
                }
                else if (str == "next")
                    str = function.Name;
            }
            return str;
        }
        /// <summary>
        /// Получить контрол по названию
        /// </summary>
        /// <param name="name">Название контрола из БД</param>
        /// <returns></returns>
        public Control GetGrid(string name)
        {
            // Returns the control of the first schema whose TableName equals name and whose type
            // is gcGrid. It returns null when there is no such schema or the resolved control is
            // not a Control.
            Control result = null;
            var ids = _form.Model as IDocumentEditModel;
            if (ids != null)
            {
                var li = ControlSchemas;
                if (li != null)
                    foreach (var value in li)
                    {
                        var schema = value.Value;
                        if (schema.TableName == name && schema.Type == ControlType.gcGrid)
                        {
                            result = _form.GetControlByCode(schema.ObjectCode) as Control;
                            break;
                        }
                    }
            }
            return result;
        }

        public void WaitUnFog()
        {
            // Fixed 500 ms pauses bracket the wait on the form, so each call takes at least one
            // second.
            Thread.Sleep(500);
            TestingUtils.WaitUnFog(_form, true);
            Thread.Sleep(500);
        }
        /// <summary>
        /// Закрыть форму.
        /// </summary>
        public void Close()
        {

            ProcessUtils.SendProcessInfo("Закрываем форму \"" + _form.Text + "\".");

            TestingUtils.SynchronizeClose(_form);
        }
        /// <summary>
        /// Нажать на тул кнопку по названию.
        /// </summary>
        /// <param name="toolName"></param>
        /// <returns></returns>
        private bool Click(string toolName)
        {
            // Returns false when no tool matches toolName or TestingUtils.Clicking reports
            // failure. The log message is sent only after a successful click. Any exception is
            // rethrown wrapped with the tool name.
            try
            {
                var tool = TestingUtils.Find(_form, toolName);
                if (tool != null)
                {
                    if (!TestingUtils.Clicking(tool)) return false;

                    ProcessUtils.SendProcessInfo("Нажимаем кнопку \"" + toolName + "\".");

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Возникло исключение во время нажатия на кнопку \"" + toolName + "\"", ex);
            }
        }

        /// <summary>
        /// Нажать на кнопку сохранить.
        /// </summary>
        public void Save()
        {
            // Waits for the form to unfog only if the save tool was clicked, but closes the form
            // in either case.
            if (Click(TOOLBUTTONSAVE))
                WaitUnFog();

            Close();
        }

        /// <summary>
        /// Нажать кнопку сохранить в форме состояния документов.
        /// </summary>
        public void EditDsCheckedVerify()
        {
            // Acts only when the edit form is an EditDSCheckedView; any other form gets just the
            // final error-form check.
            var puv = _form as EditDSCheckedView;
            if (puv != null)
            {
                TestingUtils.FindErrorForm(puv);
                var idm = puv.Model;
                if (idm != null)
                {
                    var li = ((DocumentSchemaOutcome2)idm.DocumentSchema).ControlSchemas;
                    // Set once a checkbox cell has been clicked and checked. It stops both the
                    // cell loop and the schema loop, so at most one cell is changed.
                    var isOk = false;
                    foreach (var ctrl in li)
                    {
                        // Only checkbox schemas bound to a column named CHECKED, in any letter
                        // case, qualify. Their grid is looked up by the schema's table name.
                        if (ctrl.Value.AspType == "gc_checkbox" && ctrl.Value.ColumnName.ToLower() == "CHECKED".ToLower())
                        {
                            var control = puv.GetGridControl(ctrl.Value.TableName) as KSGrid2;
                            if (control != null && control.UltraGrid.Rows.Count > 0)
                            {
                                var grid = control.UltraGrid;
                                // One random row is picked. An empty grid is skipped, since
                                // Next(0, 0) returns 0 and indexing it would throw.
                                foreach (UltraGridCell cell in grid.Rows[new Random().Next(0, grid.Rows.Count)].Cells)
                                {
                                    // A cell qualifies if it matches either the schema's column or
                                    // its key column, case-insensitively. It must also resolve to
                                    // the checkbox style.
                                    if (cell.Column.Key.ToLower() == ctrl.Value.ColumnName.ToLower() || cell.Column.Key.ToLower() == ctrl.Value.KeyColumnName.ToLower())
                                    {
                                        if (cell.StyleResolved == ColumnStyle.CheckBox)
                                        {
                                            Thread.Sleep(500);
                                            var point = TestingUtils.GetCellLocation(grid, cell);
                                            // A default Point from GetCellLocation means no
                                            // location was found, and the cell is left untouched.
                                            if (point!= default(Point))
                                            {
                                                TestingUtils.MouseClick(point, MouseButtons.Left, false);
                                                TestingUtils.SetCellChecked(cell);
                                                isOk = true;
                                            }
                                        }
                                    }
                                    if (isOk)
                                        break;
                                }
                            }
                        }
                        if (isOk)
                            break;
                    }
                    // The save tool is clicked whenever the model exists, even if no cell was
                    // checked.
                    TestingUtils.Clicking(TestingUtils.Find(puv, TOOLBUTTONSAVE));
                }
            }
            // This second check runs without a form argument, after the form-specific check at the
            // start.
            TestingUtils.FindErrorForm();
        }

        /// <summary>
        /// Закрыть справочник.
        /// </summary>
        public void DictionaryVerify()
        {
            // On any exception, the catch confirms with OK if it is visible or closes the form,
            // then checks for error forms.
            try
            {
                int rndIndex;
                var dictForm = _form as DictionaryView;
                // A form that is not a DictionaryView skips straight to the error-form check.
                if (dictForm != null)
                {
                    TestingUtils.FindErrorForm(dictForm);
                    if (dictForm.UltraGrid != null && dictForm.UltraGrid.Visible)
                    {
                        // An empty grid, like a hidden one, closes the dictionary without making a
                        // selection.
                        if (dictForm.UltraGrid.Rows.Count > 0)
                        {
                            rndIndex = new Random().Next(0, dictForm.UltraGrid.Rows.Count);
                            if (dictForm.UltraGrid.Rows.Count == 1)
                                rndIndex = 0;
                            bool worked = false;
                            // Only the first visible checkbox cell is tried. The loop breaks after
                            // it even when no location was found, which leaves worked false.
                            foreach (var cell in dictForm.UltraGrid.Rows[rndIndex].Cells)
                            {
                                if (!cell.Column.Hidden && cell.StyleResolved == ColumnStyle.CheckBox)
                                {
                                    Thread.Sleep(500);
                                    var point = TestingUtils.GetCellLocation(dictForm.UltraGrid, cell);
                                    if (point != default(Point))
                                    {
                                        TestingUtils.MouseClick(point, MouseButtons.Left, false);
                                        worked = TestingUtils.SetCellChecked(cell);
                                    }
                                    break;
                                }
                            }
                            // Fallback when no checkbox was ticked. The row is selected and
                            // activated through TestingUtils.Synchronize, then the first visible
                            // cell is selected.
                            if (!worked)
                            {
                                foreach (var cell in dictForm.UltraGrid.Rows[rndIndex].Cells)
                                {
                                    if (!cell.Column.Hidden)
                                    {
                                        TestingUtils.Synchronize(s => {
                                            dictForm.UltraGrid.Rows[rndIndex].Selected = true;
                                            dictForm.UltraGrid.Rows[rndIndex].Activated = true;
                                        }, null);
                                        TestingUtils.SetCellSelected(dictForm.UltraGrid, cell);
                                        break;
                                    }
                                }
                            }
                            // OK is clicked only when it is visible; otherwise the dictionary
                            // stays open with the selection made.
                            if (dictForm.ButtonOK.Visible)
                                TestingUtils.Clicking(dictForm.ButtonOK);
                        }
                        else
                            Close();
                    }
                    else
                        Close();
                }
                TestingUtils.FindErrorForm();
            }
            catch (Exception)
            {
                // The catch also closes a form that is not a DictionaryView.
                var form = _form as DictionaryView;
                if (form != null)
                {
                    if (form.ButtonOK.Visible)
                        TestingUtils.Clicking(form.ButtonOK);
                    else
                        Close();
                }
                else
                    Close();
                TestingUtils.FindErrorForm();
            }
        }
    }
}
