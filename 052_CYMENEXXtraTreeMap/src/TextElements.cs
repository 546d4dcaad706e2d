/*
 * Defines title text elements and a collection that turns item edits into collection events.
 * TitleBase adds visibility to TextElement and sets defaults (text "Title", Tahoma14, centered),
 * and LegendTitle replaces the text and font defaults. Title adds docking, overlay and indent.
 * Public setters raise PropertyChanged only when the value really changes, and serialization is
 * decided by comparing each field with its default. ElementNotificationCollection subscribes to
 * each item's PropertyChanged while the item is in the list. TitleCollection.Assign fills the list
 * with independent copies.
 */
using System.Drawing;
using CYMENEX.Drawing;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.TreeMap;
namespace CYMENEX.XtraTreeMap
{
    public class TitleBase : TextElement
    {
        const bool DefaultVisible = true;
        const int DefaultMaxLineCount = 0;
        const bool DefaultWordWrap = false;

        bool visible = DefaultVisible;
        /// <summary>
        /// wordWrap and maxLineCount start at the language defaults false and 0, which match
        /// DefaultWordWrap and DefaultMaxLineCount.
        /// </summary>
        bool wordWrap;
        int maxLineCount;

        protected override string DefaultText { get { return "Title"; } }
        protected override DXFont DefaultDXFont { get { return Native.DefaultFonts.Tahoma14; } }
        protected override Color DefaultTextColor { get { return Color.Empty; } }
        protected override StringAlignment DefaultTextAlignment { get { return StringAlignment.Center; } }
        /// <summary>
        /// These internal setters raise no PropertyChanged; the comparison only avoids a redundant
        /// write.
        /// </summary>
        internal bool WordWrap { get { return wordWrap; } set { if (value != wordWrap) wordWrap = value; } }
        internal int MaxLineCount { get { return maxLineCount; } set { if (value != maxLineCount) maxLineCount = value; } }

