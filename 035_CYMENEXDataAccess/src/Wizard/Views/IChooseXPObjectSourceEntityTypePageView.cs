/*
 * Entity type chooser whose Initialize takes a non-generic IEnumerable, so its items are untyped,
 * while EntityType is a System.Type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseXPObjectSourceEntityTypePageView
    {
        Type EntityType { get; set; }
        void Initialize(IEnumerable entityTypes);
    }
}
