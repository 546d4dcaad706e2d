/*
 * Strategy object that exposes a single IWindowPresenterProvider through Provider.
 */
using CYMENEX.Dialogs.Core.Services;


namespace CYMENEX.XtraDialogs.Adapters
{
    internal interface IWindowPresenterProviderStrategy
    {
        IWindowPresenterProvider Provider { get; }
    }
}
