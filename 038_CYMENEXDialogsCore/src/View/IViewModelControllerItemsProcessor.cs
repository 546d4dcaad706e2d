/*
 * Handles the accept step: Process takes the source, the typed name and the selected items and
 * returns a result. Events named BeforeProcess and Processed, plus service and window provider
 * properties, go with it.
 */
using System;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.View
{
    public interface IViewModelControllerItemsProcessor
    {
        ProcessResultInfo Process(AcceptSource source, string fileNameString, ShellItem[] selectedItems);

        IServiceProvider ServiceProvider { get; set; }

        IWindowPresenterProvider WindowPresenterProvider { get; set; }

        event EventHandler BeforeProcess;

        event EventHandler<ViewModelItemsProcessorProcessedEventArgs> Processed;
    }
}
