/*
 * Holds the state of one side of a drag operation around an optional IDragDropBehavior. The base
 * class reads Source and Properties through that behavior and returns null when none is assigned.
 * DragDropSource adds the dragged data, the action and a preview image that is built on first
 * read. DragDropTarget adds the drop action, an insert position, a tag and a local drop
 * permission. Reset and disposal both run ResetCore, which each subclass extends to clear its own
 * fields after the base has dropped the behavior.
 */
using System;
using System.Drawing;

namespace CYMENEX.Utils.DragDrop.Internal
{
    public class DragDropObject : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose, so later calls return without resetting again.
        /// </summary>
        bool isDisposeCore;

        public DragDropObject()
            : base()
        {
        }

        public DragDropObject(IDragDropBehavior behavior)
        {
            this.Behavior = behavior;
        }

        public IDragDropBehavior Behavior
        {
            get;
            protected set;
        }

        public object Source
        {
            get
            {
                if (Behavior == null)
                {
                    return null;
                }

                return Behavior.Source;
            }
        }

        public IDragDropBehaviorProperties Properties
        {
            get
            {
                if (Behavior != null)
                {
                    return Behavior.Properties;
                }

                return null;
            }
        }


        #region Helpers

        public void Assign(IDragDropBehavior behavior)
        {
            this.Behavior = behavior;
        }

        public void Reset()
        {
            ResetCore();
        }

        /// <summary>
        /// Overrides call the base first, so Behavior is cleared along with the subclass fields.
        /// </summary>
        protected virtual void ResetCore()
        {
            Behavior = null;
        }

        #endregion


        #region IDisposable

        /// <summary>
        /// This is an explicit implementation, so Dispose is reachable only through an IDisposable
        /// reference. The flag makes repeat calls do nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (isDisposeCore)
            {
                return;
            }

            isDisposeCore = true;

            OnDispose();
        }

        protected virtual void OnDispose()
        {
            ResetCore();
        }
        #endregion
    }

    /// <seealso cref="CYMENEX.Utils.DragDrop.Internal.DragDropObject" />
    public class DragDropSource : DragDropObject
    {
        Func<Image> getPreviewImage;
        Image previewImageCore;

        public DragDropSource()
            : base()
        {
        }

        public Point Location
        { get; internal set; }

        internal void SetPreviewImageGetter(Func<Image> getPreviewImage)
        {
            this.getPreviewImage = getPreviewImage;
        }

        public Image PreviewImage
        {
            get
            {
                // The getter delegate runs only while no image is cached. After the first read, or
                // after the internal setter stores an image, the same instance is returned.
                if (previewImageCore == null)
                {
                    previewImageCore = getPreviewImage();
                }

                return previewImageCore;
            }

            internal set
            {
                previewImageCore = value;
            }
        }

        public object Data
        { get; internal set; }

        public DragDropActions Action
        {
            get; internal set;
        }

        public bool IsEmpty
        {
            // Emptiness depends only on Behavior, so a source with Data set but no behavior still
            // counts as empty.
            get { return Behavior == null; }
        }


        #region Helpers


        protected override void ResetCore()
        {
            base.ResetCore();

            Data = null;
            getPreviewImage = null;
        }

        #endregion
    }

    /// <seealso cref="CYMENEX.Utils.DragDrop.Internal.DragDropObject" />
    public class DragDropTarget : DragDropObject
    {
        bool allowDropCore;

        public DragDropTarget(IDragDropBehavior behavior, DragDropActions action)
            : base(behavior)
        {
            Action = action;
            allowDropCore = false;
        }

        public bool AllowDrop
        {
            get
            {
                // Short-circuit: when the local flag is set, Properties is not read. Otherwise a
                // Behavior must be assigned, because Properties is null without one.
                return allowDropCore || Properties.AllowDrop;

            }

            internal set
            {
                allowDropCore = value;

            }
        }


        public DragDropActions Action
        {
            get; set;
        }



        public object Tag
        {
            get; set;
        }

        public InsertType InsertType
        {
            get; set;
        }



        #region Helpers

        protected override void ResetCore()
        {
            base.ResetCore();

            Tag = null;
        }

        #endregion
    }

}
