/*
 * Holds a window presenter provider given at construction and exposes it through the strategy
 * interface.
 */
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.XtraDialogs.Adapters {
    
    internal sealed class SelfHostedWindowPresenterProviderStrategy : IWindowPresenterProviderStrategy {

        public SelfHostedWindowPresenterProviderStrategy(IWindowPresenterProvider provider) {
            this.Provider = provider;
        }

        /// <summary>
        /// Set only by the constructor and never replaced afterwards.
        /// </summary>
        public IWindowPresenterProvider Provider { get; private set; }
    }
}
