/*
 * Holds the drag-and-drop settings as named values, read with GetValue and written with
 * SetValueCore. The events component also serves as the base class's events storage. The
 * constructor registers a default of true for each of the four flags, which matches their
 * DefaultValue attributes, while Events gets no registered default. GetSerializerParameters
 * returns the values in the same order as the DragDropBehavior constructor's arguments.
 */
using CYMENEX.Utils.Base;
using System.ComponentModel;

namespace CYMENEX.Utils.DragDrop
{
    public class DragDropBehaviorProperties : Behaviors.BehaviorPropertiesWithEvents, IDragDropBehaviorProperties
    {
        public DragDropBehaviorProperties()
        {
            // These string keys must match the keys used in the property accessors below, because
            // values are stored and looked up by name.
            SetDefaultValueCore("PreviewVisible", true);
            SetDefaultValueCore("InsertIndicatorVisible", true);
            SetDefaultValueCore("AllowDrop", true);
            SetDefaultValueCore("AllowDrag", true);
        }

        #region events linking
        [DefaultValue(true), XtraEditors.DXCategory("Customization"), Description("Gets or sets whether a preview of the dragged element is displayed during a drag-and-drop operation.")]
        public bool PreviewVisible
        {
            get { return GetValue<bool>("PreviewVisible"); }
            set { SetValueCore("PreviewVisible", value); }
        }
        [DefaultValue(true), XtraEditors.DXCategory("Customization"), Description("Gets or sets whether to display the indicator that shows the position in the target control where dragged elements will be inserted.")]
        public bool InsertIndicatorVisible
        {
            get { return GetValue<bool>("InsertIndicatorVisible"); }
            set { SetValueCore("InsertIndicatorVisible", value); }
        }
        [DefaultValue(true), XtraEditors.DXCategory("DragDrop"), Description("Gets or sets whether users are allowed to drop data elements on the attached control.")]
        public bool AllowDrop
        {
            get { return GetValue<bool>("AllowDrop"); }
            set { SetValueCore("AllowDrop", value); }
        }
        [DefaultValue(true), XtraEditors.DXCategory("DragDrop"), Description("Gets or sets whether users are allowed to drag data elements from the control.")]
        public bool AllowDrag
        {
            get { return GetValue<bool>("AllowDrag"); }
            set { SetValueCore("AllowDrag", value); }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public DragDropEvents Events
        {
            // Returns whatever holder was last assigned. DragDropBehavior's constructor always
            // assigns one, but a bare instance of this class starts with no registered value for
            // this key.
            get { return GetValue<DragDropEvents>("Events"); }
            set { SetValueCore("Events", value); }
        }
        #endregion links

        public override System.ComponentModel.IComponent GetEventsStorage()
        {
            return Events;
        }
        public override void SetEventsStorage(System.ComponentModel.IComponent eventsStorage)
        {
            // A component that is not a DragDropEvents, or a null one, sets Events to null through
            // the as cast.
            Events = eventsStorage as DragDropEvents;
        }
        public override System.ComponentModel.IComponent CreateEventsStorage()
        {
            // Returns a new, empty holder. It is not assigned to Events here, so the caller must
            // store it, for example through SetEventsStorage.
            return new DragDropEvents();
        }

        protected internal override object[] GetSerializerParameters()
        {
            // The order is PreviewVisible, InsertIndicatorVisible, AllowDrop, AllowDrag, Events,
            // matching the DragDropBehavior constructor after its source type; changing one order
            // requires changing the other.
            return new object[] { PreviewVisible, InsertIndicatorVisible, AllowDrop, AllowDrag, Events };
        }

        protected override IBaseProperties CloneCore()
        {
            // Returns a fresh instance that carries only the constructor defaults; current values
            // are not copied here.
            return new DragDropBehaviorProperties();
        }
    }
}
