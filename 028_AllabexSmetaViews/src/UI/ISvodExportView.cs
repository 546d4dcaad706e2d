/*
 * Declares an export view that raises ExportStart and ProcessBrick, each with its own argument
 * type, and shows its current step.
 */
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Events.EOD;
using Allabex.Core.Views.UI.Abstract;

namespace Allabex.Smeta.Views.UI
{ 
    public interface ISvodExportView : IView
    {
        event ViewEventHandler<ISvodExportView, ExportStartEventArgs> ExportStart;
        event ViewEventHandler<ISvodExportView, ProcessBrickEventArgs> ProcessBrick;

        void ShowCurrentStep();
    }
}
