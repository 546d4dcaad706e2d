/*
 * Connects Windows Forms controls to the native UI Automation core by calling into
 * UIAutomationCore.dll. A window procedure uses ShouldProcessMessage to spot a WM_GETOBJECT that
 * asks for the UI Automation root. EnsureReturnRawElementProvider then hands the control's
 * AutomationElementProvider to the core and stores the returned key in the message result. The
 * other wrappers look up host providers and raise automation, property, notification and structure
 * events, and ClientsAreListening lets callers skip that work when no client is connected.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace CYMENEX.UIAutomation {
    /// <summary>
    /// Rectangle in the left, top, width and height form that
    /// IRawElementProviderFragment.BoundingRectangle returns; the constructor copies a pixel
    /// Rectangle field by field, so Rectangle(10, 20, 30, 40) becomes left 10, top 20, width 30,
    /// height 40, not right and bottom coordinates.
    /// </summary>
    public struct UiaRect {
        public double left;
        public double top;
        public double width;
        public double height;
        public UiaRect(Rectangle r) {
            left = r.Left;
            top = r.Top;
            width = r.Width;
            height = r.Height;
        }
    }

    public static class Automation {
        /// <summary>
        /// Object id carried in the LParam of WM_GETOBJECT; ShouldProcessMessage and
        /// EnsureReturnRawElementProvider both reject messages with any other LParam.
        /// </summary>
        static readonly IntPtr UiaRootObjectId = new IntPtr(-25);
        /// <summary>
        /// Stays null until the first explicit opt-in in EnsureReturnRawElementProvider, so code
        /// reading it must handle null; as a set, repeated opt-ins by one object id add nothing.
        /// </summary>
        internal static HashSet<int> automationObjectIDs = null;
        const int WM_GETOBJECT = 0x003D;
        public static bool ClientsAreListening {
            [System.Security.SecuritySafeCritical]
            get { return NativeMethods.UiaClientsAreListening(); }
        }
        /// <summary>
        /// All three conditions must hold, e.g. a WM_GETOBJECT with a different object id returns
        /// false even while accessibility is enabled.
        /// </summary>
        public static bool ShouldProcessMessage(Message message) {
            return message.Msg == WM_GETOBJECT && message.LParam == UiaRootObjectId  && CYMENEX.Utils.Helpers.DXAccessibility.IsEnabled;
        }

        /// <summary>
        /// On success, stores the provider key in wmGetObjectMsg.Result and returns true; on false,
        /// Result is untouched and the caller keeps default processing. The id recording and
        /// DXAccessibility.Activate run before any check, so they happen even when the method then
        /// returns false.
        /// </summary>
        public static bool EnsureReturnRawElementProvider(IAutomationElementProviderWrapper elementProviderWrapper, ref Message wmGetObjectMsg, CYMENEX.Utils.DefaultBoolean useUIAutomation = Utils.DefaultBoolean.Default) {
            if (useUIAutomation == DefaultBoolean.True && elementProviderWrapper is BaseAccessible)
            {
                if (automationObjectIDs == null)
                    automationObjectIDs = new HashSet<int>();
                automationObjectIDs.Add(((BaseAccessible)elementProviderWrapper).ObjectId);
            }
            CYMENEX.Utils.Helpers.DXAccessibility.Activate();
            // GetUseUIAutomation resolves the Default, True or False argument into the effective
            // setting; a disabled setting or a non-root object id ends here.
            if (!CYMENEX.XtraEditors.WindowsFormsSettings.GetUseUIAutomation(useUIAutomation) || wmGetObjectMsg.LParam != Automation.UiaRootObjectId)
                return false;
            // A null wrapper and a wrapper without a provider both stop here, before the message
            // is changed.
            if (elementProviderWrapper?.AutomationElementProvider == null)
                return false;
            wmGetObjectMsg.Result = elementProviderWrapper.AutomationElementProvider.GetRawElementProviderKey(wmGetObjectMsg);
            return true;
        }
        [System.Security.SecuritySafeCritical]
        public static IRawElementProviderSimple GetHostProvider(IntPtr handle) {
            // The returned HRESULT is ignored; the caller gets whatever the out parameter
            // received.
            NativeMethods.UiaHostProviderFromHwnd(handle, out IRawElementProviderSimple provider);
            return provider;
        }
        [System.Security.SecuritySafeCritical]
        public static IntPtr ReturnRawElementProvider(IntPtr handle, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple elementProvider) {
            return NativeMethods.UiaReturnRawElementProvider(handle, wParam, lParam, elementProvider);
        }
        [System.Security.SecuritySafeCritical]
        public static int RaiseEvent(this IRawElementProviderSimple provider, AutomationEvent automationEvent) {
            return NativeMethods.UiaRaiseAutomationEvent(provider, (int)automationEvent);
        }
        [System.Security.SecuritySafeCritical]
        public static void RaisePropertyChangedEvent(this IRawElementProviderSimple provider, AutomationProperty property, object oldValue, object newValue) {
            NativeMethods.UiaRaiseAutomationPropertyChangedEvent(provider, (int)property, oldValue, newValue);
        }
        [System.Security.SecuritySafeCritical]
        public static void RaiseNotificationEvent(this IRawElementProviderSimple provider, AutomationNotificationKind notificationKind, AutomationNotificationProcessing notificationProcessing, string notificationText, string activityId) {
            NativeMethods.UiaRaiseNotificationEvent(provider, notificationKind, notificationProcessing, notificationText, activityId);
        }
        [System.Security.SecuritySafeCritical]
        public static void RaiseStructureChangedEvent(this IRawElementProviderSimple provider, StructureChangeType structureChangeType, int[] runtimeId = null) {
            // The native call needs an explicit length, so a null runtimeId is passed with length
            // 0.
            NativeMethods.UiaRaiseStructureChangedEvent(provider, structureChangeType, runtimeId, runtimeId != null ? runtimeId.Length : 0);
        }

        private static class NativeMethods {
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaReturnRawElementProvider")]
            internal static extern IntPtr UiaReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple el);
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaHostProviderFromHwnd")]
            internal static extern int UiaHostProviderFromHwnd(IntPtr hwnd, [MarshalAs(UnmanagedType.Interface), Out] out IRawElementProviderSimple provider);
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaClientsAreListening")]
            internal static extern bool UiaClientsAreListening();
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaRaiseAutomationEvent", SetLastError = true)]
            internal static extern int UiaRaiseAutomationEvent(IRawElementProviderSimple provider, int id);
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaRaiseAutomationPropertyChangedEvent", SetLastError = true)]
            internal static extern int UiaRaiseAutomationPropertyChangedEvent(IRawElementProviderSimple provider, int id, object oldValue, object newValue);
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaRaiseNotificationEvent", SetLastError = true)]
            internal static extern int UiaRaiseNotificationEvent(IRawElementProviderSimple provider, AutomationNotificationKind notificationKind, AutomationNotificationProcessing notificationProcessing, string notificationText, string activityId);
            [DllImport("UIAutomationCore.dll", CharSet = CharSet.Unicode, EntryPoint = "UiaRaiseStructureChangedEvent")]
            internal static extern int UiaRaiseStructureChangedEvent(IRawElementProviderSimple provider, StructureChangeType structureChangeType, int[] runtimeId, int runtimeIdLen);
        }
    }
}
