/*
 * Range chooser filled from a ListBoxItem array, with a settable SelectedItem and a Changed event.
 */
using CYMENEX.DataAccess.Wizard.Presenters;
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseExcelFileDataRangePageView
    {
        ListBoxItem SelectedItem { get; set; }
        void Initialize(ListBoxItem[] items);
        event EventHandler Changed;
    }
}
