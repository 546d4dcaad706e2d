/*
 * Extends the update configuration view so it also serves as IUpdateConfigureView2, routing the
 * interface's AddServerFileAsync call to the inherited implementation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Allabex.ApplicationUpdateEx.WinViews;

namespace Allabex.Smeta.WinViews.UI
{
    public class UpdateConfigureViewUI2 : UpdateConfigureViewUI, Smeta.Views.UI.IUpdateConfigureView2
    {
        #region Constructors
        public UpdateConfigureViewUI2()
        {
        }
        #endregion

        #region IUpdateConfigureView
        /// <summary>
        /// Explicit implementation, so only callers holding the interface type reach it; it
        /// forwards arguments unchanged and returns the base task.
        /// </summary>
        Task Core.Views.UI.AppUpdate.IUpdateConfigureView.AddServerFileAsync(IEnumerable<string> files, string comment, CancellationToken cancellationToken)
        {
            return base.AddServerFileAsync(files, comment, cancellationToken);
        }
        #endregion
    }
}
