/*
 * EF context chooser with a settable ContextName, BrowseForAssembly and ContextNameChanged events
 * that each carry their own argument type, a parameterless Initialize, and RefreshContextList,
 * which takes IContainerInfo entries.
 */
using CYMENEX.Entity.Model;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseEFContextPageView
    {
        string ContextName { get; set; }

        event EventHandler<BrowseForAssemblyEventArgs> BrowseForAssembly;
        event EventHandler<ContextNameChangedEventArgs> ContextNameChanged;
        void RefreshContextList(IEnumerable<IContainerInfo> enumerable);
        void Initialize();
    }
}
