/*
 * Works out which DPI applies to controls and windows, and rescales control trees whose DPI
 * changes. Unless DpiAwarenessHelper reports per-monitor V2, most queries return one application
 * DPI, which is the system DPI. Under V2, a window's own DPI is used, and the DPI of the first
 * open form with a handle becomes the application DPI. Scale factors for controls whose DPI
 * changed are queued by StoreDpiScaleFactor in a weak-keyed static table and consumed by
 * RestoreDpiScaleFactorAndApplyIt. Cached DPI values live in a per-thread instance until Reset.
 */
using CYMENEX.Data.Desktop.Settings;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Helpers;
using CYMENEX.XtraEditors;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace CYMENEX.Utils.DPI {
	[DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class DpiUtilities {
		[ThreadStatic]
		static DpiUtilities _default;
		/// <summary>
		/// Private Control.deviceDpi field; when it is null, the stored-DPI getter returns -1 and
		/// the setter does nothing.
		/// </summary>
		static FieldInfo storedDeviceDpiControl = NativeField<Control>.Try("deviceDpi");
		/// <summary>
		/// Looked up by name; when Control has no such event, the add and remove helpers do
		/// nothing.
		/// </summary>
		static EventInfo storedDpiChangedBeforeParent = typeof(Control).GetEvent("DpiChangedBeforeParent");
		/// <summary>
		/// Static, so every thread and instance shares the pending scale factors; the keys do not
		/// keep controls alive.
		/// </summary>
		static WeakKeyDictionary<Control, SizeF> rootComponentsToScaleOnLoad = new WeakKeyDictionary<Control, SizeF>();
		public static DpiUtilities Default
		{
			get
			{
				if(_default == null)
					_default = new DpiUtilities();
				return _default;
			}
		}
		Size? dpi;
		public Size SystemDPI
		{
			get
			{
				if(!dpi.HasValue) dpi = GetSystemDPI();
				return dpi.Value;
			}
		}
		public void Reset()
		{
			// Also clears the awareness cache, because the awareness mode decides which DPI every
			// query picks.
			dpi = applicationDPI = null;
			DpiAwarenessHelper.Default.ResetInternal();
		}
		public Size ApplicationDPI2 { get { return TryGetApplicationDPI(); } }
		/// <summary>
		/// Under V2 it stays empty while no form has a handle, so each later read retries.
		/// </summary>
		Size? applicationDPI;
		public bool RequireDPIFontTransformation
		{
			get
			{
				// Lock and Unlock adjust a counter, so nested locks each need a matching unlock
				// before transformation applies again.
				return DpiAwarenessHelper.Default.IsPerMonitor() && dpiFontTransformationLocker == 0;
			}
		}
		int dpiFontTransformationLocker;
		public void LockDPIFontTransformation()
		{
			dpiFontTransformationLocker++;
		}
		public void UnlockDPIFontTransformation()
		{
			dpiFontTransformationLocker--;
		}
		protected Size TryGetApplicationDPI(Control useAsMainForm = null)
		{
			if(!applicationDPI.HasValue)
				return GetApplicationDPI(useAsMainForm);
			return applicationDPI.Value;
		}
		public int GetDpi(IDXControl control, bool ignoreDpiData = false)
		{
			if(control == null) return ApplicationDPI2.Width;
			return GetDpi(control.Control);
		}
		/// <summary>
		/// Under V2, the DPI of the control's form is used, or of the control itself when it has no
		/// form. Otherwise, or for null, the application DPI width is returned.
		/// </summary>
		public int GetDpi(Control ctrl)
		{
			if(!DpiAwarenessHelper.Default.IsPerMonitor())
				return ApplicationDPI2.Width;
			if (ctrl != null) {
				Form form = ctrl.FindForm();
				return form != null ? GetFormDPI(form).Width : GetFormDPI(ctrl).Width;
			}
			return ApplicationDPI2.Width;
		}
		/// <summary>
		/// Without V2, the system DPI is cached as the application DPI. Under V2, the main form
		/// supplies it, or else useAsMainForm if its handle exists; with neither, the system DPI is
		/// returned and nothing is cached.
		/// </summary>
		Size GetApplicationDPI(Control useAsMainForm = null)
		{
			if(!DpiAwarenessHelper.Default.IsPerMonitor())
			{
				applicationDPI = SystemDPI;
				return SystemDPI;
			}
			Control form = GetMainForm() ?? (useAsMainForm != null && useAsMainForm.IsHandleCreated ? useAsMainForm : null);
			if (form == null) return SystemDPI;
			applicationDPI = GetFormDPICore(form);
			return applicationDPI.Value;
		}
		public Size GetFormDPI(Control form)
		{
			// A control without a handle has no window DPI yet, so the application DPI is used.
			if(form == null || !form.IsHandleCreated || !DpiAwarenessHelper.Default.IsPerMonitor())
				return ApplicationDPI2;
			return GetFormDPICore(form, false);
		}
		public Size GetWindowDPI(IntPtr hWnd)
		{
			if(!DpiAwarenessHelper.Default.IsPerMonitor())
				return ApplicationDPI2;
			return GetWindowDPICore(hWnd, false);
		}
		/// <summary>
		/// Unlike GetFormDPI, this ignores the awareness mode. It returns Size.Empty without a
		/// handle, and 96x96 when the API is missing, throws or reports 0.
		/// </summary>
		public Size InternalGetDpiForWindow(Form form)
		{
			if(form == null || !form.IsHandleCreated)
				return Size.Empty;
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetDpiForWindow))
				{
					uint u = DpiNativeMethods.GetDpiForWindow(new HandleRef(form, form.Handle));
					if(u > 0)
						return new Size((int)u, (int)u);
				}
			}
			catch { }
			return new Size(96, 96);
		}
		/// <summary>
		/// Creates handles depth-first for the control and its whole subtree, with XtraForm
		/// deactivation suppressed until the previous flag is put back.
		/// </summary>
		public void ForceCreateHandle(Control control)
		{
			if(control == null) return;
			Size minimumSize = control.MinimumSize;
			bool deactivationState = XtraForm.SuppressDeactivation;
			XtraForm.SuppressDeactivation = true;
			IntPtr handle = control.Handle;
			foreach(Control child in control.Controls)
				ForceCreateHandle(child);
			if(minimumSize == Size.Empty)
			{
				control.MinimumSize = Size.Empty;
			}
			XtraForm.SuppressDeactivation = deactivationState;
		}
		public IntPtr InternalGetDpiAwarenessContext(Form form)
		{
			if(form == null || !form.IsHandleCreated)
				return PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_DEFAULT;
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetWindowDpiAwarenessContext))
					return DpiNativeMethods.GetWindowDpiAwarenessContext(new HandleRef(form, form.Handle));
			}
			catch { }
			return PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_DEFAULT;
		}
		/// <summary>
		/// Returns the native result, or the INVALID value when the API is missing or throws; the
		/// setter below behaves the same way.
		/// </summary>
		public DPI_HOSTING_BEHAVIOR InternalGetThreadDpiHostingBehavior()
		{
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetThreadDpiHostingBehavior))
					return DpiNativeMethods.GetThreadDpiHostingBehavior();
			}
			catch { }
			return DPI_HOSTING_BEHAVIOR.DPI_HOSTING_BEHAVIOR_INVALID;
		}
		public DPI_HOSTING_BEHAVIOR InternalSetThreadDpiHostingBehavior(DPI_HOSTING_BEHAVIOR behavior)
		{
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.SetThreadDpiHostingBehavior))
					return DpiNativeMethods.SetThreadDpiHostingBehavior(behavior);
			}
			catch { }
			return DPI_HOSTING_BEHAVIOR.DPI_HOSTING_BEHAVIOR_INVALID;
		}
		/// <summary>
		/// Both this getter and the setter below fall back to DPI_AWARENESS_CONTEXT_DEFAULT when
		/// the API is missing or throws.
		/// </summary>
		public IntPtr InternalGetThreadDpiAwarenessContext()
		{
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetThreadDpiAwarenessContext))
					return DpiNativeMethods.GetThreadDpiAwarenessContext();
			}
			catch { }
			return PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_DEFAULT;
		}
		public IntPtr InternalSetThreadDpiAwarenessContext(IntPtr context)
		{
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.SetThreadDpiAwarenessContext))
					return DpiNativeMethods.SetThreadDpiAwarenessContext(context);
			}
			catch { }
			return PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_DEFAULT;
		}
		/// <summary>
		/// A zero result or a failure falls back to the system DPI, or to the application DPI when
		/// useSystemDpi is false. GetApplicationDPI uses the default, so computing the application
		/// DPI never calls back into itself.
		/// </summary>
		Size GetFormDPICore(Control form, bool useSystemDpi = true)
		{
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetDpiForWindow))
				{
					uint u = DpiNativeMethods.GetDpiForWindow(new HandleRef(form, form.Handle));
					if(u > 0)
						return new Size((int)u, (int)u);
				}
			}
			catch { }
			return useSystemDpi ? SystemDPI : ApplicationDPI2;
		}
		Size GetWindowDPICore(IntPtr hWnd, bool useSystemDpi = true)
		{
			try
			{
				if(DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetDpiForWindow))
				{
					uint u = DpiNativeMethods.GetDpiForWindow(hWnd);
					if(u > 0)
						return new Size((int)u, (int)u);
				}
			}
			catch { }
			return useSystemDpi ? SystemDPI : ApplicationDPI2;
		}
		/// <summary>
		/// Returns the first form with a handle, in the order OpenFormsGuard gives, or null when
		/// there is none.
		/// </summary>
		public static Form GetMainForm()
		{
			foreach(Form form in OpenFormsGuard.AllForms())
			{
				if(form.IsHandleCreated)
					return form;
			}
			return null;
		}
		/// <summary>
		/// Reads one value from the screen device context and uses it for both axes. The DC is
		/// released even if the query throws.
		/// </summary>
		internal static Size GetSystemDPI()
		{
			IntPtr h0 = (IntPtr)NativeMethods.GetDC((NativeMethods.HWND)IntPtr.Zero);
			try {
				int dpiX = NativeMethods.GetDeviceCaps((NativeMethods.HDC)h0, 88);
				return new Size(dpiX, dpiX);
			}
			finally
			{
				NativeMethods.ReleaseDC(IntPtr.Zero, h0);
			}
		}
		public Size GetDpiByOwner(object owner)
		{
			int dpi = GetDpiByOwnerCore(owner);
			return new Size(dpi, dpi);
		}
		/// <summary>
		/// A look-and-feel object is replaced by its owner control. IDXControl is then tried before
		/// Control, and anything else gets the application DPI width.
		/// </summary>
		int GetDpiByOwnerCore(object owner)
		{
			UserLookAndFeel lookAndFeel = owner as UserLookAndFeel;
			if ((lookAndFeel != null) && (lookAndFeel.OwnerControl != null))
				owner = lookAndFeel.OwnerControl;
			IDXControl dpiControl = owner as IDXControl;
			if (dpiControl != null)
				return GetDpi(dpiControl, false);
			Control control = owner as Control;
			if (control != null)
				return GetDpi(control);
			return ApplicationDPI2.Width;
		}
		/// <summary>
		/// -1 means no stored DPI: transformation is not required, the control is null, or the
		/// field is missing.
		/// </summary>
		public int GetStoredDeviceDPIByControl(Control control)
		{
			if (!RequireDPIFontTransformation || control == null)
				return -1;
			int? obj = (int?)storedDeviceDpiControl?.GetValue(control);
			return obj ?? -1;
		}
		public void SetStoredDeviceDPI(Control control, int dpi)
		{
			if (!RequireDPIFontTransformation || control == null)
				return;
			storedDeviceDpiControl?.SetValue(control, dpi);
		}
		/// <summary>
		/// Divides the stored DPI by the system DPI. For example, 144 stored with a system DPI of
		/// 96 gives 1.5. With no stored DPI the factor is 1.
		/// </summary>
		public float GetFactorBetweenSystemDPIAndDeviceDPI(Control control)
		{
			int storedDpi = GetStoredDeviceDPIByControl(control);
			if (storedDpi == -1)
				return 1f;
			int systemDpi = this.SystemDPI.Width;
			return ((float)storedDpi / systemDpi);
		}
		public float GetFactorBetweenSystemDPIAndDeviceDPI(ScaleHelper scaleDPI)
		{
			int storedDpi = scaleDPI != null ? scaleDPI.ScaleDpi : -1;
			if (storedDpi == -1)
				return 1f;
			int systemDpi = this.SystemDPI.Width;
			return ((float)storedDpi / systemDpi);
		}
		/// <summary>
		/// Post-order: each control's children get the message before the control itself, and
		/// controls without handles are skipped.
		/// </summary>
		public static void RecursiveSendMessageToControls(Control.ControlCollection controlCollection, int message)
		{
			foreach(Control control in controlCollection)
			{
				RecursiveSendMessageToControls(control.Controls, message);
				if(control.IsHandleCreated)
					NativeMethods.SendMessage(control.Handle, message, IntPtr.Zero, IntPtr.Zero);
			}
		}
		public static void RecursiveSendMessageToControlWithChildren(Control control, int message)
		{
			RecursiveSendMessageToControls(control.Controls, message);
			if(control.IsHandleCreated)
				NativeMethods.SendMessage(control.Handle, message, IntPtr.Zero, IntPtr.Zero);
		}
		public void StoreDpiScaleFactor(Control control, SizeF scaleFactor)
		{
			if(DpiAwarenessHelper.Default.IsPerMonitor())
				rootComponentsToScaleOnLoad.Add(control, scaleFactor);
		}
		internal void RemoveStoredDpiScaleFactor(Control control)
		{
			Default.GetValueAndRemoveFromScaleList(control);
		}
		/// <summary>
		/// Takes the pending factor out of the table. Nothing happens when none was stored or its
		/// height is 1, since only the height is checked. The control is scaled between two
		/// messages sent to its whole subtree, and its location is put back if asked, because
		/// Control.Scale also moves it.
		/// </summary>
		public void RestoreDpiScaleFactorAndApplyIt(Control control, bool shouldCheckLocation = false)
		{
			SizeF scale = Default.GetValueAndRemoveFromScaleList(control);
			if(scale != SizeF.Empty && scale.Height != 1)
			{
				Point currentLocation = Point.Empty;
				if(shouldCheckLocation) currentLocation = control.Location;
				RecursiveSendMessageToControlWithChildren(control, 738);
				control.Scale(scale);
				RecursiveSendMessageToControlWithChildren(control, 739);
				if(shouldCheckLocation) control.Location = currentLocation;
			}
		}
		/// <summary>
		/// Without V2 the table is not read, so SizeF.Empty comes back.
		/// </summary>
		SizeF GetValueAndRemoveFromScaleList(Control control)
		{
			SizeF scale = SizeF.Empty;
			if(DpiAwarenessHelper.Default.IsPerMonitor() && rootComponentsToScaleOnLoad.TryGetValue(control, out scale))
				rootComponentsToScaleOnLoad.Remove(control);
			return scale;
		}
		/// <summary>
		/// Refuses when the control or any ancestor up to the root already has a pending factor, so
		/// a subtree is not queued twice.
		/// </summary>
		public bool AllowStoreDpiScaleFactor(Control control)
		{
			if(!DpiAwarenessHelper.Default.IsPerMonitor())
				return false;
			if(rootComponentsToScaleOnLoad.Count == 0)
				return true;
			Control root = control;
			while(root.Parent != null)
			{
				if(rootComponentsToScaleOnLoad.ContainsKey(root))
					return false;
				root = root.Parent;
			}
			return !rootComponentsToScaleOnLoad.ContainsKey(root);
		}
		public void AddDpiChangedBeforeParentEventHandler(Control control, Delegate handler)
		{
			storedDpiChangedBeforeParent?.AddEventHandler(control, handler);
		}
		public void RemoveDpiChangedBeforeParentEventHandler(Control control, Delegate handler)
		{
			storedDpiChangedBeforeParent?.RemoveEventHandler(control, handler);
		}
		/// <summary>
		/// After a reparent, a ScaleHelper built for the control's new position is compared with
		/// the current one. If their DPIs differ, the new helper is handed back through
		/// setScaleDpi, and the control is scaled at once by new factor divided by old, for example
		/// 1.5 / 1.0 = 1.5.
		/// </summary>
		public void CheckDpiScaleFactorOnParentChanged(Control control, ScaleHelper scaleDPI, bool checkIsHandleCreated, bool checkFindFormIsHandleCreated, Action<ScaleHelper> setScaleDpi)
		{
			if(control.Parent == null || (checkIsHandleCreated && !control.IsHandleCreated)
				|| !AllowStoreDpiScaleFactor(control))
				return;
			if(checkFindFormIsHandleCreated)
			{
				Form form = control.FindForm();
				if(form == null || !form.IsHandleCreated)
					return;
			}
			ScaleHelper oldScaleDPI = scaleDPI;
			ScaleHelper newScaleDPI = ScaleHelper.CreateScaleHelperByDPI(control);
			if(oldScaleDPI.ScaleDpi != newScaleDPI.ScaleDpi)
			{
				setScaleDpi(newScaleDPI);
				StoreDpiScaleFactor(control, new SizeF(newScaleDPI.ScaleFactorHorz / oldScaleDPI.ScaleFactorHorz, newScaleDPI.ScaleFactorVert / oldScaleDPI.ScaleFactorVert));
				RestoreDpiScaleFactorAndApplyIt(control);
			}
		}
		/// <summary>
		/// For example, a stored popup DPI of 96 with a helper DPI of 144 gives a ratio of 1.5. The
		/// embedded control's size is put back afterwards, so it keeps its size while its contents
		/// are rescaled.
		/// </summary>
		public void CheckDpiScaleFactorOnLoadPopupForm(Control popupForm, ScaleHelper embeddedControlScaleDPI, Control embeddedControl)
		{
			if(!DpiAwarenessHelper.Default.IsPerMonitor())
				return;
			int deviceDPI = Default.GetStoredDeviceDPIByControl(popupForm);
			int newDPI = embeddedControlScaleDPI.ScaleDpi;
			if(newDPI == deviceDPI || deviceDPI == -1)
				return;
			Size temporarySize = embeddedControl.Size;
			float ratio = ((float)newDPI / (float)deviceDPI);
			StoreDpiScaleFactor(embeddedControl, new SizeF(ratio, ratio));
			RestoreDpiScaleFactorAndApplyIt(embeddedControl);
			embeddedControl.Size = temporarySize;
		}
	}
}
