/*
 * Keeps one notification source per registered control and lets any descendant control find the
 * nearest registered ancestor's source. Register creates a Notifier the first time it sees a
 * control and returns that same one afterwards; FromControl walks up the Parent chain until it
 * reaches a registered control. Each Notifier sends Scale and DpiChanged notifications to its
 * subscribed observers, filtering client observers by whether their container sits under the
 * notified parent. When the target control is disposed, the Notifier completes its observers and
 * drops them, then removes itself from the shared registry through the release callback. All
 * registry access is serialized on one static lock.
 */
using CYMENEX.Utils.Design;
using CYMENEX.Utils.DPI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.Utils {
    public class ScaleComponentNotificationSource
    {
        /// <summary>
        /// Guards every read and write of notifiers; Register, FromControl and Release all lock on
        /// it, and Release is also reached from a Notifier's disposal.
        /// </summary>
        static readonly object syncRoot = new object();
        #region notifiers
        /// <summary>
        /// Maps each registered control to its Notifier; entries are added only by Register and
        /// removed only by Release.
        /// </summary>
        static readonly WeakKeyDictionary<Control, IScaleComponentNotificationSource> notifiers =
            new WeakKeyDictionary<Control, IScaleComponentNotificationSource>();
        /// <summary>
        /// Release callback handed to each Notifier; it runs when the notifier is disposed while
        /// its target is still reachable, so a later Register for the same control builds a fresh
        /// Notifier.
        /// </summary>
        static void Release(Control control)
        {
            lock (syncRoot)
            {
                notifiers.Remove(control);
            }
        }
        public static IScaleComponentNotificationSource Register(Control control)
        {
            // A null control yields null rather than a source.
            if (control == null) return null;
            lock (syncRoot)
            {
                IScaleComponentNotificationSource result;
                // Repeated calls for the same control return the one existing Notifier, so all
                // subscribers of a control share one observer list.
                if (!notifiers.TryGetValue(control, out result))
                {
                    result = new Notifier(control, x => Release(x));
                    notifiers.Add(control, result);
                }
                return result;
            }
        }
        /// <summary>
        /// Searches upwards from the given control, checking the control itself first and then each
        /// Parent; the first registered one wins. Returns null when the input is null or no control
        /// in the chain is registered. Example: for a button in a panel on a registered form, the
        /// form's notifier is returned unless the panel or the button is registered too.
        /// </summary>
        public static IObservable<IScaleComponentNotification> FromControl(Control control)
        {
            while (control != null)
            {
                // The lock is taken per level and released before moving on, so Parent is read
                // outside it.
                lock (syncRoot)
                {
                    IScaleComponentNotificationSource result;
                    if (notifiers.TryGetValue(control, out result))
                        return result;
                }
                control = control.Parent;
            }
            return null;
        }
        #endregion

        sealed class Notifier : IScaleComponentNotificationSource, IObservable<IScaleComponentNotification>, IDisposable
        {
            /// <summary>
            /// Held weakly so the notifier does not keep the control alive.
            /// </summary>
            WeakReference targetRef;
            Action<Control> releaseAction;
            /// <summary>
            /// Shared with every Subscription this notifier creates; they add and remove observers
            /// under the list's SyncRoot. Set to null once disposed.
            /// </summary>
            List<IObserver<IScaleComponentNotification>> observers;
            bool isDisposing;
            internal Notifier(Control target, Action<Control> releaseAction)
            {
                this.targetRef = new WeakReference(target);
                if (target != null)
                    target.Disposed += target_Disposed;
                this.observers = new List<IObserver<IScaleComponentNotification>>();
                this.releaseAction = releaseAction;
            }
            void target_Disposed(object sender, EventArgs e)
            {
                ((Control)sender).Disposed -= target_Disposed;
                ((IDisposable)this).Dispose();
            }
            bool IsDisposing { get { return isDisposing; } }
            /// <summary>
            /// Runs its body at most once because of isDisposing. Order matters: observers get
            /// OnCompleted before the list is cleared, and the registry entry is released only
            /// afterwards, through OnRelease. Later calls only reach GC.SuppressFinalize.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (!isDisposing)
                {
                    this.isDisposing = true;
                    OnCompleted();
                    if (observers != null)
                    {
                        lock (((ICollection)observers).SyncRoot)
                        {
                            observers.Clear();
                        }
                        observers = null;
                    }
                    if (releaseAction != null && targetRef != null)
                    {
                        OnRelease();
                    }
                    releaseAction = null;
                    targetRef = null;
                }
                GC.SuppressFinalize(this);
            }
            /// <summary>
            /// The snapshot is taken under the list lock, so observers can subscribe or unsubscribe
            /// from inside OnNext or OnCompleted without changing the collection being enumerated.
            /// </summary>
            IObserver<IScaleComponentNotification>[] GetObservers() { lock (((ICollection)observers).SyncRoot) { return observers.ToArray(); } }
            void OnRelease()
            {
                // If the control has already been collected, nothing is unhooked and the release
                // callback is not invoked.
                Control target = targetRef.Target as Control;
                if (target != null)
                {
                    target.Disposed -= target_Disposed;
                    releaseAction(target);
                }
            }
            void OnCompleted()
            {
                foreach (IObserver<IScaleComponentNotification> observer in GetObservers())
                {
                    observer.OnCompleted();
                }
            }
            /// <summary>
            /// Observers that are not IScaleComponentNotificationClient receive every notification.
            /// Client observers receive it only when their Container is the notified parent or one
            /// of its descendants. Notifications are ignored once disposal has begun.
            /// </summary>
            void OnNext(IScaleComponentNotification notification)
            {
                if (IsDisposing) return;
                Control notifiedParent = notification.Parent;
                foreach (IObserver<IScaleComponentNotification> observer in GetObservers())
                {
                    IScaleComponentNotificationClient client = observer as IScaleComponentNotificationClient;
                    if (client == null || IsChild(client.Container, notifiedParent))
                        observer.OnNext(notification);
                }
            }
            /// <summary>
            /// True when parent is the control itself or any ancestor reached through Parent. False
            /// for a null control, and also for a null parent, because the loop stops before
            /// control becomes null.
            /// </summary>
            bool IsChild(Control control, Control parent)
            {
                while (control != null)
                {
                    if (control == parent) return true;
                    control = control.Parent;
                }
                return false;
            }

            void IScaleComponentNotificationSource.NotifyScaleControl(Control parent, ScaleHelper scaleHelper)
            {
                OnNext(new ScaleComponentNotification(parent, scaleHelper, ScaleControlNotificationAction.Scale));
            }
            void IScaleComponentNotificationSource.NotifyDpiChanged(Control parent, ScaleHelper scaleHelper)
            {
                OnNext(new ScaleComponentNotification(parent, scaleHelper, ScaleControlNotificationAction.DpiChanged));
            }
            #region IObservable<IScaleComponentNotification> Members

            /// <summary>
            /// Each call makes a new Subscription; disposing it removes the observer again.
            /// </summary>
            IDisposable IObservable<IScaleComponentNotification>.Subscribe(IObserver<IScaleComponentNotification> observer)
            {
                return new Subscription(this, observer);
            }

            sealed class ScaleComponentNotification : IScaleComponentNotification
            {
                internal ScaleComponentNotification(Control parent, ScaleHelper scaleHelper, ScaleControlNotificationAction action)
                {
                    this.Parent = parent;
                    this.ScaleHelper = scaleHelper;
                    // The factor is copied now, so later changes to the helper's ScaleFactor do
                    // not reach this notification; without a helper it is SizeF.Empty.
                    this.ScaleFactor = ScaleHelper != null ? ScaleHelper.ScaleFactor : SizeF.Empty;
                    this.Action = action;
                }
                public Control Parent { get; private set; }
                public SizeF ScaleFactor { get; private set; }
                public ScaleHelper ScaleHelper { get; private set; }
                public ScaleControlNotificationAction Action { get; private set; }
            }
            sealed class Subscription : IDisposable
            {
                List<IObserver<IScaleComponentNotification>> observers;
                IObserver<IScaleComponentNotification> observer;
                public Subscription(Notifier notifier, IObserver<IScaleComponentNotification> observer)
                {
                    // Captures the notifier's current list; if the notifier is already disposed
                    // this is null and the subscription does nothing.
                    this.observers = notifier.observers;
                    this.observer = observer;

                    if (observers != null && observer != null)
                    {
                        lock (((ICollection)observers).SyncRoot)
                        {
                            // Subscribing the same observer twice keeps a single entry, so one
                            // Dispose of either subscription removes it.
                            if (!observers.Contains(observer))
                            {
                                observers.Add(observer);
                            }
                        }
                    }
                }
                void IDisposable.Dispose()
                {
                    // Removes only this observer, and the notifier keeps serving the others; the
                    // fields are then nulled, so a second Dispose does nothing.
                    if (observers != null && observer != null)
                    {
                        lock (((ICollection)observers).SyncRoot)
                        {
                            observers.Remove(observer);
                        }
                    }
                    observers = null;
                    observer = null;
                    GC.SuppressFinalize(this);
                }
            }
            #endregion
        }
    }
}
