/*
 * Waits for the user to pick an item in a custom filter UI and reports the result through a task.
 * Show puts the view model in the provider's template container Tag, subscribes to ItemSelected,
 * and hands back the service itself as the IDisposable token. A selection completes the task with
 * true, while disposing unhooks the handler and cancels any task still pending. Both fields are
 * cleared once used, so the task completes or cancels only once.
 */
using CYMENEX.Utils.Filtering.Internal;
using System;
using System.Threading.Tasks;

namespace CYMENEX.XtraEditors.Filtering.Internal
{
    public sealed class CustomUIFilterDialogService : ICustomUIFilterDialogService, IDisposable
    {
        TaskCompletionSource<bool> completionSource;
        ICustomUIFiltersTemplateSelectorContainer selector;

        Task<bool> ICustomUIFilterDialogService.Show(object uiProvider, ICustomUIFilterDialogViewModel viewModel, out IDisposable cancelationToken)
        {
            cancelationToken = this as IDisposable;
            completionSource = new TaskCompletionSource<bool>();
            StartWaitingForCompletion(uiProvider, viewModel);
            return completionSource.Task;
        }

        void IDisposable.Dispose()
        {
            EndWaitingForCompletion();
            SetCancel();
            GC.SuppressFinalize(this);
        }
        void StartWaitingForCompletion(object uiProvider, ICustomUIFilterDialogViewModel viewModel)
        {
            // A null provider subscribes nothing, so only Dispose can end the task; a provider of
            // another type throws InvalidCastException.
            selector = (ICustomUIFiltersTemplateSelectorContainer)uiProvider;
            if (selector != null)
            {
                selector.ItemSelected += selector_ItemSelected;
                selector.TemplateContainer.Tag = viewModel;
            }
        }
        void EndWaitingForCompletion()
        {
            if (selector != null)
            {
                selector.TemplateContainer.Tag = null;
                selector.ItemSelected -= selector_ItemSelected;
                selector = null;
            }
        }
        void selector_ItemSelected(object sender, EventArgs e)
        {
            EndWaitingForCompletion();
            SetComplete();
        }
        void SetComplete()
        {
            TaskCompletionSource<bool> source = completionSource;
            completionSource = null;
            if (source != null)
                source.SetResult(true);
        }
        void SetCancel()
        {
            TaskCompletionSource<bool> source = completionSource;
            completionSource = null;
            if (source != null)
                source.SetCanceled();
        }
    }
}
