/*
 * Wraps an open DictionaryView for tests. Opened locates and stores the form; the other members
 * wait on it, close it, or expose its grid and OK button, so Opened must return true first.
 */
using Infragistics.Win.Misc;
using Allabex.Core.Multithreading.SynchronizationContexts;
using Allabex.Core.Testing.Data;
using Allabex.Core.Testing.Tools;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Forms;
using Allabex.Core.WinViews.UI;
using System;
using System.Threading;
using System.Windows.Forms;

namespace Allabex.Smeta.Testing.WinViews
{
    public class DictionaryViewTest
    {
        public bool Opened
        {
            get
            {
                try
                {
                    Form form = TestingUtils.Opened(typeof(DictionaryView));
                    // Returns true whenever a form is found, even if the cast to DictionaryView
                    // gives null. The message is sent only when the cast succeeds.
                    if (form != null)
                    {
                        _form = form as DictionaryView;
                        if (_form != null)
                        {
                            ProcessUtils.SendProcessInfo("Открыта форма \"" + _form.Text + "\"");
                        }
                        return true;
                    }
                }
                catch(Exception ex)
                {
                    return false;
                }

                return false;
            }
        }
        
        /// <summary>
        /// 500 ms pauses surround TestingUtils.WaitUnFog on the stored form.
        /// </summary>
        public void WaitUnFog()
        {
            Thread.Sleep(500);
            TestingUtils.WaitUnFog(_form, true);
            Thread.Sleep(500);
        }

        public void Close()
        {
            ProcessUtils.SendProcessInfo("Закрываем форму \"" + _form.Text + "\".");
            TestingUtils.SynchronizeClose(_form);
        }

        public KSCtrlGrid2 Grid
        {
            get { return _form.TestingGrid; }
        }



        public UltraButton UbOk
        {
            get { return _form.ButtonOK; }
        }


        /// <summary>
        /// Null until Opened finds a form.
        /// </summary>
        private DictionaryView _form;

    }
}
