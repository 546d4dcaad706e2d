/*
 * Target behavior of a view. Accept takes the typed file name string and returns result info. The
 * interface also holds the navigation controller, the selected items, a free-form context object,
 * the result item strings, context menu handling and an Accepted event.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Items.Old;
using CYMENEX.Dialogs.Core.Navigation.Old;

namespace CYMENEX.Dialogs.Core.View.Behaviors.Old
{
    internal interface IViewTargetBehavior
    {
        AcceptResultInfo Accept(string fileNameString);
        INavigationController NavigationController { get; set; }
        IEnumerable<IShellObject> SelectedItems { get; set; }
        event EventHandler<AcceptEventArgs> Accepted;
        object Context { get; set; }
        IEnumerable<string> ResultItems { get; }
        IContextMenuBehavior ContextMenuBehavior { get; }
    }
}
