/*
 * Implements IViewState with four settable properties, VisibleFields, ButtonShowProv, ShowMode and
 * Title, each null or false until assigned.
 */
namespace Allabex.Smeta.Views.ViewStates
{
    using System.Collections.Generic;
    using Allabex.Core.Views.ViewStates;

    public class GridDocListViewState : IViewState
    {
        public Dictionary<string, string> VisibleFields { get; set; }

        public bool ButtonShowProv { get; set; }

        public string ShowMode { get; set; }

        public string Title { get; set; }
    }
}
