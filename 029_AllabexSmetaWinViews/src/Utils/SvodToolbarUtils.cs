using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Utils.Utils;
using ButtonTool = Infragistics.Win.UltraWinToolbars.ButtonTool;

namespace Allabex.Smeta.WinViews.Utils
{
    /// <summary>
    /// Общие функции для работы с тулбарами
    /// </summary>
    public static class SvodToolbarUtils
    {
        /// <summary>
        /// УДАЛИТЬ ГОРЯЧУЮ КЛАВИШУ
        /// </summary>
        /// <returns>Объект</returns>
        public static T RemoveShortcut<T>(this T toolBase) where T : ToolBase
        {
            // A null tool is passed through unchanged, so calls can still be chained.
            if (toolBase != null) toolBase.SharedProps.ResetShortcut();
            return toolBase;
        }

        /// <summary>
        /// СОЗДАТЬ КНОПКИ "СВЕРНУТЬ ВСЕ", "РАЗВЕРНУТЬ ВСЕ"
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбарс менеджер</param>
        /// <param name="addToFirstToolbar">Добавить в первый тулбар</param>
        public static void CreateCollapseTools(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            // The last argument starts a separator group before COLLAPSE, and EXPAND follows it in
            // the same group.
            ToolbarUtils.CreateButtonTool(
                ultraToolbarsManager,
                "COLLAPSE",
                "Свернуть",
                "treecollapse",
                addToFirstToolbar,
                true
            );
            ToolbarUtils.CreateButtonTool(
                ultraToolbarsManager,
                "EXPAND",
                "Развернуть",
                "treeexpand",
                addToFirstToolbar,
                false
            );
        }


        /// <summary>
        /// УСТАНОВИТЬ ВИДИМОСТЬ КНОПОК "СВЕРНУТЬ ВСЕ", "РАЗВЕРНУТЬ ВСЕ"
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбарс менеджер</param>
        /// <param name="visible">Признак видимости</param>
        public static void SetCollapseToolsVisible(UltraToolbarsManager ultraToolbarsManager, bool visible)
        {
            // Both tools must already exist (made by CreateCollapseTools), otherwise the indexer
            // throws.
            ultraToolbarsManager.Tools["COLLAPSE"].SharedProps.Visible = visible;
            ultraToolbarsManager.Tools["EXPAND"].SharedProps.Visible = visible;
        }

        /// <summary>
        /// СОЗДАТЬ КНОПКУ "ПЕЧАТЬ ВЫДЕЛЕННОГО"
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбар менеджер</param>
        /// <param name="addToFirstToolbar">Добавлять в первый тулбар</param>
        public static ButtonTool CreatePrintTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return CreatePrintTool(ultraToolbarsManager, addToFirstToolbar, "print");
        }

