/*
 * Translates Windows Forms AccessibleRole and AccessibleEvents values into UI Automation control
 * types and events using two static lookup tables. Each table is built on first access and then
 * reused. Roles without an entry fall back to Custom, while events without an entry yield null,
 * which lets AutomationElementProvider.RaiseAutomationEvent skip raising anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.UIAutomation {
    /// <summary>
    /// Conversion goes through the static Convert overloads and their static tables, not through
    /// entries of an instance.
    /// </summary>
    public class AutomationEnumsConverter : Dictionary<AccessibleRole, AutomationControlType> {
        /// <summary>
        /// Backing field for the role table; null until the property is first read.
        /// </summary>
        static Dictionary<AccessibleRole, AutomationControlType> accRoleToAutomationControlType;
        static Dictionary<AccessibleRole, AutomationControlType> AccessibleRoleToAutomationControlType {
            get {
                // Built on first read. Roles with no close counterpart, such as Alert, Clock or
                // Sound, map to Custom; Application, Dialog and Window all become Window, and both
                // drop-down button roles become SplitButton.
                if(accRoleToAutomationControlType == null)
                    accRoleToAutomationControlType = new Dictionary<AccessibleRole, AutomationControlType>{
                {AccessibleRole.Default, AutomationControlType.Custom},
                {AccessibleRole.Alert, AutomationControlType.Custom},
                {AccessibleRole.Animation, AutomationControlType.Custom},
                {AccessibleRole.Application, AutomationControlType.Window},
                {AccessibleRole.Border, AutomationControlType.Custom},
                {AccessibleRole.ButtonDropDown, AutomationControlType.SplitButton},
                {AccessibleRole.ButtonDropDownGrid, AutomationControlType.SplitButton},
                {AccessibleRole.ButtonMenu, AutomationControlType.MenuItem},
                {AccessibleRole.Caret, AutomationControlType.Custom},
                {AccessibleRole.Cell, AutomationControlType.DataItem},
                {AccessibleRole.Character, AutomationControlType.Custom},
                {AccessibleRole.Chart, AutomationControlType.Custom},
                {AccessibleRole.CheckButton, AutomationControlType.CheckBox},
                {AccessibleRole.Client, AutomationControlType.Pane},
                {AccessibleRole.Clock, AutomationControlType.Custom},
                {AccessibleRole.ColumnHeader, AutomationControlType.HeaderItem},
                {AccessibleRole.Column, AutomationControlType.Custom},
                {AccessibleRole.ComboBox, AutomationControlType.ComboBox},
                {AccessibleRole.Cursor, AutomationControlType.Custom},
                {AccessibleRole.Dial, AutomationControlType.Custom},
                {AccessibleRole.Dialog, AutomationControlType.Window},
                {AccessibleRole.Diagram, AutomationControlType.Custom},
                {AccessibleRole.Document, AutomationControlType.Document},
                {AccessibleRole.DropList, AutomationControlType.Menu},
                {AccessibleRole.Graphic, AutomationControlType.Image},
                {AccessibleRole.Grip, AutomationControlType.Custom},
                {AccessibleRole.Grouping, AutomationControlType.Group},
                {AccessibleRole.HelpBalloon, AutomationControlType.ToolTip},
                {AccessibleRole.HotkeyField, AutomationControlType.Edit},
                {AccessibleRole.Indicator, AutomationControlType.Thumb},
                {AccessibleRole.IpAddress, AutomationControlType.Edit},
                {AccessibleRole.Link, AutomationControlType.Hyperlink},
                {AccessibleRole.List, AutomationControlType.List},
                {AccessibleRole.ListItem, AutomationControlType.ListItem},
                {AccessibleRole.MenuBar, AutomationControlType.MenuBar},
                {AccessibleRole.MenuItem, AutomationControlType.MenuItem},
                {AccessibleRole.MenuPopup, AutomationControlType.Menu},
                {AccessibleRole.Outline, AutomationControlType.Tree},
                {AccessibleRole.OutlineItem, AutomationControlType.TreeItem},
                {AccessibleRole.OutlineButton, AutomationControlType.Button},
                {AccessibleRole.PageTab, AutomationControlType.TabItem},
                {AccessibleRole.PageTabList, AutomationControlType.Tab},
                {AccessibleRole.Pane, AutomationControlType.Pane},
                {AccessibleRole.ProgressBar, AutomationControlType.ProgressBar},
                {AccessibleRole.PushButton, AutomationControlType.Button},
                {AccessibleRole.RadioButton, AutomationControlType.RadioButton},
                {AccessibleRole.Row, AutomationControlType.Custom},
                {AccessibleRole.RowHeader, AutomationControlType.HeaderItem},
                {AccessibleRole.ScrollBar, AutomationControlType.ScrollBar},
                {AccessibleRole.Separator, AutomationControlType.Separator},
                {AccessibleRole.Slider, AutomationControlType.Slider},
                {AccessibleRole.Sound, AutomationControlType.Custom},
                {AccessibleRole.SpinButton, AutomationControlType.Spinner},
                {AccessibleRole.SplitButton, AutomationControlType.SplitButton},
                {AccessibleRole.StaticText, AutomationControlType.Text},
                {AccessibleRole.StatusBar, AutomationControlType.StatusBar},
                {AccessibleRole.Table, AutomationControlType.Table},
                {AccessibleRole.Text, AutomationControlType.Edit},
                {AccessibleRole.TitleBar, AutomationControlType.TitleBar},
                {AccessibleRole.ToolBar, AutomationControlType.ToolBar},
                {AccessibleRole.ToolTip, AutomationControlType.ToolTip},
                {AccessibleRole.WhiteSpace, AutomationControlType.Custom},
                {AccessibleRole.Window, AutomationControlType.Window} };
                return accRoleToAutomationControlType;
            }
        }
        /// <summary>
        /// Backing field for the event table; null until the property is first read.
        /// </summary>
        static Dictionary<AccessibleEvents, AutomationEvent> accEventsToAutomationEvent;
        static Dictionary<AccessibleEvents, AutomationEvent> AccessibleEventsToAutomationEvent {
            get {
                // Built on first read. Create, Destroy, Show, Hide and ParentChange all become
                // StructureChanged, and Focus and SystemForeground both become
                // AutomationFocusChanged, so the mapping cannot be reversed. Events absent here,
                // such as ValueChange or NameChange, have no counterpart.
                if(accEventsToAutomationEvent == null)
                    accEventsToAutomationEvent = new Dictionary<AccessibleEvents, AutomationEvent> {
                    {AccessibleEvents.Create, AutomationEvent.StructureChanged},
                    {AccessibleEvents.Destroy, AutomationEvent.StructureChanged},
                    {AccessibleEvents.Focus, AutomationEvent.AutomationFocusChanged},
                    {AccessibleEvents.Hide, AutomationEvent.StructureChanged},
                    {AccessibleEvents.ParentChange, AutomationEvent.StructureChanged},
                    {AccessibleEvents.Selection, AutomationEvent.SelectionItem_ElementSelected},
                    {AccessibleEvents.SelectionAdd, AutomationEvent.SelectionItem_ElementAddedToSelection},
                    {AccessibleEvents.SelectionRemove, AutomationEvent.SelectionItem_ElementRemovedFromSelection},
                    {AccessibleEvents.Show, AutomationEvent.StructureChanged},
                    {AccessibleEvents.StateChange, AutomationEvent.AutomationPropertyChanged},
                    {AccessibleEvents.SystemDialogEnd, AutomationEvent.Window_WindowClosed},
                    {AccessibleEvents.SystemDialogStart, AutomationEvent.Window_WindowOpened},
                    {AccessibleEvents.SystemForeground, AutomationEvent.AutomationFocusChanged},
                    {AccessibleEvents.SystemMenuEnd, AutomationEvent.MenuModeEnd},
                    {AccessibleEvents.SystemMenuPopupEnd, AutomationEvent.MenuClosed},
                    {AccessibleEvents.SystemMenuPopupStart, AutomationEvent.MenuOpenedEvent},
                    {AccessibleEvents.SystemMenuStart,AutomationEvent.MenuModeStart}  };
                return accEventsToAutomationEvent;
            }
        }

        /// <summary>
        /// Never fails: any role absent from the table, including a numeric value outside the enum,
        /// returns Custom, the same result as AccessibleRole.Default.
        /// </summary>
        public static AutomationControlType Convert(AccessibleRole accRole) {
            return AccessibleRoleToAutomationControlType.ContainsKey(accRole) ? AccessibleRoleToAutomationControlType[accRole] : AutomationControlType.Custom;
        }
        /// <summary>
        /// Nullable result: an event without an entry, e.g. AccessibleEvents.ValueChange, returns
        /// null, which RaiseAutomationEvent turns into false.
        /// </summary>
        public static AutomationEvent? Convert(AccessibleEvents accEvents) {
            AutomationEvent result;
            if(AccessibleEventsToAutomationEvent.TryGetValue(accEvents, out result)) return result;
            return null;
        }
    }
}
