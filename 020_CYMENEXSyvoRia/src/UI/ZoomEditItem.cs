/*
 * Right-aligned zoom slider in the status bar, bound to the zoom edit command. Its editor is a
 * zoom track bar from 10 to 400 with 100 as the middle. The command receives the edit value as an
 * integer state. Clicking the editor closes open menus, and it focuses the spreadsheet control
 * only when NeedSendFocusToControlAfterClick is set. Invoking the command tells the base not to
 * set control focus afterwards and clears that flag first.
 */
using CYMENEX.XtraBars;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using System;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraBars.Helpers;
using CYMENEX.SyvoRia.Forms.Mouse;


namespace CYMENEX.SyvoRia.UI {
    public class ZoomEditItem : SpreadsheetCommandBarEditItem<int> {
        public ZoomEditItem() : this(false) { }
        /// <summary>
        /// forceUpdateEdit goes straight to ForceUpdateEdit; the parameterless constructor passes
        /// false.
        /// </summary>
        public ZoomEditItem(bool forceUpdateEdit)
            : base() {
            defaultWidth = 150;
            Width = defaultWidth;
            ForceUpdateEdit = forceUpdateEdit;
            Alignment = BarItemLinkAlignment.Right;
        }
        readonly int defaultWidth;
        /// <summary>
        /// This overload sets only the width and leaves Alignment and ForceUpdateEdit as the base
        /// constructor left them.
        /// </summary>
        public ZoomEditItem(BarManager manager, string caption)
            : base(manager, caption) {
            defaultWidth = 150; 
            Width = defaultWidth; 
        }
        public override int Width {
            get { return base.Width; }
            set { base.Width = value; }
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.ZoomEditStatusBar; }
        }
        protected override bool ShouldSetControlFocusAfterInvokeCommand {
            get { return false; }
        }
        protected bool NeedSendFocusToControlAfterClick { get; set; }
        protected override void AfterLoad() {
            base.AfterLoad();
            // The click handler is attached only if an editor exists after loading.
            if (Edit != null) {
                Edit.Click += new EventHandler(OnZoomEditClick);
            }
        }
        /// <summary>
        /// EditWidth is serialized only when it differs from 150, the value both constructors store
        /// in defaultWidth.
        /// </summary>
        protected override bool ShouldSerializeEditWidth() {
            return EditWidth != defaultWidth;
        }
        protected override void InvokeCommand() {
            // The flag is cleared before every invocation, so a later editor click only closes
            // menus unless the flag is set again.
            NeedSendFocusToControlAfterClick = false;
            base.InvokeCommand();
        }
        protected override ICommandUIState CreateCommandUIState(Command command) {
            DefaultValueBasedCommandUIState<int> state = new DefaultValueBasedCommandUIState<int>();
            // A null or non-integer EditValue leaves result at 0. An edit value of 250 becomes a
            // state value of 250.
            int result = 0;
            if (EditValue != null)
                int.TryParse(EditValue.ToString(), out result);
            state.Value = result;
            return state;
        }
        protected override RepositoryItem CreateEdit() {
            RepositoryItemZoomTrackBar item = new RepositoryItemZoomTrackBar();
            item.Minimum = 10;
            item.Middle = 100;
            item.Maximum = 400;
            // LargeChange and SmallChange are both 10, so each step moves the zoom by 10 within
            // the 10 to 400 range.
            item.LargeChange = 10;
            item.SmallChange = 10;
            item.SnapToMiddle = 5;
            item.AllowUseMiddleValue = true;
            return item;
        }
        protected override void RecreateItemSuperToolTip() {
            SuperTip = SuperToolTipHelper.CreateSuperToolTipDescription(GetDefaultSuperTipDescription());
        }
        void OnZoomEditClick(object sender, EventArgs e) {
            SendFocusToControl();
        }
        protected virtual void SendFocusToControl() {
            // When a ribbon hosts the item, menus are closed through the ribbon's manager.
            // Otherwise they are closed through the bar manager, if there is one.
            if(Ribbon != null) {
                Ribbon.Manager.CloseMenus();
            } else if (Manager != null) {
                Manager.CloseMenus();
            }
            if (NeedSendFocusToControlAfterClick) {
                Control.Focus();
            }
        }
    }
}
