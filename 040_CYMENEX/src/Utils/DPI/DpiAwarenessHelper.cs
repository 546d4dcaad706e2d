/*
 * Determines and sets the DPI awareness mode of a Windows Forms process, keeping one cached result
 * per thread. The setters try the thread awareness-context API first, then the process-wide
 * awareness call, then the Vista call, and stop at the first that succeeds. The getter resolves
 * the mode lazily by comparing the thread's awareness context with the predefined ones, or by
 * decoding it, and falls back to the process awareness; the result is cached until a setter or
 * ResetInternal clears it. When per-monitor V2 is set or detected, private static fields of the
 * Windows Forms DpiHelper type are written by reflection so that WinForms scales per monitor too.
 */
using CYMENEX.Data.Internal;
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
namespace CYMENEX.Utils.DPI {
	public class DpiAwarenessHelper {
		/// <summary>
		/// Thread-static, so each thread that reads Default gets its own instance and its own
		/// cached awareness.
		/// </summary>
		[ThreadStatic] static DpiAwarenessHelper _default;
		/// <summary>
		/// Per-thread counter that lets CheckIsGdiPlusUntouched act only on its first call on a
		/// thread.
		/// </summary>
		[ThreadStatic] static int gdiPlusGuard;
		/// <summary>
		/// Filled by GetDpiHelperType; while the type cannot be found it stays null and the lookup
		/// runs again on the next call.
		/// </summary>
		static Type DpiHelperType;
		public static DpiAwarenessHelper Default {
			get {
				if(_default == null) _default = new DpiAwarenessHelper();
				return _default;
			}
		}
		/// <summary>
		/// Null means not yet resolved. The getter fills it, TryW10SetDpiAware may set it directly,
		/// and SetDpiAware and ResetInternal clear it.
		/// </summary>
		DpiAwarenessKind? dpiAwareness;
		public DpiAwarenessKind DpiAwareness {
			get {
				if(!dpiAwareness.HasValue)
					dpiAwareness = Resolve();
				return dpiAwareness.Value;
			}
		}
		public DpiAwarenessKind Initialize() {
			return DpiAwareness;
		}
		/// <summary>
		/// Only PerMonitorV2 counts, so plain PerMonitor returns false and DpiUtilities then uses
		/// one application DPI.
		/// </summary>
		public bool IsPerMonitor() {
			return DpiAwareness == DpiAwarenessKind.PerMonitorV2;
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsNet6OrAboveScale() {
			return false;
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsNet7OrAboveScale() {
			return false;
		}
		public void SetDpiAware() {
			SetDpiAware(DpiAwarenessKind.System);
		}
		/// <summary>
		/// Falls back to system awareness when the awareness-context call is unavailable or fails;
		/// the process-wide per-monitor call is not tried on this path.
		/// </summary>
		public void SetPerMonitorDpiAware() {
			if(TryW10SetDpiAware(DpiAwarenessKind.PerMonitorV2)) return;
			SetDpiAware();
		}
		public void SetDpiAware(DpiAwarenessKind kind) {
			// The cache is cleared first, so the next DpiAwareness read queries the OS again even
			// if every attempt below fails.
			dpiAwareness = null;
			if(kind == DpiAwarenessKind.None || kind == 0) return;
			if(TryW10SetDpiAware(kind)) return;
			if(TryW8SetDpiAware(kind)) return;
			// The Vista call takes no mode, so this path can only make the process system-aware,
			// whatever kind was asked for.
			if(NativeVista.IsVistaOrLater)
				NativeVista.SetProcessDPIAware();
		}
		/// <summary>
		/// This API has no V2 value, so both per-monitor kinds map to plain per-monitor, and any
		/// other kind stays unaware. A missing API or an exception returns false.
		/// </summary>
		bool TryW8SetDpiAware(DpiAwarenessKind kind) {
			try {
				if(!DpiNativeMethods.IsAvailable(DpiNativeMethods.API.SetProcessDpiAwareness))
					return false;
				var awareness = DPI_AWARENESS.DPI_AWARENESS_UNAWARE;
				switch(kind) {
					case DpiAwarenessKind.System:
						awareness = DPI_AWARENESS.DPI_AWARENESS_SYSTEM_AWARE;
						break;
					case DpiAwarenessKind.PerMonitor:
					case DpiAwarenessKind.PerMonitorV2:
						awareness = DPI_AWARENESS.DPI_AWARENESS_PER_MONITOR_AWARE;
						break;
				}
				DpiNativeMethods.SetProcessDpiAwareness(awareness);
				return true;
			}
			catch { return false; }
		}
		/// <summary>
		/// Any kind not listed maps to the unaware context. The method returns the native success
		/// flag, or false if anything throws.
		/// </summary>
		bool TryW10SetDpiAware(DpiAwarenessKind kind) {
			try {
				if(!DpiNativeMethods.IsAvailable(DpiNativeMethods.API.SetProcessDpiAwarenessContext))
					return false;
				var awareness = PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_UNAWARE;
				switch(kind) {
					case DpiAwarenessKind.PerMonitor:
						awareness = PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE;
						break;
					case DpiAwarenessKind.PerMonitorV2:
						awareness = PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2;
						break;
					case DpiAwarenessKind.System:
						awareness = PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_SYSTEM_AWARE;
						break;
				}
				var result = DpiNativeMethods.SetProcessDpiAwarenessContext((int)awareness);
				// Only after a successful V2 switch are the DpiHelper fields written, and only
				// then is the cache set to PerMonitorV2 without an OS query.
				if(result && kind == DpiAwarenessKind.PerMonitorV2 && TryEnablePerMonitorV2())
				   dpiAwareness = DpiAwarenessKind.PerMonitorV2;
				// The comparison relies on enum order, so every kind ordered at or after System
				// runs the one-time GDI+ check.
				if(result && kind >= DpiAwarenessKind.System)
					CheckIsGdiPlusUntouched();
				// If V2 could not be applied, the thread's actual awareness is read. A System or
				// None result is cached so later reads skip the query, and in a managed host
				// UnableToApplyPerMonitorV2Exception.Mute is called.
				if(!result && kind == DpiAwarenessKind.PerMonitorV2) {
					var tryResult = DpiAwarenessKind.Unknown;
					if(!dpiAwareness.HasValue && TryWindows10ResolveDpiAwarenessKind(ref tryResult)) {
						if(tryResult == DpiAwarenessKind.System || tryResult == DpiAwarenessKind.None) {
							dpiAwareness = tryResult;
							if(PlatformHelper.IsManagedHostApplication())
								UnableToApplyPerMonitorV2Exception.Mute();
						}
					}
				}
				return result;
			}
			catch { return false; }
		}
		/// <summary>
		/// Initializes DpiHelper before querying and ignores whether that worked.
		/// ApplicationDpiAwarenessConfigurationException propagates. Any other failure, or both
		/// queries failing, gives Unknown.
		/// </summary>
		DpiAwarenessKind Resolve() {
			EnsureDpiHelper();
			var result = DpiAwarenessKind.None;
			try {
				if(TryWindows10ResolveDpiAwarenessKind(ref result))
					return result;
				if(TryWindows8Resolve(ref result))
					return result;
			}
			catch(ApplicationDpiAwarenessConfigurationException) {
				throw;
			}
			catch { }
			return DpiAwarenessKind.Unknown;
		}
		/// <summary>
		/// Exact comparison with predefined contexts is preferred. When the comparison API is
		/// missing, the _New helper returns null and the context is decoded by the _Old helper.
		/// </summary>
		static bool TryWindows10ResolveDpiAwarenessKind(ref DpiAwarenessKind result) {
			try {
				if(!DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetThreadDpiAwarenessContext))
					return false;
				var context = DpiNativeMethods.GetThreadDpiAwarenessContext();
				var newResult = TryWindows10ResolveDpiAwarenessKind_New(context, ref result);
				if(newResult.HasValue)
					return newResult.Value;
				return TryWindows10ResolveDpiAwarenessKind_Old(context, ref result);
			}
			catch(ApplicationDpiAwarenessConfigurationException) {
				throw;
			}
			catch { return false; }
		}
		/// <summary>
		/// The decoded value cannot tell per-monitor from per-monitor V2, so V2 is reported only
		/// when DpiHelper is already configured for it.
		/// </summary>
		static bool TryWindows10ResolveDpiAwarenessKind_Old(IntPtr context, ref DpiAwarenessKind result) {
			if(!DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetAwarenessFromDpiAwarenessContext))
				return false;
			var awareness = DpiNativeMethods.GetAwarenessFromDpiAwarenessContext(context);
			switch(awareness) {
				case DPI_AWARENESS.DPI_AWARENESS_INVALID:
					return false;
				case DPI_AWARENESS.DPI_AWARENESS_UNAWARE:
					result = DpiAwarenessKind.None;
					return true;
				case DPI_AWARENESS.DPI_AWARENESS_SYSTEM_AWARE:
					result = DpiAwarenessKind.System;
					return true;
				case DPI_AWARENESS.DPI_AWARENESS_PER_MONITOR_AWARE:
					result = DpiAwarenessKind.PerMonitor;
					if(AppConfiguredAsPerMonitorV2()) result = DpiAwarenessKind.PerMonitorV2;
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Returns null when the comparison API is missing, true on a match, and false when no
		/// listed context matches. The GDI-scaled unaware context also counts as None.
		/// </summary>
		static bool? TryWindows10ResolveDpiAwarenessKind_New(IntPtr context, ref DpiAwarenessKind result) {
			if(!DpiNativeMethods.IsAvailable(DpiNativeMethods.API.AreDpiAwarenessContextsEqual))
				return null;
			if(DpiNativeMethods.AreDpiAwarenessContextsEqual(PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_SYSTEM_AWARE, context)) {
				result = DpiAwarenessKind.System;
				return true;
			}
			if(DpiNativeMethods.AreDpiAwarenessContextsEqual(PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE_V2, context)) {
				result = DpiAwarenessKind.PerMonitorV2;
				// A V2 context at OS level leads to a check of the DpiHelper configuration, and
				// its fields are written if they are not set to V2.
				CheckIsPerMonitorV2AppConfigured();
				return true;
			}
			if(DpiNativeMethods.AreDpiAwarenessContextsEqual(PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_UNAWARE, context)
				|| DpiNativeMethods.AreDpiAwarenessContextsEqual(PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_UNAWARE_GDISCALED, context)) {
				result = DpiAwarenessKind.None;
				return true;
			}
			if(DpiNativeMethods.AreDpiAwarenessContextsEqual(PREDEFINED_DPI_AWARENESS_CONTEXTS.DPI_AWARENESS_CONTEXT_PER_MONITOR_AWARE, context)) {
				result = DpiAwarenessKind.PerMonitor;
				return true;
			}
			return false;
		}
		/// <summary>
		/// True only when DpiHelper's private static dpiAwarenessValue equals "PerMonitorV2",
		/// ignoring case. A missing type or field gives false.
		/// </summary>
		static bool AppConfiguredAsPerMonitorV2() {
			var dpiHelperType = GetDpiHelperType();
			if(dpiHelperType != null) {
				FieldInfo dpiCurrentDPIAwareness = dpiHelperType.GetField("dpiAwarenessValue", BindingFlags.NonPublic | BindingFlags.Static);
				if(dpiCurrentDPIAwareness == null)
					return false;
				if(string.Equals(dpiCurrentDPIAwareness.GetValue(null) as string, "PerMonitorV2", StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Makes WinForms behave as if it were configured for PerMonitorV2, with deviceDpi set to
		/// the system DPI width. Missing fields are skipped by the null-conditional calls, and the
		/// method returns true whenever the type was found.
		/// </summary>
		static bool TryEnablePerMonitorV2() {
			var dpiHelperType = GetDpiHelperType();
			if (dpiHelperType != null) {
				CheckIsGdiPlusUntouched();
				dpiHelperType.GetField("dpiAwarenessValue", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, "PerMonitorV2");
				dpiHelperType.GetField("enableDpiChangedHighDpiImprovements", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, true);
				dpiHelperType.GetField("enableDpiChangedMessageHandling", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, true);
				dpiHelperType.GetField("enableHighDpi", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, true);
				dpiHelperType.GetField("deviceDpi", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, DpiUtilities.Default.SystemDPI.Width);
				return true;
			}
			return false;
		}
		static void CheckIsGdiPlusUntouched() {
			// The pre-increment makes this true only on the first call on a thread. Mute is called
			// only when GDI+ is already initialized and the application is a managed host.
			if(++gdiPlusGuard == 1
				&& GdiPlus.IsInitialized
				&& PlatformHelper.IsManagedHostApplication())
			{
				GdiPlusDpiAwarenessPotentiallyBrokenException.Mute();
			}
		}
		static void CheckIsPerMonitorV2AppConfigured() {
			if(!AppConfiguredAsPerMonitorV2()) {
				if(PlatformHelper.IsManagedHostApplication())
					ApplicationDpiAwarenessIsBadlyConfiguredException.Mute();
				TryEnablePerMonitorV2();
			}
		}
		/// <summary>
		/// Process-wide fallback. This API reports no V2 value, so per-monitor always resolves to
		/// PerMonitor here.
		/// </summary>
		static bool TryWindows8Resolve(ref DpiAwarenessKind result) {
			try {
				if(!DpiNativeMethods.IsAvailable(DpiNativeMethods.API.GetProcessDpiAwareness))
					return false;
				var process = Process.GetCurrentProcess();
				var awareness = DpiNativeMethods.GetProcessDpiAwareness(process.Handle);
				switch(awareness) {
					case DPI_AWARENESS.DPI_AWARENESS_INVALID:
						return false;
					case DPI_AWARENESS.DPI_AWARENESS_UNAWARE:
						result = DpiAwarenessKind.None;
						return true;
					case DPI_AWARENESS.DPI_AWARENESS_SYSTEM_AWARE:
						result = DpiAwarenessKind.System;
						return true;
					case DPI_AWARENESS.DPI_AWARENESS_PER_MONITOR_AWARE:
						result = DpiAwarenessKind.PerMonitor;
						return true;
					default:
						return false;
				}
			}
			catch { return false; }
		}
		internal void ResetInternal() {
			dpiAwareness = null;
		}
		static Type GetDpiHelperType() { 
			if(DpiHelperType == null)
				DpiHelperType = SafeTypeResolver.GetKnownType(typeof(Control).Assembly, "System.Windows.Forms.DpiHelper", false, null);
			return DpiHelperType;
		}
		internal bool EnsureDpiHelper() {
			return InitializeDpiHelper(GetDpiHelperType()) != null;
		}
		/// <summary>
		/// A missing initializer method still returns the type. An exception from the lookup or the
		/// call returns null.
		/// </summary>
		static Type InitializeDpiHelper(Type dpiHelperType) {
			if(dpiHelperType == null) return null;
			try {
				var m = dpiHelperType.GetMethod("InitializeDpiHelperForWinforms", BindingFlags.NonPublic | BindingFlags.Static);
				if(m != null) m.Invoke(null, null);
				return dpiHelperType;
			}
			catch { return null; }
		}
	}
}
