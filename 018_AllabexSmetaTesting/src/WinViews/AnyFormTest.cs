/*
 * Wraps whichever generic dialog is open (an HTML view, a choice box or an exception message box)
 * so that a test can detect it, read it and dismiss it. Opened finds the form, registers it and
 * keeps it in _form. GetHtmlText and Close act only on that stored form, so Opened must have
 * returned true before they do anything useful. Close picks how to dismiss the form from its
 * runtime type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Allabex.Core.Multithreading.SynchronizationContexts;
using Allabex.Core.Testing.Tools;
using Allabex.Core.WinViews.Forms;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;

namespace Allabex.Smeta.Testing.WinViews
{
    public class AnyFormTest
    {
        public bool Opened
        {
            get
            {
                // These are the types passed to the lookup; a null result means no matching
                // dialog, and Opened returns false.
                List<Type> types = new List<Type>();
                types.Add(typeof(HtmlForm));
                types.Add(typeof(ChooseForm));
                types.Add(typeof(ExceptionMessageBoxForm));
                Form form = TestingUtils.GetOpenForms(types);
                if (form == null)
                {
                    return false;
                }
                // Registration of the handle and type runs synchronously on the main UI thread;
                // any exception it throws is ignored, so Opened still returns true.
                MainThreadSynchronizationContext.Send(new SendOrPostCallback((_) =>
                {
                    try
                    {
                        Core.Testing.Data.UI.Tools.Properties.TestingForms.Add(
                            new Core.Testing.Data.UI.Tools.Properties.StructForm((IntPtr) form.Handle, form.GetType()));
                    }
                    catch (Exception e)
                    {
                    }
                }), null);
                // _form is assigned only after a match, so a call that returns false leaves the
                // previously found form in place.
                _form = form;
                return true;
            }
        }

        /// <summary>
        /// Reads the stored HtmlForm's browser testing file inside TestingUtils.Synchronize; for
        /// any other form, or none, the result stays an empty string.
        /// </summary>
        public string GetHtmlText()
        {
            string result = string.Empty;
            TestingUtils.Synchronize(new SendOrPostCallback((_) =>
            {
                HtmlForm form = _form as HtmlForm;
                if (form != null)
                {
                    result = TestingUtils.ReadHtmlText(
                        form.HtmlBrowser.TestingFileName);
                }
            }), null);
            return result;
        }


        /// <summary>
        /// Maps the answer to one or more button captions and clicks every button in the panel
        /// whose text is in that list, so OkOrCancel clicks each of the OK and Cancel buttons that
        /// exist. It does nothing unless the stored form is a ChooseForm.
        /// </summary>
        private void ChooseFormButtonClick(ChooseButtonsTest button)
        {
            if (!(_form is ChooseForm))
            {
                return;
            }

            ChooseForm chooseForm = _form as ChooseForm;
            List<string> listbuttons = new List<string>();
            switch (button)
            {
                    case ChooseButtonsTest.Yes:
                    listbuttons.Add("Да");
                    break;
                case ChooseButtonsTest.No:
                    listbuttons.Add("Нет");
                    break;
                case ChooseButtonsTest.Cancel:
                    listbuttons.Add("Отмена");
                    break;
                case ChooseButtonsTest.OkOrYes:
                    listbuttons.Add("ОК");
                    listbuttons.Add("Да");
                    break;
                case ChooseButtonsTest.OkOrNo:
                    listbuttons.Add("ОК");
                    listbuttons.Add("Нет");
                    break;
                case ChooseButtonsTest.OkOrCancel:
                    listbuttons.Add("ОК");
                    listbuttons.Add("Отмена");
                    break;
                case ChooseButtonsTest.Ok:
                    listbuttons.Add("ОК");
                    break;
                case ChooseButtonsTest.NoOrOkOrCancel:
                    listbuttons.Add("Нет");
                    listbuttons.Add("ОК");
                    listbuttons.Add("Отмена");
                    break;
                // Values outside the named members fall back to the cancel caption.
                default:
                    listbuttons.Add("Отмена");
                    break;
            }

            MainThreadSynchronizationContext.Send(new SendOrPostCallback((_) =>
            {
                foreach (object bx in chooseForm.Panelbutton.Controls)
                {
                    if (bx is Button)
                    {
                        if (listbuttons.Contains((bx as Button).Text))
                        {
                            // Clicks the button's centre in screen coordinates: a button whose
                            // top-left corner maps to (100, 200) and that measures 80 by 24 is
                            // clicked at (140, 212).
                            Point pnt = (bx as Button).PointToScreen(new Point(0, 0));
                            pnt.X += (bx as Button).Width / 2;
                            pnt.Y += (bx as Button).Height / 2;
                            TestingUtils.MouseClick(pnt, MouseButtons.Left, false);
                        }
                    }
                }
            }), null);
        }

        /// <summary>
        /// After the type-specific dismissal, a 300 ms pause comes before a final
        /// TestingUtils.FindErrorForm call. With no stored form, only that pause and check run.
        /// </summary>
        public void Close(ChooseButtonsTest button)
        {
            if ((_form is ExceptionMessageBoxForm))
            {
                TestingUtils.FindErrorForm();
            }

            if (_form is HtmlForm)
            {
                TestingUtils.SynchronizeClose(_form);
            }

            if (_form is ChooseForm)
            {
                ChooseFormButtonClick(button);
            }

            Thread.Sleep(300);
            TestingUtils.FindErrorForm();
        }

        public enum ChooseButtonsTest
        {
            Yes,
            No,
            Cancel,
            Ok,
            OkOrYes,
            OkOrNo,
            OkOrCancel,
            NoOrOkOrCancel
        }
        private System.Windows.Forms.Form _form;
    }
}
