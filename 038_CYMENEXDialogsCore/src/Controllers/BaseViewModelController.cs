/*
 * Ties a view model's lifetime to a controller. The constructor creates the view model through an
 * abstract factory and subscribes to its initialization event, and disposal unsubscribes, disposes
 * and clears it. The generic subclass adds a view adapter and answers the adapter's service
 * queries from the view model. It also routes each view-model initialization to an abstract init
 * or un-init hook, chosen by whether a rows scope is present. Disposal runs managed cleanup first
 * and then the after-dispose hook, at most once.
 */
using System;
using CYMENEX.Dialogs.Core.ViewModel;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public abstract class BaseViewModelController : IDisposable
    {
        protected BaseViewModelController()
        {
            // Runs inside the base constructor, so derived constructor bodies have not run yet.
            // CreateViewModel and SubscribeViewModelEvents overrides must not depend on state
            // those bodies set, including the Adapter of the generic subclass.
            ViewModel = CreateViewModel();
            SubscribeViewModelEvents();
        }

        public BaseViewModel ViewModel { get; private set; }
        protected abstract BaseViewModel CreateViewModel();

        protected virtual void SubscribeViewModelEvents()
        {
            ViewModel.ViewModelInitialized += OnViewModelInitializedInternal;
        }

        protected virtual void UnsubscribeViewModelEvents()
        {
            ViewModel.ViewModelInitialized -= OnViewModelInitializedInternal;
        }

        void OnViewModelInitializedInternal(object sender, EventArgs e)
        {
            OnViewModelInitialized();
        }

        protected virtual void OnViewModelInitialized()
        {

        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// The flag turns repeated calls into no-ops. Managed cleanup runs only when disposing is
        /// true, while AfterDisposeManagedResources runs in both cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    DisposeManagedResources();
                }

                AfterDisposeManagedResources();

                disposedValue = true;
            }
        }

        protected virtual void AfterDisposeManagedResources()
        {
        }

        protected virtual void DisposeManagedResources()
        {
            // Handlers are detached before the view model is disposed and nulled, because
            // UnsubscribeViewModelEvents overrides dereference ViewModel. Overrides that need
            // ViewModel must do their work before calling this base method.
            UnsubscribeViewModelEvents();
            ViewModel.Dispose();
            ViewModel = null;
        }


        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
    
    public abstract class BaseViewModelController<TModel, TViewAdapter> : BaseViewModelController
        where TModel : BaseItemsViewModel
        where TViewAdapter : IBaseViewAdapter
    {
        public BaseViewModelController(TViewAdapter adapter)
        {
            // Assigned only after the base constructor has already created the view model, which
            // is why adapter subscriptions start here and not in the base.
            Adapter = adapter;
            SubscribeAdapterEvents();
        }

        protected TViewAdapter Adapter { get; private set;}

        /// <summary>
        /// Hides the base property with a cast, which holds because CreateViewModel returns the
        /// TModel built by CreateViewModelCore.
        /// </summary>
        public new TModel ViewModel { get { return (TModel)base.ViewModel; } }
        protected override BaseViewModel CreateViewModel()
        {
            return CreateViewModelCore();
        }
        protected abstract TModel CreateViewModelCore();

        protected override void OnViewModelInitialized()
        {
            base.OnViewModelInitialized();
            // A non-null rows scope selects the init hook and a null one selects the un-init hook,
            // so each initialization event ends in exactly one of them.
            if (ViewModel.ViewModelRowsScope != null)
                InitAfterUpdateViewModel();
            else
                UnInitAfterUpdateViewModel();
        }

        protected virtual void SubscribeAdapterEvents()
        {
            Adapter.QueryService += Adapter_QueryService;
            Adapter.Disposed += Adapter_Disposed;
        }

        protected virtual void UnsubscribeAdapterEvents()
        {
            Adapter.QueryService -= Adapter_QueryService;
            Adapter.Disposed -= Adapter_Disposed;
        }

        void Adapter_Disposed(object sender, EventArgs e)
        {
            // Once the adapter reports its own disposal, the controller drops it, and
            // DisposeManagedResources then finds no adapter and does not unsubscribe a second
            // time.
            UnsubscribeAdapterEvents();
            Adapter = default(TViewAdapter);
        }

        void Adapter_QueryService(object sender, QueryObjectEventArgs e)
        {
            // The view model's lookup result, possibly null, is handed back to the querying
            // adapter through the event args.
            e.ResponseObject = ViewModel.GetService(e.QueryType);
        }

        protected abstract void InitAfterUpdateViewModel();
        protected abstract void UnInitAfterUpdateViewModel();

        protected override void AfterDisposeManagedResources()
        {
            base.AfterDisposeManagedResources();
            Adapter = default(TViewAdapter);
        }

        protected override void DisposeManagedResources()
        {
            base.DisposeManagedResources();
            // Runs after the view model has been disposed; the null check covers an adapter
            // already released by Adapter_Disposed.
            if (Adapter != null)
                UnsubscribeAdapterEvents();
        }
    }
}
