/*
 * Marshals work onto the synchronization context captured when the service is built. Queue pairs
 * an action with a TaskCompletionSource and posts both through that context, or runs them inline
 * when none was captured. The static Execute callback then completes the returned task. The nested
 * scheduler posts queued tasks to the same context and reports a concurrency level of one, so
 * tasks started with it also run there.
 */
using System;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Data.Helpers;
using System.Threading.Tasks;
using System.Threading;
using System.Security;
using System.Collections.Generic;

namespace CYMENEX.XtraEditors.Filtering.Internal
{
    public sealed class CustomUIFilterDialogDispatcherService : ICustomUIFilterDialogDispatcherService
    {
        /// <summary>
        /// Null when no context could be captured; Queue then runs each action synchronously on the
        /// caller's thread.
        /// </summary>
        readonly SynchronizationContext context;
        readonly CapturedContextTaskScheduler contextTaskScheduler;
        /// <summary>
        /// Cached once so every Post reuses one delegate instead of allocating a new one per call.
        /// </summary>
        readonly SendOrPostCallback executeCallback;

        public CustomUIFilterDialogDispatcherService()
        {
            context = SyncHelper.TryCaptureSynchronizationContext();
            executeCallback = Execute;
            contextTaskScheduler = new CapturedContextTaskScheduler(context);
        }

        Task ICustomUIFilterDialogDispatcherService.Queue(Action action)
        {
            // When no context was captured the action runs on the calling thread.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            if (context != null)
                context.Post(executeCallback, new Tuple<Action, TaskCompletionSource<bool>>(action, tcs));
            else
                Execute(new Tuple<Action, TaskCompletionSource<bool>>(action, tcs));
            return tcs.Task;
        }
        /// <summary>
        /// The state must be the Tuple that Queue builds; a null action still completes the task
        /// with true.
        /// </summary>
        static void Execute(object state)
        {
            Tuple<Action, TaskCompletionSource<bool>> objectWithState = (Tuple<Action, TaskCompletionSource<bool>>)state;
            Action action = objectWithState.Item1;
            try
            {
                if (action != null)
                    action();
            }
            catch (Exception e)
            {
                // The return is required because a TaskCompletionSource completes only once;
                // falling through to SetResult would throw InvalidOperationException.
                objectWithState.Item2.SetException(e);
                return;
            }
            // Runs after the action; if the action throws, the task carries its exception instead.
            objectWithState.Item2.SetResult(true);
        }
        TaskScheduler ICustomUIFilterDialogDispatcherService.TaskScheduler { get { return contextTaskScheduler; } }

        /// <summary>
        /// Tasks passed to it are handed to the captured context rather than the thread pool.
        /// </summary>
        sealed class CapturedContextTaskScheduler : TaskScheduler
        {
            readonly SynchronizationContext context;
            readonly SendOrPostCallback queuedTaskCallback;

            [SecuritySafeCritical]
            public CapturedContextTaskScheduler(SynchronizationContext context)
            {
                this.context = context;
                this.queuedTaskCallback = ExecuteTask;
            }
            public sealed override int MaximumConcurrencyLevel { get { return 1; } }

            [SecurityCritical]
            protected sealed override IEnumerable<Task> GetScheduledTasks()
            {
                return null;
            }

            [SecurityCritical]
            protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                // Inline execution is allowed on whatever thread asks, without checking that it
                // belongs to the context.
                return base.TryExecuteTask(task);
            }

            [SecurityCritical]
            protected sealed override void QueueTask(Task task)
            {
                // Each task is posted separately, and ExecuteTask runs it once the context
                // dispatches the callback.
                context.Post(queuedTaskCallback, task);
            }

            [SecurityCritical]
            void ExecuteTask(object state)
            {
                base.TryExecuteTask((Task)state);
            }
        }
    }
}
