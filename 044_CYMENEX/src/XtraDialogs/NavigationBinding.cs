/*
 * Forwards navigation from one object to another. While a source is assigned, its current-item and
 * selection change events are subscribed, and each event's current item or selection is pushed
 * into the target if one is set. The Source and Target setters keep the subscription in step with
 * the assigned source and refuse to hold the same non-null instance in both roles. Disposing
 * clears both properties, which unsubscribes from the source.
 */
using System;
using ComponentModel = System.ComponentModel;

namespace CYMENEX.XtraDialogs
{
    /// <summary>
    ///   Links a <see cref="INavigationBindingSource">source</see> and a <see cref="INavigationBindingTarget">target</see>
    ///   through their <see cref="FileExplorerExtensions">File Explorer Extensions</see> so that the target can monitor changes
    ///   in the source.
    /// </summary>
    public sealed class NavigationBinding : IDisposable
    {
        private INavigationBindingSource sourceCore;
        private INavigationBindingTarget targetCore;
        private bool disposedValue;

        /// <summary>
        /// Both arguments are typed as object, so == compares references; two nulls pass, so both
        /// properties may be empty at once.
        /// </summary>
        private static void CompareSourceAndTarget(object value, object comparand)
        {
            if (value != null && value == comparand)
                throw new InvalidOperationException("Assign different File Explorer Extensions to the “Source” and “Target” properties");
        }

        private void SubscribeSourceEvents()
        {
            Source.CurrentItemChanged += Source_CurrentItemChanged;
            Source.SelectionChanged += Source_SelectionChanged;
        }

        private void UnsubscribeSourceEvents()
        {
            Source.CurrentItemChanged -= Source_CurrentItemChanged;
            Source.SelectionChanged -= Source_SelectionChanged;
        }

        private void Source_CurrentItemChanged(object sender, FileExplorerExtensions.CurrentItemChangedEventArgs e)
        {
            // With no target assigned the change is dropped; it is not replayed when a target is
            // set later.
            Target?.SetCurrentItem(e.CurrentItem);
        }

        private void Source_SelectionChanged(object sender, FileExplorerExtensions.SelectionChangedEventArgs e)
        {
            Target?.SetSelection(e.Selection);
        }

        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Going through the setter rather than the field detaches the event handlers,
                    // so the source's events stop calling into this binding.
                    Source = null;
                    Target = null;
                }

                // Set even when disposing is false, so repeated Dispose calls do nothing.
                disposedValue = true;
            }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="NavigationBinding"/> class.
        /// </summary>
        public NavigationBinding()
        {
        }

        /// <summary>
        ///   Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        [ComponentModel::DefaultValue(null)]
        public INavigationBindingSource Source
        {
            get
            {
                return sourceCore;
            }
            set
            {
                // Reassigning the current source returns early, which avoids subscribing its
                // handlers twice.
                if (value == this.Source)
                    return;

                // Handlers are removed before the field changes, because UnsubscribeSourceEvents
                // works through Source, which still returns the old source here.
                if (Source != null)
                    UnsubscribeSourceEvents();

                CompareSourceAndTarget(value, Target);

                sourceCore = value;

                if (Source != null)
                    SubscribeSourceEvents();
            }
        }

        /// <summary>
        ///   Gets or sets the target.
        /// </summary>
        /// <value>The target.</value>
        [ComponentModel::DefaultValue(null)]
        public INavigationBindingTarget Target
        {
            get
            {
                return targetCore;
            }
            set
            {
                if (value == Target)
                    return;

                // The target needs no subscription; only the source handlers call into it.
                CompareSourceAndTarget(value, Source);

                targetCore = value;
            }
        }

        #region IDisposable

        /// <summary>
        ///   Вызывает метод <see cref="Dispose(bool)"/> со значениями: <c>true</c>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
