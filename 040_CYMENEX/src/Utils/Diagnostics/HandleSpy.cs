/*
 * Watches window creation and destruction through the shared hook manager to record which controls
 * get native handles and how. On message 0x1 a new handle is stored with a text description and,
 * when type tracking is on, counted per control type in a TypeHandle. The call stack at that
 * moment is then matched to label the creation as normal, modal or unwanted. On message 0x2 the
 * handle is forgotten and its type's entry purged, and losing the watched container's window
 * disposes the spy. Weak references let controls be collected, so statistics are settled by
 * forcing a collection and purging dead entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Win.Hook;

namespace CYMENEX.Utils.Diagnostics
{
	/// <summary>
	/// Represents a tool of detecting which and when a control creates its handle.
	/// It also allow to watch for a specific control for handle recreation, what may represents a serious bug.
	/// </summary>
	public sealed class HandleSpy : IDisposable, IHookController
	{
		/// <summary>
		/// Represents a kind of handle creation.
		/// </summary>
		public enum HandleCreationType
		{
			/// <summary>
			/// This is a standard HWND creation, which doesn't require any special treatment.
			/// </summary>
			Normal,
			/// <summary>
			/// The handle was created while the form is shown via ShowDialog, so the form
			/// is watched for being properly disposed.
			/// </summary>
			ShowDialog,
			/// <summary>
			/// The Handle property was accessed before the handle was created in an expected way,
			/// so such a call must be re-designed.
			/// </summary>
			Unwanted
		}

		public enum HandleDestroyingType
		{
			Normal,
			NotProperlyDisposed
		}
		
		/// <summary>
		/// Represents a type-related summary statistics for handle creation.
		/// </summary>
		public class TypeHandle
		{
			/// <summary>
			/// Key of this summary in the owning dictionary; the static Purge removes entries by
			/// it.
			/// </summary>
			internal readonly Type type;

			/// <summary>
			/// File time of the last AddRef in 100-nanosecond units, so Purge can compare it
			/// directly with TimeSpan ticks.
			/// </summary>
			private long timeStamp;
			/// <summary>
			/// Weak references keep the spy from holding controls alive; a null Target marks a
			/// control that has been collected.
			/// </summary>
			private readonly IDictionary<IntPtr, WeakReference> references = new Dictionary<IntPtr, WeakReference>();
			/// <summary>
			/// One tracker per handle created under ShowDialog, reporting whether its form was
			/// disposed or only collected.
			/// </summary>
			private readonly List<DisposingTracker> disposingTrackers = new List<DisposingTracker>();

			/// <summary>
			/// Value starts at 1 for the reference the caller is about to add; AddRef then sets it
			/// to the real count.
			/// </summary>
			public TypeHandle(Type type)
			{
				this.type = type;
				Value = 1;
				Name = type.FullName;
			}

			public string Name { get; private set; }

			public int Value { get; set; }

			/// <summary>
			/// Gets a value indicating how many handles have been created or destroyed.
			/// A positive value indicates additive creation, a negative indicates destroyal of active handles.
			/// </summary>
			public int Delta { get; private set; }

			public HandleCreationType CreationType { get; private set; }
			public HandleDestroyingType DestroyingType { get; private set; }

			internal void AddRef(IntPtr hWnd, Control ctrl)
			{
				// Dictionary.Add throws on a repeated handle; Register only reaches here for a
				// handle not already in handlesMap.
				references.Add(hWnd, new WeakReference(ctrl));
				Value = references.Count;
				Delta = 1;
				timeStamp = DateTime.Now.ToFileTimeUtc();
			}

			internal void RemoveRef(Control ctrl)
			{
				// Only an existing handle is looked up, since reading Handle on a control without
				// one would create it.
				if (ctrl.IsHandleCreated)
					if (references.Remove(ctrl.Handle))
						Value = references.Count;
			}

			internal bool Purge()
			{
				// Keys are copied to an array first because the dictionary cannot be modified
				// while it is enumerated.
				var handlesToRemove = 
					references.Where(p => p.Value.Target == null).Select(p => p.Key).ToArray();
				for (int i = 0; i < handlesToRemove.Length; ++i)
				{
					references.Remove(handlesToRemove[i]);
					DisposingTracker trk;
					trk = disposingTrackers.FirstOrDefault(x => x.handle == handlesToRemove[i]);
					// A form collected before its Disposed event fired is disposed here, which
					// marks the type NotProperlyDisposed.
					if (trk != null)
						trk.Dispose();
				}
				
				Value = references.Count;
				// 1500 ms is 15,000,000 ticks. Delta becomes minus the removed count when
				// something was removed, e.g. -2 for two collected controls, or 0 once 1.5 s pass
				// with no new handle; otherwise the +1 from AddRef stays.
				if (handlesToRemove.Length > 0 || DateTime.Now.ToFileTimeUtc() - timeStamp > TimeSpan.FromMilliseconds(1500).Ticks)
					Delta = -handlesToRemove.Length;
				// Removable only when no handles remain and nothing was flagged, so unwanted or
				// undisposed types stay listed even at zero.
				return Value == 0 && (CreationType != HandleCreationType.Unwanted && DestroyingType != HandleDestroyingType.NotProperlyDisposed);
			}

			/// <summary>
			/// With a type, purges only that entry; with null, purges every entry over a copied
			/// array of values so removal during the loop is allowed.
			/// </summary>
			internal static IDictionary<Type, TypeHandle> Purge(IDictionary<Type, TypeHandle> typedHandles, Type type)
			{
				if (type != null)
				{
					TypeHandle trg;
					if (typedHandles.TryGetValue(type, out trg))
						if (trg.Purge())
							typedHandles.Remove(type);
				}
				else
				{
					// Remove redundant
					var items = typedHandles.Values.ToArray();
					for (var i = 0; i < items.Length; ++i)
						if (items[i].Purge())
							typedHandles.Remove(items[i].type);
				}
				return typedHandles;
			}

			/// <summary>
			/// Does nothing for a null control or an untracked type, which is always the case when
			/// type tracking is off.
			/// </summary>
			internal static void MarkAs(IDictionary<Type, TypeHandle> typedHandles, Control wnd,
				HandleCreationType creationType)
			{
				// set creation type
				var type = wnd != null ? wnd.GetType() : null;
				TypeHandle typeHandle;
				if (type!= null && typedHandles.TryGetValue(type, out typeHandle))
				{
					typeHandle.CreationType = creationType;
					if(creationType == HandleCreationType.ShowDialog)
						typeHandle.disposingTrackers.Add(new DisposingTracker(typeHandle, wnd));
				}
			}

			/// <summary>
			/// Unlinks itself from its TypeHandle on either path: the form's Disposed event counts
			/// as proper disposal, while Dispose called from Purge after collection marks the type
			/// NotProperlyDisposed.
			/// </summary>
			private sealed class DisposingTracker : IDisposable
			{
				internal readonly IntPtr handle;
				private TypeHandle typeHandle;
				private WeakReference ctrlRef;

				public DisposingTracker(TypeHandle typeHandle, Control ctrl)
				{
					this.typeHandle = typeHandle;
					this.ctrlRef = new WeakReference(ctrl);
					this.handle = ctrl.Handle;
					ctrl.Disposed += ctrl_Disposed;
				}

				public void Dispose()
				{
					DisposeCore(false);
					GC.SuppressFinalize(this);
				}

				private void DisposeCore(bool properDispose)
				{
					// kill control ref
					var ctrl = ctrlRef != null ? ctrlRef.Target as Control : null;
					if(ctrl!= null)
						ctrl.Disposed -= ctrl_Disposed;
					ctrlRef = null;

					// remove from parent
					if (typeHandle != null)
					{
						typeHandle.disposingTrackers.Remove(this);
						if(!properDispose)
							typeHandle.DestroyingType = HandleDestroyingType.NotProperlyDisposed;
					}
					// With both references cleared, a second DisposeCore call no longer touches
					// the parent.
					typeHandle = null;
				}

				private void ctrl_Disposed(object sender, EventArgs e)
				{
					DisposeCore(true);
					GC.SuppressFinalize(this);
				}
			}
		}

		private static class StackTraceAnalyzer
		{
			/// <summary>
			/// Matches a stack where CreateHandle is reached from the Handle getter, meaning the
			/// handle was forced by reading the property.
			/// </summary>
			private static readonly StackTracePattern getHandleCreatePattern
				= new StackTracePattern(new[]
				{
					"System.Windows.Forms.Control.CreateHandle",
					"System.Windows.Forms.Control.get_Handle"
				});
			private static readonly StackTracePattern showDialogPattern
				= new StackTracePattern(new[]
				{
					"System.Windows.Forms.Control.get_Handle",
					"System.Windows.Forms.Form.ShowDialog"
				});
			private static readonly StackTracePattern[] ignorePatterns = new[]
			{
				new StackTracePattern(new[]
				{
					"System.Windows.Forms.Control.get_Handle",
					"System.Windows.Forms.Control.SetVisibleCore"
				}),
				new StackTracePattern(new[]
				{
					"System.Windows.Forms.Control.get_Handle",
					"System.Windows.Forms.Form.Show"
				}),
				new StackTracePattern(new[]
				{
					"System.Windows.Forms.Control.get_Handle",
					"CYMENEX.Skins.DpiProvider.GetDpiScale"
				}),
				new StackTracePattern(new[]
				{
					"System.Windows.Forms.Control.get_Handle",
					"CYMENEX.Utils.DragDrop.BaseDragHelperForm.SetVisibleInactive"
				})
			};

			internal static HandleCreationType GetHandleCreationType(object sender, bool breakOn)
			{
				var stackTrace = StackTracePattern.GetStackLines(4);
				if (getHandleCreatePattern.Match(stackTrace))
				{
					// Ignore patterns are tested before the ShowDialog pattern, so a stack
					// matching both counts as Normal.
					var ignore = Array.Exists(ignorePatterns, ign => ign.Match(stackTrace));
					if (ignore)
						return HandleCreationType.Normal;

					if (showDialogPattern.Match(stackTrace))
						return HandleCreationType.ShowDialog;

					// Otherwise it's undesired operation
					if (breakOn)
						Debugger.Break();
					else
						DebugReport(sender, stackTrace, getHandleCreatePattern.StartIndex);
					return HandleCreationType.Unwanted;
				}
				else
					return HandleCreationType.Normal;
			}


			private static void DebugReport(object sender, string[] stackTrace, int startIndex)
			{
				var maxLen = stackTrace.Skip(startIndex).Max(s => s.Length);
				// Prints the stack from the index where the creation pattern matched.
				for (var i = startIndex; i < stackTrace.Length; ++i)
					Debug.WriteLine(stackTrace[i]);
			}
		}

		#region HandleSpy members
		/// <summary>
		/// Filled only when trackControls is true; read by GetTypeHandles and Exclude.
		/// </summary>
		private readonly IDictionary<Type, TypeHandle> typedHandles = new Dictionary<Type, TypeHandle>();
		private Control container;
		private readonly bool breakOnUnwantedOps;
		private readonly bool trackControlTypes;
		/// <summary>
		/// Every live handle seen, whether or not type tracking is on, mapped to its description.
		/// </summary>
		private readonly Dictionary<IntPtr, string> handlesMap = new Dictionary<IntPtr, string>();
		/// <summary>
		/// One static buffer shared by all spies for window text, sized for 1024 characters.
		/// </summary>
		private static readonly StringBuilder sb = new StringBuilder(1024);

		public IEnumerable<TypeHandle> GetTypeHandles()
		{
			// first perform cleanup
			GC.Collect();
			return TypeHandle.Purge(typedHandles, null).Values;
		}
		/// <summary>
		/// Walks the control tree depth first, dropping each control's reference from its type's
		/// count and removing a type at zero; a null container or one without a handle is skipped
		/// along with its children.
		/// </summary>
		public void Exclude(Control container)
		{
			if (container == null || !container.IsHandleCreated)
				return;

			ExcludeTypeHandle(container, container.GetType());
			foreach (Control control in container.Controls)
			{
				ExcludeTypeHandle(control, control.GetType());
				Exclude(control);
			}
		}
		 
		private void ExcludeTypeHandle(Control ctrl, Type type)
		{
			TypeHandle th;
			if (typedHandles.TryGetValue(type, out th))
			{
				th.RemoveRef(ctrl);
				if (th.Value == 0)
					typedHandles.Remove(type);
			}
		}

		public HandleSpy(Control container, bool breakOnUnwantedOps = false, bool trackControls = false)
		{
			this.container = container;
			this.breakOnUnwantedOps = breakOnUnwantedOps;
			trackControlTypes = trackControls;
			HookManager.DefaultManager.AddController(this);
		}

		public void Dispose()
		{
			HookManager.DefaultManager.RemoveController(this);
			typedHandles.Clear();
			handlesMap.Clear();
			container = null;
		}

		IntPtr IHookController.OwnerHandle
		{
			get { return IntPtr.Zero; }
		}

		#region IHookController members
		bool IHookController.InternalPreFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam)
		{
			// The handle is registered before classification so that MarkAs finds the TypeHandle
			// just created.
			if (Msg == 0x1)
			{
				Register(HWnd, wnd);

				// now check for creation pattern
				TypeHandle.MarkAs(typedHandles, wnd, 
					StackTraceAnalyzer.GetHandleCreationType(wnd, breakOnUnwantedOps));
			}
			else if (Msg == 0x2)
			{
				Unregister(HWnd, wnd);
				// The spy disposes itself here, unhooking and clearing all data.
				if (wnd == container)
					Dispose();
			}
			return false;
		}

		bool IHookController.InternalPostFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam)
		{
			return false;
		}
		#endregion

		private void Register(IntPtr handle, Control ctrl)
		{
			string item;
			// Repeated registrations of a handle are ignored, so descriptions and counts come from
			// the first one.
			if (!handlesMap.TryGetValue(handle, out item))
			{
				NativeMethods.GetWindowText(handle, sb, 1024);
				item = ctrl != null
						   ? string.Format("Name={0}, ToString={1}, Text={2}", ctrl.Name, ctrl.ToString(), sb.ToString())
						   : "Text=" + sb.ToString();
				handlesMap.Add(handle, item);

				if (trackControlTypes && ctrl != null)
				{
					var type = ctrl.GetType();
					TypeHandle typeHandle;
					if (!typedHandles.TryGetValue(type, out typeHandle))
					{
						typeHandle = new TypeHandle(type);
						typedHandles.Add(type, typeHandle);
					}
					typeHandle.AddRef(handle, ctrl);
				}
			}
		}

		private void Unregister(IntPtr HWnd, Control ctrl)
		{
			// The type entry is only purged, not decremented; the control's reference goes away
			// once it is collected.
			handlesMap.Remove(HWnd);

			if (trackControlTypes && ctrl != null)
			{
				var type = ctrl.GetType();
				TypeHandle typeHandle;
				if (typedHandles.TryGetValue(type, out typeHandle))
					TypeHandle.Purge(typedHandles, type);
			}
		}

		public IDictionary<IntPtr, string> GetAlive()
		{
			// Returns the internal map itself, so callers see later changes.
			return handlesMap;
		}
		#endregion
	}
}
