/*
 * Defines an appointment status whose visual is a brush and whose kind is an
 * AppointmentStatusType, raising change notifications through the base object when either changes.
 * Obsolete constructors default the brush to white, while the protected internal ones take an id
 * and either a brush or a color. Edits can be batched with BeginUpdate and EndUpdate; when the
 * outermost batch ends, the handler tells the owning storage that a status changed, provided the
 * status is attached to one. Row-source property changes reload values through the storage's
 * source object manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using DXCategoryAttribute = CYMENEX.XtraEditors.DXCategoryAttribute;
namespace CYMENEX.XtraScheduler {
    public class AppointmentStatus : UserInterfaceObjectWin, IAppointmentStatus, IUserInterfaceObject {
        /// <summary>
        /// Shared sentinel with no id, an empty color, the Free type and empty names.
        /// </summary>
        readonly static AppointmentStatus empty = new AppointmentStatus(null, Color.Empty, AppointmentStatusType.Free, string.Empty, string.Empty);
        AppointmentStatusType type;
        [BrowsableAttribute(false)]
        public static AppointmentStatus Empty { get { return empty; } }
        [Obsolete("Use AppointmentStatusCollection.CreateNewStatus instead.")]
        public AppointmentStatus() : base(null, string.Empty) {
            this.Brush = new SolidBrush(Color.White);
            // Marked Custom here, while the Type property declares Free as its designer default.
            this.Type = AppointmentStatusType.Custom;
        }
        [Obsolete("Use AppointmentStatusCollection.CreateNewStatus instead.")]
        public AppointmentStatus(AppointmentStatusType type, string displayName, string menuCaption)
            : base(null, displayName, menuCaption) {
            this.Type = type;
            this.Brush = new SolidBrush(Color.White);
        }
        [Obsolete("Use AppointmentStatusCollection.CreateNewStatus instead.")]
        public AppointmentStatus(AppointmentStatusType type, string displayName) : base(type, displayName) {
            this.Type = type;
            this.Brush = new SolidBrush(Color.White);
        }
        [Obsolete("Use AppointmentStatusCollection.CreateNewStatus instead.")]
        public AppointmentStatus(AppointmentStatusType type, Color color, string displayName) : base(type, displayName) {
            this.Type = type;
            this.Brush = new SolidBrush(color);
        }
        [Obsolete("Use AppointmentStatusCollection.CreateNewStatus instead.")]
        public AppointmentStatus(AppointmentStatusType type, Color color, string displayName, string menuCaption)
            : base(null, displayName, menuCaption) {
            this.Type = type;
            this.Brush = new SolidBrush(color);
        }
        protected internal AppointmentStatus(object id, Brush brush, AppointmentStatusType type, string displayName, string menuCaption)
            : base(id, displayName, menuCaption) {
            this.Type = type;
            this.Brush = brush;
        }
        protected internal AppointmentStatus(object id, Color color, AppointmentStatusType type, string displayName, string menuCaption)
            : base(id, displayName, menuCaption) {
            this.Type = type;
            this.Brush = new SolidBrush(color);
        }
        [BrowsableAttribute(false), DefaultValue(AppointmentStatusType.Free)]
        public AppointmentStatusType Type {
            get { return type; }
            set {
                // Assigning the current value returns early, so no Type change is reported.
                if (Type == value)
                    return;
                AppointmentStatusType prevValue = type;
                type = value;
                OnChanged("Type", prevValue, value);
            }
        }
        [XtraSerializableProperty, DescriptionAttribute("Gets or sets the brush used to visualize the status."), Editor(@"CYMENEX.XtraScheduler.Design.AppointmentStatusBrushUITypeEditor, CYMENEX.XtraScheduler.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor")]
        [DXCategory("Appearance")]
        public Brush Brush {
            get { return base.Brush; }
            set {
                // The same reference returns early, which avoids both a change notice and
                // disposing the brush still in use.
                if (Brush == value)
                    return;
                Brush oldBrush = base.Brush;
                // The disposal flag is read before the new brush is assigned, so it describes
                // ownership of the old brush.
                bool localDispose = CanDisposeBrush;
                base.Brush = value;
                OnChanged("Brush", oldBrush, value);
                // Disposal comes after OnChanged, so listeners receive the old brush before it is
                // released.
                DisposeBrush(oldBrush, localDispose);
            }
        }
        [Obsolete("Use the Brush property instead."),
        Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public Color Color {
            // Derived from both Type and Brush via the helper; the setter builds a brush from the
            // current Type, so changing Type afterwards does not rebuild the brush.
            get { return SchedulerBrushHelper.GetColorFromAppointmentStatusType(Type, Brush); }
            set { Brush = SchedulerBrushHelper.GetBrushFromAppointmentStatusType(Type, value); }
        }
        internal AppointmentStatusDataStorage AppointmentStatusStorage { get; set; }
        public bool ShouldSerializeBrush() {
            // A null brush is left out of serialization.
            return Brush != null;
        }
        public void ResetBrush() {
            // Writes base.Brush directly after disposal, so unlike the Brush setter no change
            // notice is raised.
            DisposeBrush(Brush, CanDisposeBrush);
            base.Brush = null;
        }
        public void SetBrush(Brush brush) {
            this.Brush = brush;
        }
        protected internal override void Assign(UserInterfaceObject source) {
            // Batching defers the storage notice until the outermost EndUpdate; the finally block
            // ends the batch even on the early return or an exception.
            BeginUpdate();
            try {
                base.Assign(source);
                AppointmentStatus status = source as AppointmentStatus;
                // A source that is not an AppointmentStatus has only its base properties copied.
                if (status == null)
                    return;
                Type = status.Type;
            } finally {
                EndUpdate();
            }
        }
        protected override void OnRowHandlePropertyChanged(object sender, PropertyChangedEventArgs e) {
            // A detached status has no source manager to load from.
            if (AppointmentStatusStorage == null)
                return;
            // A null or empty property name means the whole row changed, so every property is
            // reloaded.
            if (string.IsNullOrEmpty(e.PropertyName))
                AppointmentStatusStorage.SourceObjectManager.LoadAllProperties(this);
            else
                AppointmentStatusStorage.SourceObjectManager.LoadPropertyValue(this, e.PropertyName);
        }
        protected override BatchUpdateHelper CreateBatchUpdateHelper() {
            return new BatchUpdateHelper(new StatusBatchUpdateHandler(this));
        }
    }
    /// <summary>
    /// Batch handler for a single status: only the outermost EndUpdate acts, telling the storage
    /// that a status changed when one is attached; the other hooks are empty.
    /// </summary>
    class StatusBatchUpdateHandler : IBatchUpdateHandler {
        public StatusBatchUpdateHandler(AppointmentStatus ownerStatus) {
            OwnerStatus = ownerStatus;
        }
        public AppointmentStatus OwnerStatus { get; set; }
        public void OnBeginUpdate() { }
        public void OnCancelUpdate() { }
        public void OnEndUpdate() { }
        public void OnFirstBeginUpdate() { }
        public void OnLastCancelUpdate() { }
        public void OnLastEndUpdate() {
            if (OwnerStatus.AppointmentStatusStorage != null)
                OwnerStatus.AppointmentStatusStorage.Storage.OnStatusChanged();
        }
    }
}
