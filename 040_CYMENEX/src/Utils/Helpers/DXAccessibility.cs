/*
 * Sends accessibility notifications for WinForms controls, first through a UI Automation element
 * provider and otherwise through the control's non-public AccessibilityNotifyClients overloads.
 * The static constructor finds both overloads by reflection and wraps each in an emitted delegate,
 * so later notifications call it directly instead of through MethodInfo.Invoke. Notifications
 * depend on IsEnabled, which follows WindowsFormsSettings.DisableAccessibility.
 * ShouldNotifyClients also requires a one-way activation flag that is set only by Activate.
 * GetAutomationElementForNotify resolves the provider that NotifyClients should raise events on,
 * and GetPreviousLabelForAccessibleName finds the label preceding a control in tab order.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.Helpers {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class DXAccessibility {
        static DXAccessibility() {
            AccessibilityNotifyClientsTwoParams = typeof(Control).GetMethod("AccessibilityNotifyClients",
                BindingFlags.Instance | BindingFlags.NonPublic, null, 
                new System.Type[] { typeof(AccessibleEvents), typeof(int) }, null);
            AccessibilityNotifyClientsThreeParams = typeof(Control).GetMethod("AccessibilityNotifyClients",
                BindingFlags.Instance | BindingFlags.NonPublic, null, 
                new System.Type[] { typeof(AccessibleEvents), typeof(int), typeof(int) }, null);
            // The delegates are built from the MethodInfo fields assigned just above, so the
            // reflection lookups must run first.
            notifyWitnTwoParams = EmitNotifyWithTwoParams(AccessibilityNotifyClientsTwoParams);
            notifyWitnThreeParams = EmitNotifyWithThreeParams(AccessibilityNotifyClientsThreeParams);
        }

        internal static readonly MethodInfo AccessibilityNotifyClientsTwoParams;
        internal static readonly MethodInfo AccessibilityNotifyClientsThreeParams;
        /// <summary>
        /// Each delegate takes the target control as its first argument, and the emitted code uses
        /// it as the instance the overload is called on.
        /// </summary>
        private static readonly Action<Control, AccessibleEvents, int> notifyWitnTwoParams;
        private static readonly Action<Control, AccessibleEvents, int, int> notifyWitnThreeParams;

        public static bool IsEnabled {
            get { return WindowsFormsSettings.DisableAccessibility != DefaultBoolean.True; }
        }
        /// <summary>
        /// Set only by Activate, and nothing shown resets it, so once true it stays true.
        /// </summary>
        static bool activatedCore;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsActivated {
            get { return activatedCore; }
        }
        public static bool ShouldNotifyClients {
            get { return IsEnabled && IsActivated; }
        }
        public static void NotifyClients(AccessibleEvents[] accEvents, AutomationElementProvider automationElement,
            Control control, int childID, int objectID = int.MinValue) {
            // Raises each event in array order with the same element, control and IDs, applying
            // the single-event rules to each one.
            foreach (AccessibleEvents accEvent in accEvents) {
                NotifyClients(accEvent, automationElement, control, childID, objectID);
            }
        }
        public static void NotifyClients(AccessibleEvents accEvent, AutomationElementProvider automationElement,
            Control control, int childID, int objectID = int.MinValue) {
            if(IsEnabled) {
                // When the automation element reports that it raised the event, the control-based
                // notification is skipped, so clients are not notified twice.
                if(automationElement?.RaiseAutomationEvent(accEvent, DefaultBoolean.Default) == true)
                    return;
                // Notifying a control without a window handle has no target, so such controls are
                // skipped silently.
                if(control != null && control.IsHandleCreated) {
                    // int.MinValue is the default that means no object ID was given, and it
                    // selects the overload taking only the child ID.
                    if(objectID == int.MinValue) {
                        notifyWitnTwoParams(control, accEvent, childID);
                        return;
                    }
                    // The arguments go in as objectID then childID, matching the overload's
                    // (event, int, int) order.
                    notifyWitnThreeParams(control, accEvent, objectID, childID);
                }
            }
        }
        public static AutomationElementProvider GetAutomationElementForNotify(BaseAccessible accessible, int childIndex = -1, int objectID = -1) {
            if(accessible == null)
                return null;
            // An accessible whose ObjectId is registered in Automation.automationObjectIDs
            // bypasses the global enable and UseUIAutomation checks. Any other accessible needs
            // both checks to pass.
            if(Automation.automationObjectIDs == null || !Automation.automationObjectIDs.Contains(accessible.ObjectId)) {
                if(!IsEnabled || !WindowsFormsSettings.GetUseUIAutomation(DefaultBoolean.Default))
                    return null;
            }
            // Each narrowing step falls back to the current accessible when the lookup gives null.
            // For example, childIndex 5 with 3 children is out of range, so the accessible is kept
            // unchanged.
            if(objectID >= 0)
                accessible = accessible.GetAccessibleById(objectID, childIndex) ?? accessible;
            if(childIndex >= 0 && childIndex < accessible.GetChildCount())
                accessible = accessible.Children[childIndex] ?? accessible;
            return accessible.AutomationElementProvider;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public static Control GetPreviousLabelForAccessibleName(Control control) {
            if(control == null || control.Parent == null)
                return null;
            // Tab order is searched within the parent's container control. If that container is
            // not a ScrollableControl, no label is looked for.
            ScrollableControl scrollableControl = control.Parent.GetContainerControl() as ScrollableControl;
            if(scrollableControl != null) {
                // Passing false to GetNextControl steps backward, so this gets the control just
                // before this one in tab order.
                Control prevControlInTabOrder = scrollableControl.GetNextControl(control, false);
                System.Windows.Forms.Label label = prevControlInTabOrder as System.Windows.Forms.Label;
                if(label != null)
                    return label;
                IAccessibleLabel accessibleLabel = prevControlInTabOrder as IAccessibleLabel;
                // A control that implements IAccessibleLabel is not itself returned. The control
                // it exposes through its Control property is returned instead.
                if(accessibleLabel != null)
                    return accessibleLabel.Control;
            }
            return null;
        }
        static Action<Control, AccessibleEvents, int> EmitNotifyWithTwoParams(MethodInfo m_Notify) {
            DynamicMethod objectIdNotify = new DynamicMethod("__m_AccessibilityNotifyClients@2",
               MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard,
               null, new System.Type[] { typeof(Control), typeof(AccessibleEvents), typeof(int) },
               typeof(DXAccessibility).Module, true);
            ILGenerator ilgen = objectIdNotify.GetILGenerator();
            // Argument 0 is the control, which becomes the instance the method is called on.
            // Arguments 1 and 2 are the event and child ID.
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldarg_1);
            ilgen.Emit(OpCodes.Ldarg_2);
            ilgen.Emit(OpCodes.Call, m_Notify);
            ilgen.Emit(OpCodes.Ret);
            return objectIdNotify.CreateDelegate(typeof(Action<Control, AccessibleEvents, int>)) as Action<Control, AccessibleEvents, int>;
        }
        static Action<Control, AccessibleEvents, int, int> EmitNotifyWithThreeParams(MethodInfo m_Notify) {
            DynamicMethod objectIdNotify = new DynamicMethod("__m_AccessibilityNotifyClients@3",
               MethodAttributes.Public | MethodAttributes.Static, CallingConventions.Standard,
               null, new System.Type[] { typeof(Control), typeof(AccessibleEvents), typeof(int), typeof(int) },
               typeof(DXAccessibility).Module, true);
            ILGenerator ilgen = objectIdNotify.GetILGenerator();
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldarg_1);
            ilgen.Emit(OpCodes.Ldarg_2);
            // The fourth argument is needed here because this overload takes two ints after the
            // event.
            ilgen.Emit(OpCodes.Ldarg_3);
            ilgen.Emit(OpCodes.Call, m_Notify);
            ilgen.Emit(OpCodes.Ret);
            return objectIdNotify.CreateDelegate(typeof(Action<Control, AccessibleEvents, int, int>)) as Action<Control, AccessibleEvents, int, int>;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Activate() {
            activatedCore = true;
        }
    }
}
