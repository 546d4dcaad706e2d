/*
 * Drives a two-pane dictionary form whose left and right host containers each hold a nested
 * document list, and performs create, copy, delete, print and merge actions through the UI. Opened
 * finds the form, stores it in _form and waits for both panes to leave their fogged state. Every
 * other member reads _form, so Opened must succeed first. Each action picks a random document on
 * the left, waits for the right pane to clear, and usually picks a random document there too. It
 * then clicks a toolbar tool of the right list and handles the editor or dialog that follows. The
 * two wait methods poll a pane and answer interfering dialogs while they wait.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Allabex.Core.Multithreading.SynchronizationContexts;
using Allabex.Core.Testing.Data;
using Allabex.Core.Testing.Tools;
using Allabex.Core.WinViews.Abstract.ButtonCollection;
using Allabex.Core.WinViews.Abstract.WinHostContainer;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Forms;
using Allabex.Core.WinViews.UI;
using Allabex.Smeta.WinViews.UI;

namespace Allabex.Smeta.Testing.WinViews
{
    public class CompositeDictionaryViewUITest
    {
        public bool Opened
        {
            get
            {
                // Any exception during the lookup or the waits makes Opened return false instead
                // of propagating.
                try
                {
                    Form form = TestingUtils.Opened(typeof(CompositeDictionaryViewUI));
                    if (form != null)
                    {
                        _form = form as CompositeDictionaryViewUI;
                        // Because of &&, the right pane is waited on only after the left pane
                        // clears. A false from either wait leaves Opened false even though _form
                        // is already set.
                        if (WaitHostContainerLeftUnFog() && WaitHostContainerRightUnFog())
                        {
                            if (_form != null)
                            {
                                ProcessUtils.SendProcessInfo("Открыта форма \"" + _form.Text + "\"");
                            }

                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Both container properties read _form directly; before a successful Opened, _form is null
        /// and they throw a NullReferenceException.
        /// </summary>
        public WinHostContainer HostContainerLeft
        {
            get { return _form.HostContainerLeftQa; }
        }

        public WinHostContainer HostContainerRight
        {
            get { return _form.HostContainerRightQa; }
        }

        /// <summary>
        /// Picks a random left document. On the right it clicks "Создать..." (Create...) and closes
        /// the editor without saving, switches the list with "Все учреждения" (all institutions),
        /// then selects a random document. It waits for the right list to clear after each step.
        /// Every step is skipped unless the nested forms are SmetaDocumentListView.
        /// </summary>
        public void GetValue()
        {
            if (HostContainerLeft.NestedForm is SmetaDocumentListView)
            {
                // The left selection result is not checked, so the right-pane steps run even if
                // nothing was selected on the left.
                TestingUtils.SelectRandomDocument2((HostContainerLeft.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                this.WaitHostContainerRightUnFog();
                if (HostContainerRight.NestedForm is SmetaDocumentListView)
                {
                    TestingUtils.Click(
                        TestingUtils.FindTool2(
                            (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                            "Создать..."));
                    DocumentEditViewTest docEditForm = new DocumentEditViewTest();
                    if (docEditForm.Opened)
                    {
                        // The editor is closed unsaved; this path only opens it.
                        docEditForm.Close();
                    }

                    TestingUtils.WaitUnFog((HostContainerRight.NestedForm as SmetaDocumentListView), true);

                    TestingUtils.Click(
                        TestingUtils.FindTool2(
                            (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                            "Все учреждения"));
                    TestingUtils.WaitUnFog((HostContainerRight.NestedForm as SmetaDocumentListView), true);

                    TestingUtils.SelectRandomDocument2((HostContainerRight.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                    TestingUtils.WaitUnFog((HostContainerRight.NestedForm as SmetaDocumentListView), true);
                }
            }
        }

        /// <summary>
        /// Clicks "Создать..." on the right list for the random left selection, lets
        /// TestingUtils.Complete fill the editor, then saves it. If no editor opens, nothing more
        /// happens.
        /// </summary>
        public void Create()
        {
            if (HostContainerLeft.NestedForm is SmetaDocumentListView)
            {
                TestingUtils.SelectRandomDocument2((HostContainerLeft.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                this.WaitHostContainerRightUnFog();
                if (HostContainerRight.NestedForm is SmetaDocumentListView)
                {
                    TestingUtils.Click(
                        TestingUtils.FindTool2(
                            (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                            "Создать..."));
                    DocumentEditViewTest docEditForm = new DocumentEditViewTest();
                    if (docEditForm.Opened)
                    {
                        TestingUtils.Complete(docEditForm);
                        docEditForm.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Works like Create, but a right-pane document must be selected first for "Копировать"
        /// (Copy). When SelectRandomDocument2 returns false, no tool is clicked.
        /// </summary>
        public void Copy()
        {
            if (HostContainerLeft.NestedForm is SmetaDocumentListView)
            {
                TestingUtils.SelectRandomDocument2((HostContainerLeft.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                this.WaitHostContainerRightUnFog();
                if (HostContainerRight.NestedForm is SmetaDocumentListView)
                {
                    if (TestingUtils.SelectRandomDocument2(
                        (HostContainerRight.NestedForm as SmetaDocumentListView).Grid.UltraGrid))
                    {
                        TestingUtils.Click(
                            TestingUtils.FindTool2(
                                (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                                "Копировать"));
                        DocumentEditViewTest docEditForm = new DocumentEditViewTest();
                        if (docEditForm.Opened)
                        {
                            TestingUtils.Complete(docEditForm);
                            docEditForm.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clicks "Удалить" (Delete) on a selected right-pane document, then probes in turn for up
        /// to two dialogs.
        /// </summary>
        public void Delete()
        {
            if (HostContainerLeft.NestedForm is SmetaDocumentListView)
            {
                TestingUtils.SelectRandomDocument2((HostContainerLeft.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                this.WaitHostContainerRightUnFog();
                if (HostContainerRight.NestedForm is SmetaDocumentListView)
                {
                    if (TestingUtils.SelectRandomDocument2(
                        (HostContainerRight.NestedForm as SmetaDocumentListView).Grid.UltraGrid))
                    {
                        TestingUtils.Click(
                            TestingUtils.FindTool2(
                                (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                                "Удалить"));

                        // The first dialog, if one opened, is answered Yes.
                        AnyFormTest dialog = new AnyFormTest();
                        {
                            if (dialog.Opened)
                            {
                                dialog.Close(AnyFormTest.ChooseButtonsTest.Yes);
                            }
                        }
                        // A fresh probe catches a second dialog and clicks every No, OK or Cancel
                        // button on it.
                        dialog = new AnyFormTest();
                        {
                            if (dialog.Opened)
                            {
                                dialog.Close(AnyFormTest.ChooseButtonsTest.NoOrOkOrCancel);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints the right list with "Печать списка" (Print list) once a document is selected,
        /// then calls TestingUtils.KillExcelProcess.
        /// </summary>
        public void Print()
        {
            if (HostContainerLeft.NestedForm is SmetaDocumentListView)
            {
                TestingUtils.SelectRandomDocument2((HostContainerLeft.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                this.WaitHostContainerRightUnFog();
                if (HostContainerRight.NestedForm is SmetaDocumentListView)
                {
                    if (TestingUtils.SelectRandomDocument2(
                        (HostContainerRight.NestedForm as SmetaDocumentListView).Grid.UltraGrid))
                    {
                        TestingUtils.Click(
                            TestingUtils.FindTool2(
                                (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                                "Печать списка"));
                        TestingUtils.KillExcelProcess();
                    }
                }
            }
        }

        public void Merge()
        {
            if (HostContainerLeft.NestedForm is SmetaDocumentListView)
            {
                TestingUtils.SelectRandomDocument2((HostContainerLeft.NestedForm as SmetaDocumentListView).Grid.UltraGrid);
                this.WaitHostContainerRightUnFog();
                if (HostContainerRight.NestedForm is SmetaDocumentListView)
                {
                    // Through short-circuiting, SelectDocuments with arguments 0 and 2 runs only
                    // after a random document was selected. It must then return at least one
                    // document for the merge to go ahead.
                    if (TestingUtils.SelectRandomDocument2(
                            (HostContainerRight.NestedForm as SmetaDocumentListView).Grid.UltraGrid)
                        && TestingUtils.SelectDocuments(
                            (HostContainerRight.NestedForm as SmetaDocumentListView), 0, 2).Count() > 0)
                    {
                        // The tool is looked up by a pipe-joined caption: "Связь с оперативными
                        // данными" (link with operational data) and "Слияние записей" (merge
                        // records).
                        TestingUtils.Click(
                            TestingUtils.FindTool2(
                                (HostContainerRight.NestedForm as SmetaDocumentListView).UltraToolbarsManager,
                                "Связь с оперативными данными|Слияние записей"));
                        FormSelectTest choose = new FormSelectTest();
                        if (choose.Opened)
                        {
                            // OK is clicked only when it is both visible and enabled; otherwise
                            // the selection form is left open and no dialog is probed.
                            if (choose.ButtonOk.Visible)
                            {
                                if (choose.ButtonOk.Enabled)
                                {
                                    TestingUtils.Clicking(choose.ButtonOk);
                                    // Any dialog that follows gets each of its No, OK or Cancel
                                    // buttons clicked.
                                    AnyFormTest dialog = new AnyFormTest();
                                    {
                                        if (dialog.Opened)
                                        {
                                            dialog.Close(AnyFormTest.ChooseButtonsTest.NoOrOkOrCancel);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// These button properties read _form directly and, like the container properties, throw
        /// when _form is null.
        /// </summary>
        public UltraButton ubCancel
        {
            get { return _form.ubCancelQa; }
        }

        public UltraButton ubOKQa
        {
            get { return _form.ubOKQa; }
        }

        /// <summary>
        /// Polls until the left pane is no longer fogged and then returns true. It returns false if
        /// the form is disposed, if an HTML form turns up, or when the poll budget runs out. Choice
        /// dialogs met along the way are answered.
        /// </summary>
        public bool WaitHostContainerLeftUnFog()
        {
            int poll = 150;
            for (;;)
            {
                TestingUtils.FindErrorForm();
                bool disposed = false;
                // IsDisposed is read on the UI thread through Synchronize. A disposed form breaks
                // the loop, which ends in the final return false.
                TestingUtils.Synchronize(new SendOrPostCallback((_) => { disposed = _form.IsDisposed; }), null);
                if (disposed)
                {
                    break;
                }

                // The form from GetOpenForm(0) is the one inspected. If it is an HTML form, it is
                // closed and the loop breaks, so the wait returns false.
                Form anyForm = TestingUtils.GetOpenForm(0);
                if (anyForm is HtmlForm)
                {
                    TestingUtils.SynchronizeClose(anyForm as HtmlForm);
                    break;
                }

                if (anyForm is ChooseForm)
                {
                    TestingUtils.Synchronize(new SendOrPostCallback(_ =>
                        {
                            ChooseForm chooseForm = anyForm as ChooseForm;
                            // A choice dialog whose message mentions a running background command
                            // ("Выполняется фоновая команда") is answered with "Да" (Yes). Any
                            // other choice dialog gets each "Нет" (No) or "ОК" button clicked at
                            // its centre. All of this happens inside Synchronize.
                            if (chooseForm != null && chooseForm.Message.Contains("Выполняется фоновая команда"))
                            {
                                foreach (object o in (anyForm as ChooseForm).Panelbutton.Controls)
                                {
                                    if (o is Button)
                                    {
                                        if ((o as Button).Text == "Да")
                                        {
                                            Point pnt = (o as Button).PointToScreen(new Point(0, 0));
                                            pnt.X += (o as Button).Width / 2;
                                            pnt.Y += (o as Button).Height / 2;
                                            TestingUtils.MouseClick(pnt, MouseButtons.Left, false);
                                        }
                                    }
                                }
                            }
                            else if (chooseForm != null)
                            {
                                foreach (object o in (anyForm as ChooseForm).Panelbutton.Controls)
                                {
                                    if (o is Button && ((o as Button).Text == "Нет" || (o as Button).Text == "ОК"))
                                    {
                                        Button button = o as Button;
                                        if (button != null)
                                        {
                                            Point pnt = button.PointToScreen(new Point(0, 0));
                                            pnt.X += button.Width / 2;
                                            pnt.Y += button.Height / 2;
                                            TestingUtils.MouseClick(pnt, MouseButtons.Left, false);
                                        }
                                    }
                                }
                            }
                        }
                    ), null);
                }

                // The fog state is checked after any dialog handling in the same pass; a cleared
                // pane means success.
                if (!_form.HostContainerLeftQa.IsFogged)
                {
                    return true;
                }

                WinHostContainer hst = _form.HostContainerLeftQa;
                if (hst != null)
                {
                    try
                    {
                        // A visible "Повторить" (Retry) button closes the whole form through
                        // SynchronizeClose. Exceptions thrown while scanning the buttons are
                        // ignored.
                        for (int i = 0; i < hst.Buttons.Count; i++)
                        {
                            if (hst.Buttons[i].Visible && hst.Buttons[i].Text == "Повторить")
                            {
                                TestingUtils.FindErrorForm();
                                TestingUtils.SynchronizeClose(_form);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }

                // poll starts at 150, and each of the 150 decrements is followed by a 200 ms
                // sleep. The 151st pass returns false, so the wait gives up after about 30 seconds
                // plus the time the checks take.
                if (poll > 0)
                {
                    poll--;
                }
                else
                {
                    return false;
                }

                Thread.Sleep(200);
            }

            // Reached only through the break statements above.
            return false;
        }

        /// <summary>
        /// Mirrors WaitHostContainerLeftUnFog for the right pane, with the same 150-poll, 200 ms
        /// budget and the same false results for disposal, an HTML form or timeout. Opened and
        /// every action call it after changing the left selection.
        /// </summary>
        public bool WaitHostContainerRightUnFog()
        {
            int poll = 150;
            for (;;)
            {
                TestingUtils.FindErrorForm();
                bool disposed = false;
                TestingUtils.Synchronize(new SendOrPostCallback((_) => { disposed = _form.IsDisposed; }), null);
                if (disposed)
                {
                    break;
                }

                Form anyForm = TestingUtils.GetOpenForm(0);
                if (anyForm is HtmlForm)
                {
                    TestingUtils.SynchronizeClose(anyForm as HtmlForm);
                    break;
                }

                if (anyForm is ChooseForm)
                {
                    TestingUtils.Synchronize(new SendOrPostCallback(_ =>
                        {
                            ChooseForm chooseForm = anyForm as ChooseForm;
                            // Uses the same answering rule as the left-pane wait: "Да" for a
                            // background-command message, otherwise every "Нет" or "ОК" button.
                            if (chooseForm != null && chooseForm.Message.Contains("Выполняется фоновая команда"))
                            {
                                foreach (object o in (anyForm as ChooseForm).Panelbutton.Controls)
                                {
                                    if (o is Button)
                                    {
                                        if ((o as Button).Text == "Да")
                                        {
                                            Point pnt = (o as Button).PointToScreen(new Point(0, 0));
                                            pnt.X += (o as Button).Width / 2;
                                            pnt.Y += (o as Button).Height / 2;
                                            TestingUtils.MouseClick(pnt, MouseButtons.Left, false);
                                        }
                                    }
                                }
                            }
                            else if (chooseForm != null)
                            {
                                foreach (object o in (anyForm as ChooseForm).Panelbutton.Controls)
                                {
                                    if (o is Button && ((o as Button).Text == "Нет" || (o as Button).Text == "ОК"))
                                    {
                                        Button button = o as Button;
                                        if (button != null)
                                        {
                                            Point pnt = button.PointToScreen(new Point(0, 0));
                                            pnt.X += button.Width / 2;
                                            pnt.Y += button.Height / 2;
                                            TestingUtils.MouseClick(pnt, MouseButtons.Left, false);
                                        }
                                    }
                                }
                            }
                        }
                    ), null);
                }

                // Here, only the right pane's fog state decides success.
                if (!_form.HostContainerRightQa.IsFogged)
                {
                    return true;
                }

                WinHostContainer hst = _form.HostContainerRightQa;
                if (hst != null)
                {
                    try
                    {
                        // A visible Retry button on the right pane also closes the whole form, not
                        // just the pane.
                        for (int i = 0; i < hst.Buttons.Count; i++)
                        {
                            if (hst.Buttons[i].Visible && hst.Buttons[i].Text == "Повторить")
                            {
                                TestingUtils.FindErrorForm();
                                TestingUtils.SynchronizeClose(_form);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }

                if (poll > 0)
                {
                    poll--;
                }
                else
                {
                    return false;
                }

                Thread.Sleep(200);
            }

            return false;
        }

        /// <summary>
        /// Fixed 500 ms pauses surround TestingUtils.WaitUnFog on the whole form.
        /// </summary>
        public void WaitUnFog()
        {
            Thread.Sleep(500);
            TestingUtils.WaitUnFog(_form, true);
            Thread.Sleep(500);
        }

        /// <summary>
        /// Sends the form caption through ProcessUtils.SendProcessInfo, then closes the form with
        /// SynchronizeClose.
        /// </summary>
        public void Close()
        {
            ProcessUtils.SendProcessInfo("Закрываем форму \"" + _form.Text + "\".");
            TestingUtils.SynchronizeClose(_form);
        }

        /// <summary>
        /// Set by Opened; every other member dereferences it without a null check.
        /// </summary>
        private CompositeDictionaryViewUI _form;
    }
}
