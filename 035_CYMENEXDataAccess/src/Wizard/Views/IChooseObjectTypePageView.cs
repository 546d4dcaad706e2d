/*
 * Type chooser filled with TypeViewInfo entries and a showAll switch; SelectedItem holds the
 * choice and Changed signals edits.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseObjectTypePageView
    {
        TypeViewInfo SelectedItem { get; set; }
        bool ShowAll { get; }
        void Initialize(IEnumerable<TypeViewInfo> items, bool showAll);
        event EventHandler Changed;
    }
}
