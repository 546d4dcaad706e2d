/*
 * Single UseDefaultDataLayer switch with a Changed event.
 */
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseXPObjectSourceConnectionTypePageView
    {
        bool UseDefaultDataLayer { get; set; }
        event EventHandler Changed;
    }
}
