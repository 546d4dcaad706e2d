/*
 * Constructor chooser filled with ConstructorViewInfo entries and a showAll switch; the settable
 * Result holds the choice and Changed signals edits.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseObjectConstructorPageView
    {
        ConstructorViewInfo Result { get; set; }
        bool ShowAll { get; }
        void Initialize(IEnumerable<ConstructorViewInfo> items, bool showAll);
        event EventHandler Changed;
    }
}
