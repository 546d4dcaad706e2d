/*
 * Wraps the open NavigatorView for tests. Construction starts a log entry for the named test, and
 * Opened finds the form and stores it. MainTree exposes the form's tree. Close waits for the view
 * to unfog, unregisters the form and closes it. Opened must have returned true before MainTree or
 * Close is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Allabex.Budget.WinViews.UI;
using Allabex.Core.Testing.Data.UI.Tools;
using Allabex.Core.Testing.Data.UI.Tools.Properties;
using Allabex.Core.Testing.Tools;
using Allabex.Core.Type;
using Allabex.Core.WinViews.UI;
using Allabex.Smeta.WinViews.UI;

namespace Allabex.Smeta.Testing.WinViews
{
    public class NavigatorViewTest
    {
        private NavigatorView _form;

        /// <summary>
        /// LogTool.UpdateTestName runs before Begin, which receives the given test name.
        /// </summary>
        public NavigatorViewTest(string testName)
        {
            LogTool.UpdateTestName();
            LogTool.Begin(testName, true, -1);
        }
        public bool Opened
        {
            get
            {
                try
                {
                    var form = TestingUtils.GetOpenForm(typeof(NavigatorView));
                    if (form == null)
                        return false;
                    _form = form as NavigatorView;
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception(
                        "Экземпляр класса \"" + typeof(NavigatorView).Name + "\" не найден!",
                        ex);
                }
            }
        }

        public UltraTree MainTree => _form.MainTreeQA;
        

        public void Close()
        {
            try
            {
                // Busy-waits, with no pause or timeout, until the view is no longer fogged. A view
                // that stays fogged keeps Close in this loop.
                while (_form.ViewContext.IsFogged)
                {
                }

                // Unregistered from TestingForms by handle and type before the close; error forms
                // are checked after it.
                TestingForms.Remove(new StructForm(_form.Handle, _form.GetType()));

                ProcessUtils.SendProcessInfo("Закрываем форму \"" + _form.Text + "\".");

                TestingUtils.SynchronizeClose(_form);
                
                TestingUtils.FindErrorForm();
            }
            catch (Exception ex)
            {
                throw new Exception("Возникло исключение во время закрытия формы \"" + typeof(NavigatorView).Name + "\"", ex);
            }
        }
    }
}
