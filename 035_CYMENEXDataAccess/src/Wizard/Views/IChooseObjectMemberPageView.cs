/*
 * Member chooser over ObjectMember entries; Initialize also takes a staticType switch besides
 * showAll, and Result holds the chosen member.
 */
using CYMENEX.DataAccess.ObjectBinding;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseObjectMemberPageView
    {
        ObjectMember Result { get; set; }
        bool ShowAll { get; }
        void Initialize(IEnumerable<ObjectMember> items, bool staticType, bool showAll);
        event EventHandler Changed;
    }
}
