/*
 * Starts a task for a function or an action with a state object and a cancellation token. Creation
 * options default to None, and the call returns Task or Task<TResult>.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Services
{
    public interface ITaskFactoryService
    {
        Task<TResult> StartNew<TResult>(Func<object, TResult> func, object state, CancellationToken token, TaskCreationOptions options = TaskCreationOptions.None);

        Task StartNew(Action<object> action, object state, CancellationToken token, TaskCreationOptions options = TaskCreationOptions.None);
    }
}
