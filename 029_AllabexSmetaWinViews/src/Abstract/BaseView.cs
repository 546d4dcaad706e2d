/*
 * Base for views that load synchronously. LoadViewAsync calls the subclass's Configure, raises
 * Drawn with empty OpenViewEventArgs, and then completes with no further awaited work. Closing
 * only raises the closed notification through the base class. InitView is an empty hook that
 * subclasses may override.
 */
using System;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Abstract;
using System.Threading.Tasks;
using System.Threading;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.Views.Abstract.ViewContext;

namespace Allabex.Smeta.WinViews.Abstract
{
	public abstract class BaseView : IdleView
	{
		#region Configure

		protected abstract void Configure();

	    public virtual void InitView(ViewContext viewContext)
	    {
	    }

        #endregion

        #region Drawn
        public event ViewEventHandler<IView, OpenViewEventArgs> Drawn;

        protected void FireDrawn(OpenViewEventArgs e)
        {
            ViewEventUtils.Fire(Drawn, this, e);
        }
        #endregion

        #region OpenView
        public override async Task LoadViewAsync(IViewState viewState, CancellationToken cancellationToken = default)
        {
            // Configure runs before Drawn is raised, so Drawn subscribers see an already
            // configured view; the cancellation token is never checked.
            Configure();
            FireDrawn(new OpenViewEventArgs());

            await Task.CompletedTask;
        }
        #endregion

        public override async Task CloseViewAsync(CancellationToken cancellationToken = default)
        {
            await base.FireViewClosedAsync();
        }
    }
}
