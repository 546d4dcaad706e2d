/*
 * Base class for an owner's group of appearances that merges its child appearances' change events
 * into one Changed event. CreateAppearance subscribes each new AppearanceObject to
 * OnApperanceChanged, so a child change goes through OnChanged and is subject to the same update
 * counter as direct changes. BeginUpdate and EndUpdate nest through that counter, and Reset runs
 * the subclass's OnResetCore inside such a block. IsLoading is forwarded to the owner. The
 * designer property filter passes through the virtual FilterDescriptorCollectionCore.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.Utils {
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class BaseOwnerAppearance : IDisposable, IAppearanceOwner, ISupportAppearanceObjectPropertiesFilter {
        /// <summary>
        /// BeginUpdate nesting depth; OnChanged raises nothing while this is nonzero.
        /// </summary>
        int lockUpdate = 0;
        IAppearanceOwner owner;
        public BaseOwnerAppearance(IAppearanceOwner owner) {
            this.owner = owner;
        }
        [Description(""), Browsable(false)]
        public event EventHandler Changed;

        bool IAppearanceOwner.IsLoading {
            // Without an owner this reports false.
            get { return owner != null && owner.IsLoading; }
        }
        protected virtual AppearanceObject CreateAppearance() {
            AppearanceObject res = new AppearanceObject(this, true);
            // Must be undone by DestroyAppearance, otherwise the appearance keeps raising into
            // this object.
            res.Changed += OnApperanceChanged;
            return res;
        }
        protected virtual void DestroyAppearance(AppearanceObject appearance) {
            if(appearance == null) return;
            // Unsubscribes before disposing, so the disposed appearance can no longer reach
            // OnChanged.
            appearance.Changed -= OnApperanceChanged;
            appearance.Dispose();
        }
        public virtual void Dispose() {
            // Only drops subscribers; appearances made by CreateAppearance are disposed through
            // DestroyAppearance by subclasses.
            Changed = null;
        }
        public virtual void BeginUpdate() {
            lockUpdate++;
        }
        public virtual void EndUpdate() {
            // Only the outermost call raises Changed, and it does so even if nothing changed:
            // Begin, Begin, End (1, silent), End (0, one Changed).
            if(--lockUpdate == 0)
                OnChanged();
        }
        public virtual void Reset() {
            BeginUpdate();
            // The finally block restores the counter even if OnResetCore throws, and a reset that
            // changes several values raises one Changed.
            try {
                OnResetCore();
            }
            finally {
                EndUpdate();
            }
        }
        protected abstract void OnResetCore();
        protected virtual void OnChanged() {
            // Changes made during an update are dropped, not queued; the closing EndUpdate stands
            // in for them with a single event.
            if(lockUpdate != 0) return;
            if(Changed != null) Changed(this, EventArgs.Empty);
        }
        protected void OnApperanceChanged(object sender, EventArgs e) {
            OnChanged();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerialize() {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
            foreach(PropertyDescriptor prop in props) {
                if(prop.SerializationVisibility == DesignerSerializationVisibility.Hidden) continue;
                // Stops at the first visible property that reports a value to persist; no such
                // property gives false.
                if(prop.ShouldSerializeValue(this)) return true;
            }
            return false;
        }
        System.ComponentModel.PropertyDescriptorCollection ISupportAppearanceObjectPropertiesFilter.FilterPropertyDescriptorCollection(System.ComponentModel.ITypeDescriptorContext context, System.ComponentModel.PropertyDescriptorCollection properties) {
            // Routes the explicit interface call to a virtual method so subclasses can hide or
            // replace descriptors.
            return FilterDescriptorCollectionCore(context, properties);
        }
        protected virtual System.ComponentModel.PropertyDescriptorCollection FilterDescriptorCollectionCore(System.ComponentModel.ITypeDescriptorContext context, System.ComponentModel.PropertyDescriptorCollection properties) {
            return properties;
        }
        protected IAppearanceOwner OwnerCore { get { return owner; } }
    }
}
