/*
 * Implements the UI Automation provider interfaces for one accessible element by forwarding nearly
 * every query and action to its IAutomationElementProviderWrapper owner.
 * Automation.EnsureReturnRawElementProvider calls GetRawElementProviderKey to register the
 * instance with the native core, after which clients call back through the explicit interface
 * members. Bit flags in Owner.State drive the boolean helpers behind the enabled, focus, toggle,
 * selection and value answers. GetPatternProvider picks an owner-supplied pattern object or this
 * instance, using the control type map and a few fallback rules, and the Parent chain yields the
 * runtime id and selection container.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation.Patterns;
using CYMENEX.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.UIAutomation {
    public class AutomationElementProvider : MarshalByRefObject,
                                             IRawElementProviderFragmentRoot,
                                             IRawElementProviderFragment,
                                             IRawElementProviderSimple,
                                             IInvokeProvider,
                                             IToggleProvider,
                                             ISelectionProvider,
                                             ISelectionItemProvider,
                                             IValueProvider,
                                             ILegacyIAccessibleProvider {
        /// <summary>
        /// First element of the root's runtime id; GetRuntimeId puts it before the root's
        /// ElementId, and every descendant inherits it through its parents' ids.
        /// </summary>
        const int appendRuntimeId = 3;
        IAutomationElementProviderWrapper owner;
        /// <summary>
        /// Last key returned by the native core for this provider, overwritten on every
        /// WM_GETOBJECT answer.
        /// </summary>
        System.IntPtr rawElementProviderKey;
        /// <summary>
        /// Host provider cached after the first lookup; only filled for the fragment root that has
        /// a window handle, and null for all other elements.
        /// </summary>
        IRawElementProviderSimple hostRawElementProvider;
        /// <summary>
        /// Control types listed here have the named pattern served by this instance itself; types
        /// missing from the map rely on the fallback rules in IsDefaultPatternSupported or on a
        /// provider the owner supplies.
        /// </summary>
        static Dictionary<AutomationControlType, AutomationPattern[]> defaultPatternSupportMap = new Dictionary<AutomationControlType, AutomationPattern[]> {
            { AutomationControlType.Button, new[] { AutomationPattern.Invoke } },
            { AutomationControlType.CheckBox, new[] { AutomationPattern.Toggle } },
            { AutomationControlType.ComboBox, new[] { AutomationPattern.Value } },
            { AutomationControlType.Document, new[] { AutomationPattern.Text } },
            { AutomationControlType.Edit, new[] { AutomationPattern.Value } },
            { AutomationControlType.Hyperlink, new[] { AutomationPattern.Invoke } },
            { AutomationControlType.List, new[] { AutomationPattern.Selection } },
            { AutomationControlType.ListItem, new[] { AutomationPattern.SelectionItem } },
            { AutomationControlType.MenuItem, new[] { AutomationPattern.Invoke } },
            { AutomationControlType.ProgressBar, new[] { AutomationPattern.Value } },
            { AutomationControlType.RadioButton, new[] { AutomationPattern.SelectionItem } },
            { AutomationControlType.SplitButton, new[] { AutomationPattern.Invoke } },
            { AutomationControlType.Tab, new[] { AutomationPattern.Selection } },
            { AutomationControlType.TabItem, new[] { AutomationPattern.SelectionItem } },
        };
        public AutomationElementProvider(IAutomationElementProviderWrapper owner) {
            this.owner = owner;
        }
        internal IAutomationElementProviderWrapper Owner {
            get { return owner; }
        }
        public IntPtr Handle {
            get { return Owner.Handle; }
        }
        /// <summary>
        /// Each call hands this instance to the native core again and replaces the stored key with
        /// the new result.
        /// </summary>
        internal System.IntPtr GetRawElementProviderKey(Message wmGetObjectMsg) {
            rawElementProviderKey = Automation.ReturnRawElementProvider(wmGetObjectMsg.HWnd, wmGetObjectMsg.WParam, wmGetObjectMsg.LParam, this);
            return rawElementProviderKey;
        }
        public AutomationElementProvider Parent {
            get { return Owner.ParentElementProvider; }
        }
        private bool IsEnabled {
            get { return (Owner.State & AutomationElementState.Enabled) != 0; }
        }
        private bool IsFocused {
            get { return (Owner.State & AutomationElementState.Focused) != 0; }
        }
        private bool IsOffScreen {
            get { return (Owner.State & AutomationElementState.Offscreen) != 0; }
        }
        private bool IsPassword {
            get { return (Owner.State & AutomationElementState.Protected) != 0; }
        }
        private bool IsReadOnly {
            get { return (Owner.State & AutomationElementState.ReadOnly) != 0; }
        }
        private bool IsIndeterminate {
            get { return (Owner.State & AutomationElementState.Indeterminate) != 0; }
        }
        private bool IsChecked {
            get { return (Owner.State & AutomationElementState.Checked) != 0; }
        }
        private bool IsMultiSelectable {
            get { return (Owner.State & AutomationElementState.MultiSelectable) != 0; }
        }
        /// <summary>
        /// Radio buttons report selection through the Checked flag, so a checked radio button
        /// counts as selected even when its Selected flag is clear.
        /// </summary>
        private bool IsSelected {
            get {
                if(Owner.ControlType == AutomationControlType.RadioButton)
                 return (Owner.State & AutomationElementState.Checked) != 0;
                return (Owner.State & AutomationElementState.Selected) != 0;
            }
        }
        /// <summary>
        /// Builds the id recursively from the root down: a root with ElementId 7 yields
        /// [appendRuntimeId, 7], its child with ElementId 2 yields [appendRuntimeId, 7, 2], and
        /// each deeper level adds one element. The recursion is as deep as the element's Parent
        /// chain.
        /// </summary>
        int[] GetRuntimeId() {
            if(Parent == null)
                return new[] { AutomationElementProvider.appendRuntimeId, Owner.ElementId };
            int[] parentIds = Parent.GetRuntimeId();
            int[] result = new int[parentIds.Length + 1];
            parentIds.CopyTo(result, 0);
            result[parentIds.Length] = Owner.ElementId;
            return result;
        }
        void ILegacyIAccessibleProvider.Select(int flagsSelect) {
            Owner.InvokeLegacyIAccessibleSelect(flagsSelect);
        }
        void ILegacyIAccessibleProvider.DoDefaultAction() {
            Owner.DoDefaultAction();
        }
        void ILegacyIAccessibleProvider.SetValue(string szValue) {
            Owner.Value = szValue;
        }
        object ILegacyIAccessibleProvider.GetIAccessible() {
            return Owner.GetLegacyIAccessible();
        }
        int ILegacyIAccessibleProvider.ChildId {
            // Always 0, so the legacy view describes the element itself rather than a child.
            get { return 0; }
        }
        string ILegacyIAccessibleProvider.Name {
            get { return Owner.Name; }
        }
        string ILegacyIAccessibleProvider.Value {
            // Goes through IValueProvider.Value, so a protected element throws
            // UnauthorizedAccessException here as well.
            get { return ((IValueProvider)this).Value; }
        }
        string ILegacyIAccessibleProvider.Description {
            get { return Owner.Description; }
        }
        int ILegacyIAccessibleProvider.Role {
            get { return Owner.GetLegacyIAccessibleRole(); }
        }
        int ILegacyIAccessibleProvider.State {
            get { return Owner.GetLegacyIAccessibleState(); }
        }
        string ILegacyIAccessibleProvider.Help {
            get { return Owner.HelpText; }
        }
        string ILegacyIAccessibleProvider.KeyboardShortcut {
            get { return Owner.KeyboardShortcut; }
        }
        IRawElementProviderSimple[] ILegacyIAccessibleProvider.GetSelection() {
            // Always a one-element array holding whatever GetSelectedElementProvider returns.
            return new IRawElementProviderSimple[] { Owner.GetSelectedElementProvider() };
        }
        string ILegacyIAccessibleProvider.DefaultAction {
            get { return Owner.DefaultAction; }
        }
        #region IRawElementProviderSimple Members
        IRawElementProviderSimple IRawElementProviderSimple.HostRawElementProvider {
            [System.Security.SecuritySafeCritical]
            get {
                // Only the fragment root with a real window handle asks the core for a host
                // provider; other elements, and a root without a handle, return null.
                if(hostRawElementProvider == null && FragmentRoot == this && Handle != IntPtr.Zero) {
                    hostRawElementProvider = Automation.GetHostProvider(Handle);
                }

                return hostRawElementProvider;
            }
        }
        #endregion

        #region IRawElementProviderFragment Members
        public IRawElementProviderFragmentRoot FragmentRoot {
            get { return Owner.RootElementProvider; }
        }
        /// <summary>
        /// Marks the provider as server side and asks the core to call it under COM threading
        /// rules.
        /// </summary>
        ProviderOptions IRawElementProviderSimple.ProviderOptions {
            //see http://msdn.microsoft.com/en-us/library/ms752385.aspx
            get { return ProviderOptions.ServerSideProvider | ProviderOptions.UseComThreading; }
        }
        UiaRect IRawElementProviderFragment.BoundingRectangle {
            // Owner.Bounds is copied as is, so its coordinates reach the client unchanged.
            get { return new UiaRect(Owner.Bounds); }
        }
        int[] IRawElementProviderFragment.GetRuntimeId() {
           return GetRuntimeId();
        }

        IRawElementProviderSimple[] IRawElementProviderFragment.GetEmbeddedFragmentRoots() {
            // Null means this element hosts no embedded fragment roots.
            return null;
        }
        IRawElementProviderFragment IRawElementProviderFragmentRoot.ElementProviderFromPoint(double x, double y) {
            return Owner.ElementProviderFromPoint(x, y);
        }

        IRawElementProviderFragment IRawElementProviderFragment.Navigate(NavigateDirection direction) {
            return Owner.Navigate(direction);
        }
        IRawElementProviderFragment IRawElementProviderFragmentRoot.GetFocus() {
            return Owner.GetFocus();
        }
        void IRawElementProviderFragment.SetFocus() {
            Owner.SetFocus();
        }
        #endregion
        #region IRawElementProviderSimple Members
        object IRawElementProviderSimple.GetPatternProvider(int patternId) {
            // The native id is cast straight to the enum, so ids with no named member still reach
            // the owner as numeric values.
            AutomationPattern pattern = (AutomationPattern)patternId;
            return GetPatternProvider(pattern);
        }
        /// <summary>
        /// A provider from the owner wins; otherwise this instance serves a supported default
        /// pattern, and null tells the client the pattern is unsupported.
        /// </summary>
        object GetPatternProvider(AutomationPattern pattern) {
            object customProvider = Owner.GetPatternProvider(pattern);
            if(customProvider != null)
                return customProvider;
            if(IsDefaultPatternSupported(pattern))
                return this;
            return null;
        }
        /// <summary>
        /// The owner can veto any default pattern. Beyond the map, LegacyIAccessible is offered
        /// whenever not vetoed, Value when Owner.Value is non-empty, and Invoke when the owner has
        /// a default action unless the element is a TabItem. Example: an Edit maps only to Value,
        /// so an Invoke request succeeds only if HasDefaultAction is true.
        /// </summary>
        bool IsDefaultPatternSupported(AutomationPattern pattern) {
            if(!Owner.IsDefaultPatternSupported(pattern))
                return false;
            bool defaultPatternSupported = false;
            AutomationPattern[] defaultPatterns;
            var controlType = Owner.ControlType;
            if(defaultPatternSupportMap.TryGetValue(Owner.ControlType, out defaultPatterns))
                defaultPatternSupported = defaultPatterns.Contains(pattern);
            if(!defaultPatternSupported && pattern == AutomationPattern.LegacyIAccessible)
                return true;
            if(!defaultPatternSupported && pattern == AutomationPattern.Value && !string.IsNullOrEmpty(Owner.Value))
                return true;
            if(!defaultPatternSupported && controlType != AutomationControlType.TabItem && pattern == AutomationPattern.Invoke && Owner.HasDefaultAction)
                return true;
            return defaultPatternSupported;
        }
        /// <summary>
        /// Returns false at once when no client listens. A ValueChange is first raised as a value
        /// property change; if no range value or value pattern exists, the event map is tried, and
        /// events missing from it, ValueChange among them, return false.
        /// </summary>
        public bool RaiseAutomationEvent(AccessibleEvents accessibleEvent, DefaultBoolean useUIAutomation = DefaultBoolean.Default) {
            if(!Automation.ClientsAreListening)
                return false;
            if(accessibleEvent == AccessibleEvents.ValueChange)
                if(RaiseValueChanged()) return true;
            AutomationEvent? automationEvent = AutomationEnumsConverter.Convert(accessibleEvent);
            if(automationEvent == null)
                return false;
            return RaiseAutomationEvent(automationEvent.Value);
        }
        bool RaiseValueChanged() {
            // RangeValue is tried before Value, so an element exposing both reports only its range
            // value.
            IRangeValueProvider rangeValueProvider = GetPatternProvider(AutomationPattern.RangeValue) as IRangeValueProvider;
            if(rangeValueProvider != null) {
                RaisePropertyChangedEvent(AutomationProperty.RangeValueValue, rangeValueProvider.Value, rangeValueProvider.Value);
                return true;
            }
            IValueProvider valueProvider = GetPatternProvider(AutomationPattern.Value) as IValueProvider;
            if(valueProvider != null) {
                string value;
                // The Value getter throws for password elements; the event is then raised with an
                // empty string, so the protected value is never sent.
                try {
                    value = valueProvider.Value;
                }
                catch(UnauthorizedAccessException) {
                    value = string.Empty;
                }
                RaisePropertyChangedEvent(AutomationProperty.ValueValue, value, value);
                return true;
            }
            return false;
        }
        public bool RaiseAutomationEvent(AutomationEvent automationEvent) {
            // True only when the native HRESULT is 0.
            return Automation.RaiseEvent(this, automationEvent) == 0;
        }
        public void RaisePropertyChangedEvent(AutomationProperty property, object oldValue, object newValue) {
            // Skipped when UI Automation is off in the global settings or no client listens,
            // whereas RaiseAutomationEvent(AutomationEvent) calls the core without these checks.
            if (!CYMENEX.XtraEditors.WindowsFormsSettings.GetUseUIAutomation(DefaultBoolean.Default) || !Automation.ClientsAreListening)
                return;
            Automation.RaisePropertyChangedEvent(this, property, oldValue, newValue);
        }
        /// <summary>
        /// An owner-supplied value takes precedence over every built-in answer below; a null return
        /// leaves the property to the core's default.
        /// </summary>
        object IRawElementProviderSimple.GetPropertyValue(int propertyId) {
            AutomationProperty automationProperty = (AutomationProperty)propertyId;
            object propertyValue = Owner.GetPropertyValue(automationProperty);
            if(propertyValue != null)
                return propertyValue;
            switch(automationProperty) {
                case AutomationProperty.AccessKey:
                    return Owner.KeyboardShortcut;
                case AutomationProperty.AcceleratorKey:
                    return Owner.AcceleratorKey;
                case AutomationProperty.Name:
                    return Owner.Name;
                case AutomationProperty.ControlType:
                    return Owner.ControlType;
                case AutomationProperty.IsEnabled:
                    return IsEnabled;
                case AutomationProperty.HelpText:
                    return Owner.HelpText;
                case AutomationProperty.ProcessId:
                    // Windowless elements, and handles whose process lookup gives 0, report no
                    // process id.
                    if(Handle == IntPtr.Zero)
                        return null;
                    CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetWindowThreadProcessId(Handle, out int lpdwProcessId);
                    return lpdwProcessId == 0 ? null : (object)lpdwProcessId;
                case AutomationProperty.BoundingRectangle:
                    return ((IRawElementProviderFragment)this).BoundingRectangle;
                case AutomationProperty.ValueValue:
                    // Null when no value pattern applies; for a password element the Value getter
                    // throws UnauthorizedAccessException.
                    return (GetPatternProvider(AutomationPattern.Value) as IValueProvider)?.Value;
                case AutomationProperty.IsPassword:
                    return IsPassword;
                case AutomationProperty.HasKeyboardFocus:
                    return IsFocused;
                case AutomationProperty.IsOffscreen:
                    return IsOffScreen;
                case AutomationProperty.NativeWindowHandle:
                    return Handle;
                case AutomationProperty.FullDescription:
                    return Owner.Description;
                case AutomationProperty.Culture:
                    // Taken from the current thread's UI culture as an LCID, not from the element.
                    return System.Threading.Thread.CurrentThread.CurrentUICulture.LCID;
                case AutomationProperty.AutomationId:
                    return Owner.AutomationId;
                case AutomationProperty.ClassName:
                    return Owner.ClassName;
                case AutomationProperty.LocalizedControlType:
                    return Owner.LocalizedControlType;
                case AutomationProperty.PositionInSet:
                    return owner.PositionInSet;
                case AutomationProperty.SizeOfSet:
                    return owner.SizeOfSet;
                case AutomationProperty.Level:
                    return owner.Level;
                default:
                    return null;
            }
        }
        #endregion
        #region IInvokeProvider Members
        void IInvokeProvider.Invoke() {
            CallDoDefaultAction();
        }
        /// <summary>
        /// Invoke and Toggle both come here; nothing happens for a windowless element or a disabled
        /// window.
        /// </summary>
        void CallDoDefaultAction() {
            if(Handle == IntPtr.Zero)
                return;
            if(!CYMENEX.Utils.Drawing.Helpers.NativeMethods.IsWindowEnabled(Handle))
                return;
            Owner.DoDefaultAction();
        }
        #endregion
        #region IToggleProvider Members
        void IToggleProvider.Toggle() {
            CallDoDefaultAction();
        }
        /// <summary>
        /// Indeterminate is checked first, so a state with both Indeterminate and Checked reports
        /// Indeterminate.
        /// </summary>
        ToggleState IToggleProvider.ToggleState {
            get {
                if(IsIndeterminate)
                    return ToggleState.Indeterminate;
                else if(!IsChecked)
                    return ToggleState.Off;
                else
                    return ToggleState.On;
            }
        }
        #endregion
        #region ISelectionProvider Members
        IRawElementProviderSimple[] ISelectionProvider.GetSelection() {
            IRawElementProviderSimple[] result = new[] { Owner.GetSelectedElementProvider() };
            return result;
        }

        bool ISelectionProvider.CanSelectMultiple {
            get { return IsMultiSelectable; }
        }

        bool ISelectionProvider.IsSelectionRequired {
            // Always the opposite of CanSelectMultiple.
            get { return !IsMultiSelectable; }
        }
        #endregion
        #region ISelectionItemProvider Members
        void ISelectionItemProvider.Select() {
            Owner.Select();
        }
        bool ISelectionItemProvider.IsSelected {
            get { return IsSelected; }
        }
        void ISelectionItemProvider.AddToSelection() {
            Owner.AddToSelection();
        }
        void ISelectionItemProvider.RemoveFromSelection() {
            Owner.RemoveFromSelection();
        }
        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer {
            // The parent provider serves as the selection container; it is null for an element
            // without a parent.
            get { return Parent; }
        }
        #endregion
        #region IValueProvider Members
        void IValueProvider.SetValue(string value) {
            Owner.Value = value;
        }
        bool IValueProvider.IsReadOnly {
            get { return IsReadOnly; }
        }
        string IValueProvider.Value {
            get {
                // Protected elements never expose their value; RaiseValueChanged catches this
                // exception and sends an empty string.
                if(IsPassword)
                    throw new UnauthorizedAccessException();
                return Owner.Value;
            }
        }
        #endregion
    }
}
