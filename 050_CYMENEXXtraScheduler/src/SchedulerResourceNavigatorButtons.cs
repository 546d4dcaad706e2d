/*
 * Navigator button set for the scheduler resource navigator. It supplies its own button collection
 * and view info types and hides the Edit, EndEdit and CancelEdit buttons from designers.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.UI;

namespace CYMENEX.XtraScheduler {
    [TypeConverter("System.ComponentModel.ExpandableObjectConverter, System")]
    public class SchedulerResourceNavigatorButtons : ControlNavigatorButtons {
        public SchedulerResourceNavigatorButtons(SchedulerResourceNavigator navigator) : base(navigator) {
            // A null navigator raises an argument exception through Exceptions, but only after the
            // base constructor has already run with it.
            if (navigator == null) Exceptions.ThrowArgumentException("navigator", navigator);
        }

        /// <summary>
        /// Override hook that makes the base class build scheduler-specific button collection and
        /// view info objects.
        /// </summary>
        protected override NavigatorButtonCollectionBase CreateNavigatorButtonCollection() {
            return new SchedulerResourceNavigatorButtonCollection(this);
        }

        protected override NavigatorButtonsViewInfo CreateViewInfo() {
            return new SchedulerResourceNavigatorButtonsViewInfo(this);
        }

        #region Not Supported Properties
        /// <summary>
        /// The button is still returned from the base class, but it is hidden from the property
        /// grid, IntelliSense and designer serialization.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override NavigatorButton Edit {
            get { return base.Edit; }
        }
        /// <summary>
        /// Always false, so designers never persist this button; the same applies to EndEdit and
        /// CancelEdit below.
        /// </summary>
        protected override bool ShouldSerializeEdit() { return false; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override NavigatorButton EndEdit {
            get { return base.EndEdit; }
        }
        protected override bool ShouldSerializeEndEdit() { return false; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override NavigatorButton CancelEdit {
            get { return base.CancelEdit; }
        }
        protected override bool ShouldSerializeCancelEdit() { return false; }
        #endregion
    }
}
