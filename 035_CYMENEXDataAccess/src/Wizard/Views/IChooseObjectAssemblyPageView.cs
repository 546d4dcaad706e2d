/*
 * Assembly chooser where Initialize takes no arguments, while SetData supplies AssemblyViewInfo
 * entries and a showAll switch; ShowAll, SelectedItem and Changed report back.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseObjectAssemblyPageView
    {
        bool ShowAll { get; }
        void Initialize();
        void SetData(IEnumerable<AssemblyViewInfo> items, bool showAll);
        AssemblyViewInfo SelectedItem { get; set; }
        event EventHandler Changed;
    }
}
