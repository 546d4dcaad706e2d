using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Core.Testing.Tools;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Testing.Data;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Smeta.WinViews.UI;
using Allabex.Smeta.WinViews.UI.CompositeDictionary;

namespace Allabex.Smeta.Testing.WinViews
{
    /// <summary>
    /// Wraps an open document list and clicks its toolbar buttons by caption.
    /// </summary>
    public class DocumentListViewTest
    {
        private const string TOOLBUTTONSHORTCREATE = "Создать...";
        private const string TOOLBUTTONEDIT = "Редактировать";
        private const string TOOLBUTTONCOPY = "Копировать";
        private const string TOOLBUTTONPRINTLIST = "Печать списка";
        /// <summary>
        /// The "|" separates the menu path that Find follows to reach the tool.
        /// </summary>
        private const string TOOLBUTTONMERGE = "Связь с оперативными данными|Слияние записей";
        private const string TOOLBUTTONDELETE = "Удалить";
        private const string TOOLBUTTONCREATE = "Создать...|Создать...";
        private const string TOOLBUTTONEXIT = "Выход";

        private BaseDocumentView _form;

        public bool Opened
        {
            get
            {
                // A composite dictionary form also counts as opened; Form and Grid then apply only
                // to a document list.
                var form = TestingUtils.GetOpenForms(new List<Type> { typeof(DocumentListView), typeof(CompositeDictionaryViewUI) });
                if (form != null)
                {
                    _form = form as BaseDocumentView;
                    if (_form != null)
                        ProcessUtils.SendProcessInfo("Открыт список \"" + _form.Text + "\".");
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Получить форму документа.
        /// </summary>
        public DocumentListView Form => _form as DocumentListView;
        /// <summary>
        /// Получить грид с документами.
        /// </summary>
        public KSCtrlGrid2 Grid => ((DocumentListView) _form).Grid;

        /// <summary>
        /// Закрыть окно.
        /// </summary>
        public void Close()
        {
            TestingUtils.SynchronizeClose(_form);
        }

        public void WaitUnFog()
        {
            // The pauses before and after give the fog time to appear and then let the UI settle
            // once it lifts.
            Thread.Sleep(500);
            TestingUtils.WaitUnFog(_form, true);
            Thread.Sleep(500);
        }
        /// <summary>
        /// Нажать на тул кнопку по названию.
        /// </summary>
        /// <param name="toolName"></param>
        /// <returns></returns>
        private bool Click(string toolName)
        {
            // Returns false when the tool is missing or the click fails. Any exception is rethrown
            // with the button name.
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
        /// Нажать на кнопку выход.
        /// </summary>
        /// <returns></returns>
        public bool Exit()
        {
            return Click(TOOLBUTTONEXIT);
        }
        /// <summary>
        /// Нажать на кнопку создать.
        /// </summary>
        /// <returns></returns>
        public bool Create()
        {
            return Click(TOOLBUTTONCREATE);
        }
        /// <summary>
        /// Нажать на кнопку редактировать.
        /// </summary>
        /// <returns></returns>
        public bool Edit()
        {
            return Click(TOOLBUTTONEDIT);
        }
        /// <summary>
        /// Нажать на кнопку копировать.
        /// </summary>
        /// <returns></returns>
        public bool Copy()
        {
            return Click(TOOLBUTTONCOPY);
        }
        /// <summary>
        /// Нажать на кнопку удалить.
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            return Click(TOOLBUTTONDELETE);
        }
        /// <summary>
        /// Нажать на кнопку печать списка.
        /// </summary>
        /// <returns></returns>
        public bool PrintList()
        {
            return Click(TOOLBUTTONPRINTLIST);
        }
        /// <summary>
        /// Нажать на кнопку слияния.
        /// </summary>
        /// <returns></returns>
        public bool Merge()
        {
            return Click(TOOLBUTTONMERGE);
        }
        /// <summary>
        /// Uses the top-level "Создать..." caption, unlike Create, which goes through the submenu
        /// path.
        /// </summary>
        public bool CreateShort()
        {
            return Click(TOOLBUTTONSHORTCREATE);
        }
    }
}
