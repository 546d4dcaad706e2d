/*
 * Declares a view that adds only a CloseViewUI event, carrying plain EventArgs, to IView.
 */
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{
    public interface ISvodShowExportProtocolView : IView
    {
        event ViewEventHandler<ISvodShowExportProtocolView, System.EventArgs> CloseViewUI;
    }
}
