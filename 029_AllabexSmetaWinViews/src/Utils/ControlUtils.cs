/*
 * Extension helpers that walk WinForms and Infragistics control trees recursively. They enable or
 * disable controls with exclusions, commit pending edits by control type, colour required fields,
 * and validate required BaseControls. Errors are shown in balloon tooltips on controls, grid cells
 * or tree nodes. The ShowError overloads funnel into versions that build a default warning balloon
 * when no tooltip is given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using Allabex.Core.Monads;
using Allabex.Core.Utils;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.Abstract.BaseControls;
using Allabex.Core.WinViews.Utils;
using ToolTip = Infragistics.Win.ToolTip;
using SystemColors = Allabex.Core.Views.SystemColors;

namespace Allabex.Smeta.WinViews.Utils
{
    /// <summary>
    /// Класс помощник для контролов
    /// </summary>
    public static class ControlUtils
    {
        /// <summary>
        /// Текст сообщения об ошибке валидации поля.
        /// </summary>
        public const string VALIDATION_ERROR_MESSAGE_TEXT = "Данное поле не может быть пустым";

        #region Поведение контролов

        /// <summary>
        /// Заблокировать контролы
        /// </summary>
        /// <param name="collection"></param>
        public static void DisableControls(this Control.ControlCollection collection)
        {
            // Обход рекурсивный
            DisableControls(collection, new List<Control>());
        }

        /// <summary>
        /// Заблокировать контролы
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="ignoredElements">Исключаемые из операции элементы</param>
        public static void DisableControls(this Control.ControlCollection collection, List<Control> ignoredElements)
        {
            // The ignore check comes before recursion, so an ignored container keeps its whole
            // subtree unchanged. Ignoring a panel leaves its children enabled.
            foreach (Control control in collection)
            {
                if (ignoredElements.Contains(control))
                    continue;

                // Обход рекурсивный
                control.Enabled = false;
                if (control.Controls.Count > 0)
                    DisableControls(control.Controls, ignoredElements);
            }
        }

        /// <summary>
        /// Разблокировать контролы
        /// </summary>
        /// <param name="collection"></param>
        public static void EnableControls(this Control.ControlCollection collection)
        {
            // Обход рекурсивный
            EnableControls(collection, new List<Control>());
        }

        /// <summary>
        /// Разблокировать контролы
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="ignoredElements">Исключаемые из операции элементы</param>
        public static void EnableControls(this Control.ControlCollection collection, List<Control> ignoredElements)
        {
            // Обход рекурсивный
            foreach (Control control in collection)
            {
                // As with disabling, an ignored control's children are skipped along with it.
                if (ignoredElements.Contains(control))
                    continue;

                control.Enabled = true;
                if (control.Controls.Count > 0)
                    EnableControls(control.Controls, ignoredElements);
            }
        }

        /// <summary>
        /// EndEdit
        /// </summary>
        /// <param name="control"></param>
        public static void EndEdit(this Control control)
        {
            // A null control is a no-op.
            if (control == null)
                return;

            // Only the first matching type is handled, in this order: UltraGrid, IKSControl,
            // BaseControl, EmbeddableTextBox, UltraGridRowEditTemplate. Any other control is
            // ignored.
            if(control is UltraGrid)
            {
                var grid = (UltraGrid)control;
                // Commits the active row first. UpdateData then pushes changes to the source
                // unless the grid is bound to an UltraDataSource.
                grid.PerformAction(UltraGridAction.CommitRow);

                if (!(grid.DataSource is UltraDataSource))
                {
                    grid.UpdateData();
                }
                return;
            }

            if (control is IKSControl)
            {
                if (control.DataBindings.Count > 0)
                {
                    // Only the first binding's manager has its edit ended.
                    BindingManagerBase manager = control.DataBindings[0].BindingManagerBase;
                    if (manager != null)
                    {
                        manager.EndCurrentEdit();
                    }
                }
                return;
            }

            if (control is BaseControl)
            {
                // A BaseControl keeps its bindings on its inner control, so that is where the edit
                // is ended.
                if(((BaseControl)control).InnerControl.DataBindings.Count > 0)
                {
                    var manager = ((BaseControl)control).InnerControl.DataBindings[0].BindingManagerBase;
                    if (manager != null)
                    {
                        manager.EndCurrentEdit();
                    }
                }
                return;
            }
            if (control is EmbeddableTextBox)
            {
                // Recurses on the parent, so a text box embedded in a grid ends the grid's edit
                // through the UltraGrid branch.
                control.Parent.EndEdit();
                return;
            }

            if (control is UltraGridRowEditTemplate)
            {
                // A row edit template commits through its owning grid, skipping CommitRow.
                var grid = ((UltraGridRowEditTemplate)control).Grid;
                if (grid != null)
                {
                    grid.UpdateData();
                }
                return;
            }
        }

        /// <summary>
        /// Раскрасить Обязательные поля
        /// </summary>
        /// <param name="collection"></param>
        public static void ApplyColorSettings(this Control.ControlCollection collection)
        {
            // Обход рекурсивный
            foreach (Control control in collection)
            {
                // Each control is tested against all three types independently. Every text editor,
                // label and cell proxy in the subtree is coloured, not only those marked required.
                UltraTextEditor editor = control as UltraTextEditor;
                if (editor != null)
                {
                    editor.Appearance.BackColor = SystemColors.KSColors.IsRequiredFieldColor;
                }
                UltraLabel ul = control as UltraLabel;
                if(ul != null)
                {
                    ul.Appearance.FontData.Bold = DefaultableBoolean.True;
                    ul.Appearance.ForeColor = SystemColors.KSColors.IsRequiredFieldLabelColor;
                }
                UltraGridCellProxy cellProxy = control as UltraGridCellProxy;
                if (cellProxy != null)
                {
                    cellProxy.Appearance.BackColor = SystemColors.KSColors.IsRequiredFieldColor;
                }
                if (control.Controls.Count > 0)
                    ApplyColorSettings(control.Controls);
            }
        }

        /// <summary>
        /// Проверить обязательные поля
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="showToolTip">Прорисовывать ли тултипы при ошибках валидации контролов</param>
        /// <returns>форма провалидирована?</returns>
        public static bool ValidateForm(this Control.ControlCollection collection, bool showToolTip)
        {
            // Обход рекурсивный
            foreach (Control control in collection)
            {
                // Only BaseControls with an enabled inner control and VSIsRequired are checked.
                // The first failure, in depth-first order, stops the whole walk.
                var iKSControl = control as BaseControl;

                if (iKSControl != null && iKSControl.InnerControl.Enabled && iKSControl.VSIsRequired)
                {
                    Validation validation = iKSControl.ValidationSettings.UltraValidator.Validate(iKSControl.InnerControl);

                    if (validation != null && !validation.IsValid)
                    {
                        var bme = iKSControl as BaseMaskedEditor;
                        // Failed DateOnly masked editors are not reported, and the walk goes on.
                        if (bme == null || bme.BaseMaskedEditorMode != BaseMaskedEditorMode.DateOnly) // DateOnly мы разрешаем вводить пустые
                        {
                            if (showToolTip)
                            {
                                iKSControl.SetFocus();
                                // Right minus Left is the width, and Top minus Location.Y is zero.
                                // So the point is 8 px in from the right edge and 8 px down: a
                                // 120-px-wide control gives (112, 8) before conversion to screen
                                // coordinates.
                                var p = iKSControl.PointToScreen(new Point(iKSControl.Right - iKSControl.Left - 8, iKSControl.Top - iKSControl.Location.Y + 8));

                                // A new tooltip manager is created for each failure shown.
                                var ttm = new UltraToolTipManager();
                                ttm.SetUltraToolTip(control, new UltraToolTipInfo("Недопустимое значение", ToolTipImage.Error, "Внимание", DefaultableBoolean.True));
                                ttm.ShowToolTip(control, p);
                            }

                            return false;
                        }
                    }
                }

                // Обход рекурсивный
                if (control.Controls.Count != 0 && !ValidateForm(control.Controls, showToolTip))
                {
                    // A failure in a child subtree is passed up at once.
                    return false;
                }
            }

            // Reached when nothing failed, including an empty collection.
            return true;
        }

        /// <summary>
        /// Отобразить ToolTip с окошкой валидации при запуска главной формы.
        /// </summary>
        /// <param name="collection"></param>
        /// <remarks>
        /// Список контролов у формы
        /// </remarks>
        public static void ValidateOnStart(this Control.ControlCollection collection)
        {
            // Список контролов у формы
            foreach (Control control in collection)
            {
                // Unlike ValidateForm, there is no early exit: every enabled BaseControl in the
                // tree is validated.
                var ctrl = control as BaseControl;
                if (ctrl != null && ctrl.InnerControl.Enabled)
                    ctrl.Validate();

                // Обход рекурсивный
                if (control.Controls.Count != 0)
                {
                    ValidateOnStart(control.Controls);
                }
            }
        }

        /// <summary>
        /// Отобразить ToolTip с окошкой валидации при запуска главной формы.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="errorMsg">ToolTip окошко</param>
        public static void ShowError(this Control control, string errorMsg)
        {
            // The cast picks the ToolTip overload, which then builds the default balloon.
            ShowError(control, errorMsg, (ToolTip) null);
        }

        /// <summary>
        /// Отобразить ToolTip (кастомный) с окошкой валидации при запуска главной формы.
        /// </summary>
        /// <remarks>
        /// Текст сообщения инжектится в customToolTip.ToolTipText
        /// </remarks>
        /// <param name="control">Контрол, к которому чепляется сообщение</param>
        /// <param name="errorMsg">сообщение</param>
        /// <param name="tooltip">Custom tooltip</param>
        public static void ShowError(this Control control, string errorMsg, ToolTip tooltip)
        {
            // With no tooltip given, a warning balloon owned by the control is created on each
            // call.
            if (tooltip == null)
            {
                // Новый но босомый кастом ToolTip
                tooltip = new ToolTip(control)
                              {
                                  DisplayStyle = ToolTipDisplayStyle.BalloonTip,
                                  ToolTipImage = ToolTipImage.Warning,
                                  ToolTipTitle = "Внимание"
                              };
            }
            // Focuses the control, then shows the balloon at its centre in screen coordinates; a
            // 200×20 control gives local point (100, 10).
            control.SetFocus();
                tooltip.ToolTipText = errorMsg;

                // ПОказать на середине контрола
                tooltip.Show(control.PointToScreen(new Point(control.Width / 2, control.Height / 2)));
            
        }

        /// <summary>
        /// Показать контрол с сообщением ошибки о валидации.
        /// </summary>
        /// <remarks>
        /// Текст сообщения хардкод внутри берется из константы
        /// 
        /// </remarks>
        public static void ShowError(this Control control, ToolTip tooltip)
        {
            // Uses the fixed empty-field message.
            ShowError(control, VALIDATION_ERROR_MESSAGE_TEXT, tooltip);
        }

        /// <summary>
        /// Показать сообщение о валидации над ячейкой DataGrid.
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="errorMsg"> The error message.</param>
        /// <param name="tooltip"></param>
        public static void ShowError(this UltraGridCell cell, string errorMsg, ToolTip tooltip)
        {
            // When the row is backed by a DataRow, the row and the cell's column are flagged with
            // errors; otherwise only the balloon is shown.
            var dataRow = cell.Row.GetDataRow();
            var grid = (UltraGrid)cell.Band.Layout.Grid;

            // Отображем ошибку в строке данных.
            if(dataRow != null)
            {
                dataRow.RowError = "Запись содержит ошибки";
                dataRow.SetColumnError(cell.Column.Key, errorMsg);
            }

            // The cell is activated before its UI element is read, so the balloon points at the
            // active cell.
            cell.Activate();
            
            // The centre of the cell's first child element is in grid coordinates. A rect of (40,
            // 60, 100, 20) gives (90, 70).
            var ele = ((UltraGridCell) cell).GetUIElement().ChildElements[0];
            var x = ele.Rect.X + ele.Rect.Width/2;
            var y = ele.Rect.Y + ele.Rect.Height/2;

            if (tooltip == null)
            {
                tooltip = new ToolTip(grid)
                {
                    DisplayStyle = ToolTipDisplayStyle.BalloonTip,
                    ToolTipImage = ToolTipImage.Warning,
                    ToolTipTitle = "Внимание"
                };
            }

            
            tooltip.ToolTipText = errorMsg;

            // Adds the grid's screen origin to turn the grid-relative centre into a screen point.
            tooltip.Show(new Point(x + grid.PointToScreen(new Point(0, 0)).X, y + grid.PointToScreen(new Point(0, 0)).Y));
        }

        /// <summary>
        /// Показать сообщение о валидации над ячейкой DataGrid.
        /// </summary>
        public static void ShowError(this UltraGridCell cell)
        {
            // Passes null so a default balloon owned by the grid is created.
            ShowError(cell,VALIDATION_ERROR_MESSAGE_TEXT,null);
        }

        /// <summary>
        /// Подсветка Tree узла
        /// </summary>
        /// <param name="treeNode"> The grid row.</param>
        public static void ShowError(this UltraTreeNode treeNode, string errorMsg, ToolTip tooltip)
        {
            // The centre of the node's element, relative to its tree. Unlike the cell overload,
            // nothing is focused or activated and no data error is set.
            var uiElement = treeNode.UIElement;
            var x = uiElement.Rect.X + uiElement.Rect.Width / 2;
            var y = uiElement.Rect.Y + uiElement.Rect.Height / 2;

            var grid = treeNode.Control;
            if (tooltip == null)
            {
                tooltip = new ToolTip(grid)
                {
                    DisplayStyle = ToolTipDisplayStyle.BalloonTip,
                    ToolTipImage = ToolTipImage.Warning,
                    ToolTipTitle = "Внимание"
                };
            }

            
            tooltip.ToolTipText = errorMsg;

            // Offsets by the tree control's screen origin, as in the grid cell version.
            tooltip.Show(new Point(x + grid.PointToScreen(new Point(0, 0)).X, y + grid.PointToScreen(new Point(0, 0)).Y));
        }

        /// <summary>
        /// Показать ошибку с текстом валидации ячейки DataGrid.
        /// </summary>
        public static void ShowError(this UltraGridCell cell, ToolTip tooltip)
        {
            // Uses the fixed empty-field message with the caller's tooltip, or a default one if it
            // is null.
            ShowError(cell, VALIDATION_ERROR_MESSAGE_TEXT, tooltip);
        }

        #endregion
    }
}
