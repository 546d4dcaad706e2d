/*
 * Single settable SchemaOnly switch with a Changed event.
 */
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseObjectBindingModePageView
    {
        bool SchemaOnly { get; set; }
        event EventHandler Changed;
    }
}
