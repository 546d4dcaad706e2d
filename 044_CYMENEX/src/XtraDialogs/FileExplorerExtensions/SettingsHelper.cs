/*
 * Resolves tri-state settings into the concrete values the view model and controls need.
 */
using CYMENEX.Dialogs.ContextMenu;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Operations;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.Img;
using CYMENEX.Utils;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    internal static class SettingsHelper
    {
        /// <summary>
        /// True maps to true and False maps to false. Default, and any value outside the enum's
        /// named members, maps to null.
        /// </summary>
        public static bool? DefaultBooleanToNullableBoolean(DefaultBoolean value)
        {
            switch (value)
            {
                case DefaultBoolean.True:
                    return true;
                case DefaultBoolean.False:
                    return false;
                case DefaultBoolean.Default:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only OuterView stays OuterView. InnerView, Default and any other value all resolve to
        /// InnerView.
        /// </summary>
        public static ViewModeBehavior GetActualViewModeBehavior(ViewModeBehavior behavior)
        {
            switch (behavior)
            {
                case ViewModeBehavior.InnerView:
                    return ViewModeBehavior.InnerView;
                case ViewModeBehavior.OuterView:
                    return ViewModeBehavior.OuterView;
                default:
                    return ViewModeBehavior.InnerView;
            }
        }

    }
}