        [Description("Specifies whether the title is visible."), XtraSerializableProperty]
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value == visible)
                    return;
                visible = value;
                RaisePropertyChanged("Visible");
            }
        }
        /// <summary>
        /// Writes the field directly, so resetting raises no PropertyChanged.
        /// </summary>
        void ResetVisible()
        {
            visible = DefaultVisible;
        }
        /// <summary>
        /// True only when the title is hidden, since the default is visible.
        /// </summary>
        bool ShouldSerializeVisible()
        {
            return visible != DefaultVisible;
        }

        internal override bool ShouldSerialize()
        {
            return base.ShouldSerialize() || ShouldSerializeVisible();
        }

        /// <summary>
        /// Only "Visible" is decided here; every other name goes to the base class.
        /// </summary>
        protected override bool XtraShouldSerialize(string propertyName)
        {
            switch (propertyName)
            {
                case "Visible": return ShouldSerializeVisible();
            }
            return base.XtraShouldSerialize(propertyName);
        }

        /// <summary>
        /// Copies the base state and then visibility straight into the field, with no notification.
        /// WordWrap and MaxLineCount keep this instance's values.
        /// </summary>
        internal void Assign(TitleBase title)
        {
            base.Assign(title);

            this.visible = title.Visible;
        }
    }

    public class LegendTitle : TitleBase
    {
        protected override string DefaultText { get { return "Legend"; } }
        protected override DXFont DefaultDXFont { get { return Native.DefaultFonts.Tahoma12; } }
    }

    public class Title : TitleBase
    {
        const int DefaultIndent = 5;
        const TitleDockStyle DefaultDock = TitleDockStyle.Top;
        const bool DefaultIsOverlay = false;

        int indent = DefaultIndent;
        TitleDockStyle dock = DefaultDock;
        bool isOverlay = DefaultIsOverlay;
        /// <summary>
        /// True for Left or Right docking; Top and Bottom give false.
        /// </summary>
        internal bool Rotated { get { return Dock == TitleDockStyle.Right || Dock == TitleDockStyle.Left; } }
        internal int BoundsHeight { get; set; }

        [Description("Gets or sets the control’s edge to which the title is docked."), Category("Behavior"), XtraSerializableProperty]
        public TitleDockStyle Dock
        {
            get { return dock; }
            set
            {
                if (value == dock)
                    return;
                dock = value;
                RaisePropertyChanged("Dock");
            }
        }
        [Description("Specifies whether the title is rendered within or outside the chart area."), Category("Behavior"), XtraSerializableProperty]
        public bool IsOverlay
        {
            get { return isOverlay; }
            set
            {
                if (value != isOverlay)
                {
                    isOverlay = value;
                    RaisePropertyChanged("IsOverlay");
                }
            }
        }
        [Description("Gets or sets the distance between the title and chart content in pixels."), XtraSerializableProperty]
        public int Indent
        {
            get { return indent; }
            set
            {
                if (value == indent)
                    return;
                indent = value;
                RaisePropertyChanged("Indent");
            }
        }

        /// <summary>
        /// Maps each Title property name to the matching default comparison; unknown names fall
        /// through to TitleBase.
        /// </summary>
        protected override bool XtraShouldSerialize(string propertyName)
        {
            switch (propertyName)
            {
                case "Dock": return ShouldSerializeDock();
                case "Indent": return ShouldSerializeIndent();
                case "IsOverlay": return ShouldSerializeIsOverlay();
            }
            return base.XtraShouldSerialize(propertyName);
        }

        /// <summary>
        /// IsOverlay, Dock and Indent are written straight to fields, so no change notifications
        /// are raised.
        /// </summary>
        internal void Assign(Title title)
        {
            base.Assign(title);

            this.dock = title.Dock;
            this.indent = title.Indent;
            this.isOverlay = title.IsOverlay;
            this.TextColor = title.TextColor;
        }

        void ResetDock()
        {
            dock = DefaultDock;
        }
        bool ShouldSerializeDock()
        {
            return dock != DefaultDock;
        }
        void ResetIndent()
        {
            indent = DefaultIndent;
        }
        bool ShouldSerializeIndent()
        {
            return indent != DefaultIndent;
        }
        void ResetIsOverlay()
        {
            isOverlay = DefaultIsOverlay;
        }
        bool ShouldSerializeIsOverlay()
        {
            return isOverlay != DefaultIsOverlay;
        }
        /// <summary>
        /// Alongside the base checks, only Dock and Indent are tested here; IsOverlay is reported
        /// through XtraShouldSerialize.
        /// </summary>
        internal override bool ShouldSerialize()
        {
            return base.ShouldSerialize() || ShouldSerializeDock() || ShouldSerializeIndent();
        }
        public override string ToString()
        {
            return Text;
        }

    }

    /// <summary>
    /// Each item is subscribed on insert and unsubscribed on remove or clear, so only items
    /// currently in the list raise Changed events.
    /// </summary>
    public class ElementNotificationCollection<T> : NotificationCollection<T> where T : INotifyPropertyChanged
    {
        void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender must be a T, or the cast throws.
            OnCollectionChanged(new CYMENEX.Utils.CollectionChangedEventArgs<T>(CYMENEX.Utils.CollectionChangedAction.Changed, (T)sender));
        }
        /// <summary>
        /// Unsubscribing here keeps a removed item from raising events for this collection.
        /// </summary>
        protected override bool OnRemove(int index, T value)
        {
            value.PropertyChanged -= OnItemChanged;
            return base.OnRemove(index, value);
        }
        protected override bool OnInsert(int index, T value)
        {
            value.PropertyChanged += OnItemChanged;
            return base.OnInsert(index, value);
        }
        protected override bool OnClear()
        {
            // Every item is unsubscribed before the base clears the list, since the items can no
            // longer be reached afterward.
            for (int i = 0; i < InnerList.Count; i++)
            {
                InnerList[i].PropertyChanged -= OnItemChanged;
            }
            return base.OnClear();
        }
    }
    public class TitleCollection : ElementNotificationCollection<Title>
    {
        /// <summary>
        /// Replaces the contents with new Title copies, so later edits to either collection do not
        /// affect the other. Old items are unsubscribed and the copies are subscribed for change
        /// notifications.
        /// </summary>
        internal void Assign(TitleCollection collection)
        {
            // A null collection throws before anything is cleared.
            Guard.ArgumentNotNull(collection, "collection");
            // OnClear is called directly to unsubscribe the current items, because the list is
            // then emptied through InnerList.
            OnClear();
            InnerList.Clear();
            for (int i = 0; i < collection.Count; i++)
            {
                Title item = new Title();
                item.Assign(collection[i]);
                // Called before the add so that the copy is subscribed; the index given is the
                // position it is about to take.
                OnInsert(InnerList.Count, item);
                InnerList.Add(item);
            }
        }
    }
}