        /// <summary>
        /// СОЗДАТЬ КНОПКУ "ПЕЧАТЬ ВЫДЕЛЕННОГО" С УКАЗАННЫМ ИЗОБРАЖЕНИЕМ
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбар менеджер</param>
        /// <param name="addToFirstToolbar">Добавлять в первый тулбар</param>
        /// <param name="imageName">Образец изображения для использования</param>
        public static ButtonTool CreatePrintTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar,
            string imageName)
        {
            // Keyed PRINT_LIST with Ctrl+P, so handlers look for this key whatever image is used.
            return
                ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "PRINT_LIST", "Печать", imageName, addToFirstToolbar, true)
                    .SetShortcut(Shortcut.CtrlP);
        }

        /// <summary>
        /// Создать кнопку печати для отчетов в дереве
        /// </summary>
        /// <param name="toolbarsManager"></param>
        /// <param name="addToFirstToolbar"></param>
        /// <returns></returns>
        public static PopupMenuTool CreateTreePrintTool(UltraToolbarsManager toolbarsManager, bool addToFirstToolbar)
        {
            var printButton = ToolbarUtils.CreatePopupTool(toolbarsManager, "PRINT", "Печать", "print",
                true, addToFirstToolbar);

            // HTML and PRINT_LIST are created off the toolbars (false, false) and are reachable
            // only through the PRINT popup.
            ToolbarUtils.CreateButtonTool(toolbarsManager, "HTML", "Вывести в HTML", "print", false, false);
            ToolbarUtils.AddTools(printButton, "HTML", "");

            // проверяем возможность печати в Excel
            if (OfficeUtils.IsExcelInstalled() || OfficeUtils.IsOpenOfficeInstalled())
            {
                // PRINT_LIST uses the same key as the button from CreatePrintTool, so a form
                // should not call both.
                ToolbarUtils.CreateButtonTool(toolbarsManager, "PRINT_LIST", "Вывести в Excel", "excel", false, false);
                ToolbarUtils.AddTools(printButton, "PRINT_LIST");
            }

            return printButton;
        }

        /// <summary>
        /// Создать печать графика
        /// </summary>
        /// <param name="toolbarsManager">Менеджер тулбаров</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        public static PopupMenuTool CreateChartPrintTool(UltraToolbarsManager toolbarsManager, bool addToFirstToolbar)
        {
            // The image items are created off the toolbars and are shown only inside the PRINT
            // popup.
            var printButton = ToolbarUtils.CreatePopupTool(toolbarsManager, "PRINT", "Печать", "print",
            true, addToFirstToolbar);
            ToolbarUtils.CreateButtonTool(toolbarsManager, "SAVE_IMAGE_TO_FILE", "Сохранить изображение в файл", "save", false, false);
            ToolbarUtils.CreateButtonTool(toolbarsManager, "SEND_IMAGE_BY_MAIL", "Отправить изображение по электронной почте", "email1", false, false);
            ToolbarUtils.AddTools(printButton, new[] { "SAVE_IMAGE_TO_FILE", "SEND_IMAGE_BY_MAIL" });
            return printButton;
        }

        /// <summary>
        /// Создать кнопки "Переместить вверх", "Переместить вниз"
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        public static void CreateUpDownTools(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            // Both buttons always go to the first toolbar, whatever addToFirstToolbar is. UP
            // starts a new group and DOWN follows in the same group.
            ToolbarUtils.CreateButtonTool(
                ultraToolbarsManager,
                "UP",
                "Переместить вверх",
                "up",
                true,
                true
            );
            ToolbarUtils.CreateButtonTool(
                ultraToolbarsManager,
                "DOWN",
                "Переместить вниз",
                "down",
                true,
                false
            );
        }

        /// <summary>
        /// Создать кнопки мены отметки смет в сводной
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        public static void CreateBudgetTreeCheckedTools(UltraToolbarsManager ultraToolbarsManager)
        {
            // The MARK_LEAF item is added to the MARK_CHILD popup, so the tree tools must be
            // created first; the cast relies on MARK_CHILD being a PopupMenuTool.
            CreateTreeCheckedTools(ultraToolbarsManager, new List<string>());
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_LEAF", "Отметить первичные", null, false, false);
            ToolbarUtils.AddTools((PopupMenuTool)ultraToolbarsManager.Tools["MARK_CHILD"], "MARK_LEAF");
        }

        /// <summary>
        /// Создать кнопки смены отметки в дереве
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        public static void CreateTreeCheckedTools(UltraToolbarsManager ultraToolbarsManager)
        {
            CreateTreeCheckedTools(ultraToolbarsManager, new List<string>());
        }

        /// <summary>
        /// Создать кнопки смены отметки в дереве
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="ignoredShortCuts">Список игнорируемых комбинаций</param>
        public static void CreateTreeCheckedTools(UltraToolbarsManager ultraToolbarsManager, List<string> ignoredShortCuts)
        {
            var unmarkAll = ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK", "Инверсия", "galka", true, true);
            // A key in ignoredShortCuts keeps its button but leaves out the shortcut. This lets
            // the caller avoid a Ctrl+A or Ctrl+U clash with other tools.
            if (!ignoredShortCuts.Contains("MARK"))
            {
                unmarkAll.SetShortcut(Shortcut.CtrlA);
            }
            var unMarkChildAll = ToolbarUtils.CreatePopupTool(ultraToolbarsManager, "MARK_CHILD", "Отметить подчиненные", "child_mark", true, true);

            // Switches off the group separator that CreatePopupTool turned on, so MARK and
            // MARK_CHILD stay together in one group on the first toolbar. The check is made first
            // because the popup may not be on the first toolbar, or there may be no toolbars at
            // all.
            if (ultraToolbarsManager.Toolbars.Count > 0 && ultraToolbarsManager.Toolbars[0].Tools.Exists(unMarkChildAll.Key))
            {
                ultraToolbarsManager.Toolbars[0].Tools[unMarkChildAll.Key].InstanceProps.IsFirstInGroup = false;
            }

            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_CHILD2", "Отметить подчиненные", "child_mark", false, false);
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_DIRECT_CHILDREN", "Отметить на 1 уровень вниз", "child_mark", false, false);
            ToolbarUtils.AddTools(unMarkChildAll, "MARK_CHILD2", "MARK_DIRECT_CHILDREN");

            // If a tool with key UNMARK already exists (for example one made by
            // CreateGridCheckedTools), the tree variant is created as TREE_UNMARK so the two keys
            // do not clash. The same key is then used to check ignoredShortCuts.
            string unmarkAllToolKey = ultraToolbarsManager.Tools.Exists("UNMARK") ? "TREE_UNMARK" : "UNMARK";
            var markUnmarkChildAll = ToolbarUtils.CreateButtonTool(ultraToolbarsManager, unmarkAllToolKey, "Разметить все", "unmark", true, false);
            if (!ignoredShortCuts.Contains(unmarkAllToolKey))
            {
                markUnmarkChildAll.SetShortcut(Shortcut.CtrlU);
            }
        }

        /// <summary>
        /// Установить видимость кнопок отметки в дереве
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="visible">Признак видимости</param>
        public static void SetTreeCheckedToolsVisible(UltraToolbarsManager ultraToolbarsManager, bool visible)
        {
            ultraToolbarsManager.SetEnable("MARK", visible, visible);
            ultraToolbarsManager.SetEnable("MARK_CHILD", visible, visible);
            // This mirrors the key choice made at creation. When TREE_UNMARK exists, the tree
            // unmark tool was created under that key and it is used; otherwise UNMARK is used.
            string unmarkAllToolKey = GetTool(ultraToolbarsManager, "TREE_UNMARK") != null ? "TREE_UNMARK" : "UNMARK";
            ultraToolbarsManager.SetEnable(unmarkAllToolKey, visible, visible);
        }

        /// <summary>
        /// Установить видимость кнопок отметки в таблице
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="visible">Признак видимости</param>
        public static void SetGridCheckedToolsVisible(UltraToolbarsManager ultraToolbarsManager, bool visible)
        {
            // Each key is compared with its toolbar prefix removed, ignoring case, so the prefixed
            // grid mark tools are found as well. ToList is taken before SetEnable is called for
            // each match.
            ultraToolbarsManager.Tools.OfType<ToolBase>().
                    Where(t => string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "MARK_INVERT2", StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "MARK_TOP", StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "MARK_ALL", StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "MARK_REST", StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "MARK_BETWEEN", StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "MARK_INVERT", StringComparison.InvariantCultureIgnoreCase) ||
                    string.Equals(GetToolKey(ultraToolbarsManager, t.Key), "UNMARK", StringComparison.InvariantCultureIgnoreCase)).ToList().
                    ForEach(t => ultraToolbarsManager.SetEnable(t.Key, visible, visible));
        }

        /// <summary>
        /// Создать кнопки смены отметки в таблице
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        public static void CreateGridCheckedTools(UltraToolbarsManager ultraToolbarsManager)
        {
            CreateGridCheckedTools(ultraToolbarsManager, 0);
        }

        /// <summary>
        /// Создать кнопки смены отметки в таблице
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="index">Позиция тулбара</param>
        public static void CreateGridCheckedTools(UltraToolbarsManager ultraToolbarsManager, int index)
        {
            ButtonTool markButton = ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_INVERT2", "Инверсия", "galka", false, false)
                .SetShortcut(Shortcut.CtrlA);

            markButton.SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            markButton.SharedProps.AppearancesLarge.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_TOP", "С начала до текущей строки", null, false, false);
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_ALL", "Отметить все", null, false, false);
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_REST", "С текущей до конца", null, false, false);
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "MARK_BETWEEN", "Между отмеченными", null, false, false);
            // index must be a valid toolbar position, otherwise this throws. The unmark button is
            // added directly to this toolbar, after the MARK_INVERT popup.
            UltraToolbar curToolbar = ultraToolbarsManager.Toolbars[index];
            // MARK_INVERT2 and MARK_INVERT both get Ctrl+A. MARK_INVERT2 is the first item in the
            // popup, and its text is bold to mark it as the main action.
            ToolbarUtils.AddTools(
                            ToolbarUtils.SetShortcut(
                            ToolbarUtils.CreatePopupTool(ultraToolbarsManager, "MARK_INVERT", "Инверсия", "galka", true, index)
                            , Shortcut.CtrlA),
                            "MARK_INVERT2", "MARK_TOP", "MARK_ALL", "MARK_REST", "MARK_BETWEEN");
            // Ctrl+U is also given to UNDERLINE and to the tree unmark tool. Only the tools that
            // are actually created on a form share that shortcut.
            ButtonTool unmarkButton = ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "UNMARK", "Разметить все", "unmark", false, false)
                .SetShortcut(Shortcut.CtrlU);
            curToolbar.Tools.Add(unmarkButton);
        }

        /// <summary>
        /// Создать кнопку выделения жирным
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateBoldTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "BOLD", "Жирный", "font_style_bold",
                    addToFirstToolbar, true)
                    .SetShortcut(Shortcut.CtrlB);
        }

        /// <summary>
        /// Создать кнопку выделения курсивом
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateItalicTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            // Italic and underline have no leading separator, so they share a group with BOLD when
            // created straight after it.
            return ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "ITALIC", "Курсив", "font_style_k",
                    addToFirstToolbar, false)
                    .SetShortcut(Shortcut.CtrlI);
        }

        /// <summary>
        /// Создать кнопку выделения подчеркиванием
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateUnderlineTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "UNDERLINE", "Подчеркнутый", "font_style_und",
                    addToFirstToolbar, false)
                    .SetShortcut(Shortcut.CtrlU);
        }

        /// <summary>
        /// Создать кнопку выбора цвета фона
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateBackColorTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "BACK_COLOR", "Цвет фона", "CellColor",
                    addToFirstToolbar, true);
        }

        /// <summary>
        /// Создать кнопку выбора цвета текста
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateForeColorTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "FORE_COLOR", "Цвет текста", "font_color",
                    addToFirstToolbar, false);
        }

        /// <summary>
        /// Создать кнопку выделения по правому краю
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateRightAlignTool(UltraToolbarsManager toolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(toolbarsManager, "HALIGN_RIGHT", "По правому краю", "font_align_right",
                    addToFirstToolbar, false);
        }

        /// <summary>
        /// Создать кнопку выделения по левому краю
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateLeftAlignTool(UltraToolbarsManager toolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(toolbarsManager, "HALIGN_LEFT", "По левому краю", "font_align_left",
                    addToFirstToolbar, false);
        }

        /// <summary>
        /// Создать кнопку выделения по центру
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateCenterAlignTool(UltraToolbarsManager toolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(toolbarsManager, "HALIGN_CENTER", "По центру", "font_align_center",
                    addToFirstToolbar, false);
        }

        /// <summary>
        /// Создать кнопку отчистки форматирования
        /// </summary>
        /// <param name="ultraToolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <returns>Объект тулбара</returns>
        public static ButtonTool CreateClearFormatTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "CLEAR_FORMAT", "Очистить формат", "clean",
                    addToFirstToolbar, true);
        }

        /// <summary>
        /// СОЗДАТЬ КНОПКУ ОТКРЫТИЯ ЖУРНАЛА СОБЫТИЙ
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбарс менеджер</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        public static void CreateSystemJournalTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            // The separator is set on the tool's first instance, at index 0.
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "SYSTEM_JOURNAL", "Журнал событий", "journal",
                    addToFirstToolbar, false)
                    .SetSeparator(0);
        }

        /// <summary>
        /// СОЗДАТЬ КНОПКУ НАСТРОЕК
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбарс менеджер</param>
        /// <param name="addToFirstToolbar">Добавлять в первый тулбар</param>
        public static void CreateSettingsTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "SETTINGS", "Настройки", "settings", addToFirstToolbar, true);
        }

        /// <summary>
        /// СОЗДАТЬ КНОПКУ "ПОИСК"
        /// </summary>
        /// <param name="ultraToolbarsManager">Тулбарс менеджер</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        public static ButtonTool CreateFindButtonTool(UltraToolbarsManager ultraToolbarsManager, bool addToFirstToolbar)
        {
            return
                ToolbarUtils.CreateButtonTool(ultraToolbarsManager, "FIND", "Поиск", "search", addToFirstToolbar, true)
                    .SetShortcut(Shortcut.CtrlF);
        }

        /// <summary>
        /// ДОБАВИТЬ ГАЛОЧКУ "Для всех отмеченных" В ТУЛБАРС
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="addToFirstToolbar">Признак добавления в первый тулбар</param>
        /// <param name="firstInGroup">В начале добавлять сепаратор</param>
        public static void AddForAllSetting(UltraToolbarsManager toolbarsManager, bool addToFirstToolbar,
            bool firstInGroup)
        {
            // The check box starts as checked, so "for all checked" is on until the user turns it
            // off.
            var checkEdit = new UltraCheckEditor
            {
                Text = "Для всех отмеченных",
                AutoSize = true,
                Checked = true
            };
            // The fixed key Container100 is how GetForAllSelectionSetting finds this check box
            // again, so only one such check box can exist per manager.
            var contentTool = ToolbarUtils.CreateControlContainerTool(toolbarsManager, "Container100", string.Empty, checkEdit, addToFirstToolbar);
            if (firstInGroup)
            {
                contentTool.SetSeparator(0);
            }
        }

        /// <summary>
        /// ПОЛУЧИТЬ СОСТОЯНИЕ ГАЛОЧКИ "Для всех отмеченных"
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        public static bool? GetForAllSelectionSetting(UltraToolbarsManager toolbarsManager)
        {
            // Returns null when there is no manager, no Container100 tool, or the tool does not
            // host an UltraCheckEditor. This lets callers tell "missing" apart from "unchecked".
            if (toolbarsManager != null)
            {
                if (toolbarsManager.Tools.Exists("Container100"))
                {
                    var contentTool = toolbarsManager.Tools["Container100"] as ControlContainerTool;
                    if (contentTool != null)
                    {
                        if (contentTool.Control is UltraCheckEditor)
                        {
                            return ((UltraCheckEditor)contentTool.Control).Checked;
                        }
                    }
                }
            }

            return null;
        }

        #region Методы для работы с кнопками

        /// <summary>
        /// Установить изображение
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="toolKey">Ключ кнопки</param>
        /// <param name="image">Имя класса образца изображения</param>
        public static void SetImage(this UltraToolbarsManager toolbarsManager, string toolKey, string image)
        {
            // An unknown key is silently ignored.
            ToolBase tool = GetTool(toolbarsManager, toolKey);
            if (tool != null)
            {
                tool.SetImage(image);
            }
        }

        /// <summary>
        /// Установить текст
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="toolKey">Ключ кнопки</param>
        /// <param name="text">Текст</param>
        public static void SetText(this UltraToolbarsManager toolbarsManager, string toolKey, string text)
        {
            ToolBase tool = GetTool(toolbarsManager, toolKey);
            if (tool != null)
            {
                tool.SetText(text);
            }
        }


        /// <summary>
        /// УСТАНОВИТЬ ДОСТУПНОСТЬ
        /// </summary>
        /// <param name="toolbarsManager">Тулбарс менеджер</param>
        /// <param name="toolKey">Ключ кнопки</param>
        /// <param name="enable">Доступность</param>
        /// <param name="visible">Видимость</param>
        public static void SetEnable(this UltraToolbarsManager toolbarsManager,
            string toolKey, bool? enable, bool? visible)
        {
            if (toolbarsManager == null)
                return;
            // Matches either the full key or the key with its toolbar prefix removed, ignoring
            // case. Only the first matching tool is changed.
            ToolBase tool =
                toolbarsManager.Tools.OfType<ToolBase>().
                    FirstOrDefault(t => string.Equals(t.Key, toolKey, StringComparison.InvariantCultureIgnoreCase) ||
                        string.Equals(GetToolKey(toolbarsManager, t.Key), toolKey, StringComparison.InvariantCultureIgnoreCase));
            if (tool != null)
            {
                // A null enable or visible leaves that property as it is, so a caller can change
                // just one of them.
                if (enable != null)
                    tool.SharedProps.Enabled = enable.Value;
                if (visible != null)
                    tool.SharedProps.Visible = visible.Value;
                // For control container tools, the hosted control is switched as well as the
                // tool's shared properties.
                if (tool.Control != null)
                {
                    if (enable != null)
                        tool.Control.Enabled = enable.Value;
                    if (visible != null)
                        tool.Control.Visible = visible.Value;
                }
            }
        }


        /// <summary>
        /// ОЧИСТИТЬ РЕСУРСЫ
        /// </summary>
        /// <param name="toolbarsManager">Тулбарс менеджер</param>
        public static void ClearResources(this UltraToolbarsManager toolbarsManager)
        {
            if (toolbarsManager != null)
            {
                // Tag and appearance references are cleared on both the tools placed on each
                // toolbar and the root Tools collection. This covers both the tool instances and
                // their shared properties.
                toolbarsManager.ResetDockWithinContainer();
                foreach (UltraToolbar curToolbar in toolbarsManager.Toolbars)
                {
                    foreach (ToolBase curTool in curToolbar.Tools)
                    {
                        curTool.Tag = null;
                        curTool.SharedProps.Tag = null;
                        ClearResources(curTool);
                    }
                }
                foreach (ToolBase curTool in toolbarsManager.Tools)
                {
                    curTool.Tag = null;
                    curTool.SharedProps.Tag = null;
                    ClearResources(curTool);
                }
            }
        }

        /// <summary>
        /// Drops appearance references for both large and small images, on toolbars and on menus.
        /// </summary>
        private static void ClearResources(ToolBase tool)
        {
            tool.SharedProps.AppearancesLarge.AppearanceOnToolbar = null;
            tool.SharedProps.AppearancesSmall.AppearanceOnToolbar = null;
            tool.SharedProps.AppearancesLarge.AppearanceOnMenu = null;
            tool.SharedProps.AppearancesSmall.AppearanceOnMenu = null;
        }




        /// <summary>
        /// Получить кнопку
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="key">Ключ кнопки</param>
        /// <returns>Ссылка на кнопку или null</returns>
        public static ToolBase GetTool(this UltraToolbarsManager toolbarsManager, string key)
        {
            // Matching is done on the key with its prefix removed, ignoring case, so "find" finds
            // "Main_FIND". The first match is returned, or null when nothing matches.
            // toolbarsManager must not be null.
            return (from ToolBase curTool in toolbarsManager.Tools
                    where string.Equals(key, GetToolKey(toolbarsManager, curTool.Key), StringComparison.InvariantCultureIgnoreCase)
                    select curTool).FirstOrDefault();
        }

        /// <summary>
        /// Получить ключ кнопки без префика
        /// </summary>
        /// <param name="toolbarsManager">Менеджер с тулбарами</param>
        /// <param name="key">Ключ кнопки</param>
        /// <returns>Ключ кнопки</returns>
        public static string GetToolKey(UltraToolbarsManager toolbarsManager, string key)
        {
            var result = key;
            // A key that is not in Tools is returned as given, with no prefix removed.
            if (toolbarsManager.Tools.Exists(key))
            {
                // The owning toolbar is found in this order: the tool's own OwningToolbar, then
                // the first toolbar if it holds the key, then the first toolbar anyway if there is
                // one. If there are no toolbars, the key is returned unchanged.
                var owningToolbar = toolbarsManager.Tools[key].OwningToolbar
                                    ?? (toolbarsManager.Toolbars.Count > 0 && toolbarsManager.Toolbars[0].Tools.Exists(key)
                                        ? toolbarsManager.Toolbars[0]
                                            : toolbarsManager.Toolbars.Count >= 1 ? toolbarsManager.Toolbars[0]
                                            : null);
                if (owningToolbar != null)
                    result = result.Replace(string.Format("{0}_", owningToolbar.Key), string.Empty);
            }

            return result;
        }

        #endregion
    }
}
