/*
 * Runs image calculations through the view model's ISystemTaskFactoryService, with every task
 * started sharing one cancellation token. CancelTasks cancels and drops that token, and the next
 * task created gets a fresh one. Dispose cancels once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using CYMENEX.Dialogs.Core.Base;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    internal sealed class ViewModelImagesCalculationManager : IDisposable
    {
        private readonly BaseItemsViewModel viewModel;

        private CancellationTokenSource cts;
        private bool disposedValue;

        public ViewModelImagesCalculationManager(BaseItemsViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public Task<IImageEntry> CreateImageCalculationTask(Func<object, IImageEntry> calcFunction, object state)
        {
            // The source is created lazily, so tasks started after CancelTasks get an uncancelled
            // token.
            if (cts == null)
            {
                cts = new CancellationTokenSource();
            }

            return this.viewModel.GetService<ISystemTaskFactoryService>().StartNew(calcFunction, state, cts.Token, TaskCreationOptions.None);
        }

        public void CancelTasks()
        {
            // With the null checks, calling this before any task was created does nothing.
            cts?.Cancel();
            cts?.Dispose();
            cts = null;
        }

        public void Dispose()
        {
            if (!disposedValue)
            {
                this.CancelTasks();

                disposedValue = true;
            }

            GC.SuppressFinalize(this);
        }
    }
}
