/*
 * Wraps a WinForms control so a view adapter can work with it. The constructor stores the control,
 * lets the subclass configure it, then hooks the control's Disposed event. Handlers for
 * QueryService and Disposed are kept in one EventHandlerList, keyed by two static objects. A
 * service is requested by raising QueryService with the wanted type and reading the ResponseObject
 * a handler sets. Teardown runs when the control is disposed (unsubscribe and restore state) or
 * when Dispose is called, which also disposes the handler list and clears Control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.Controllers;

namespace CYMENEX.XtraDialogs.Adapters
{
    public abstract class BaseAdapter<TControl> : IBaseViewAdapter, IDisposable where TControl : Control
    {
        private static readonly object queryServiceEventKey = new object();
        private static readonly object disposedEventKey = new object();
        private bool disposedValue;

        /// <summary>
        /// InitializeControl runs before SubscribeEvents, and both are virtual calls made from this
        /// constructor, so subclass overrides run before the subclass constructor body.
        /// </summary>
        protected BaseAdapter(TControl control)
        {
            Control = control;
            InitializeControl();
            SubscribeEvents();
        }

        public TControl Control { get; private set; }

        protected EventHandlerList Events = new EventHandlerList();
        protected abstract void InitializeControl();

        protected virtual void SubscribeEvents()
        {
            Control.Disposed += Control_Disposed;
        }

        protected virtual void UnsubscribeEvents()
        {
            Control.Disposed -= Control_Disposed;
        }

        /// <summary>
        /// Disposing the wrapped control undoes the adapter's hooks and state but does not dispose
        /// the adapter itself, so Events is only released by Dispose.
        /// </summary>
        private void Control_Disposed(object sender, EventArgs e)
        {
            UnsubscribeEvents();
            RestoreControlState();
        }

        protected virtual void RestoreControlState() { }

        public event EventHandler<QueryObjectEventArgs> QueryService
        {
            add { Events.AddHandler(queryServiceEventKey, value); }
            remove { Events.RemoveHandler(queryServiceEventKey, value); }
        }

        public event EventHandler Disposed
        {
            add { Events.AddHandler(disposedEventKey, value); }
            remove { Events.RemoveHandler(disposedEventKey, value); }
        }

        protected object OnQueryService(Type serviceType)
        {
            var args = new QueryObjectEventArgs(serviceType);
            RaiseQueryService(args);
            return args.ResponseObject;
        }

        protected TService OnQueryService<TService>() where TService : class
        {
            return OnQueryService(typeof(TService)) as TService;
        }

        protected void RaiseQueryService(QueryObjectEventArgs args)
        {
            RaiseQueryObjectCore(queryServiceEventKey, args);
        }

        /// <summary>
        /// Returns null when nothing is subscribed; otherwise it returns the ResponseObject left by
        /// the handlers. RaiseQueryService ignores this return value, so callers read args instead.
        /// </summary>
        private object RaiseQueryObjectCore(object eventKey, QueryObjectEventArgs args)
        {
            EventHandler<QueryObjectEventArgs> handler = Events[eventKey] as EventHandler<QueryObjectEventArgs>;
            if (handler != null)
            {
                handler(this, args);
                return args.ResponseObject;
            }
            return null;
        }

        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // The handler is fetched before DisposeCore because DisposeCore disposes Events.
                // disposedValue is set before the handler is raised, so a nested Dispose call does
                // nothing.
                EventHandler handler = Events[disposedEventKey] as EventHandler;
                if (disposing)
                {
                    DisposeCore();
                }
                disposedValue = true;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeCore()
        {
            UnsubscribeEvents();
            RestoreControlState();
            Events.Dispose();
            Control = null;
        }
    }
}
