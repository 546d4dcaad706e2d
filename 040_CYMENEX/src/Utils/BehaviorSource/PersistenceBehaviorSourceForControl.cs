/*
 * Exposes a WinForms control to the persistence behavior as a layout source, registered only for
 * control types that implement ISupportXtraSerializer. The behavior's Load event is forwarded to
 * the control's HandleCreated. Its Save event fires from HandleDestroyed, which is hooked only
 * while at least one Save handler exists. A save made during handle destruction is remembered, so
 * AllowStoreOnDetach does not ask for a second store afterwards.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.Utils.Behaviors;
using CYMENEX.Utils.Behaviors.Common;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.Utils.BehaviorSource {
	public class PersistenceBehaviorSourceForControl : IPersistenceBehaviorSource {
		Control source;
		/// <summary>
		/// Null until the handle is destroyed, then true if Save handlers were present to run.
		/// </summary>
		bool? savedOnDestroyHandle;
		public static void Register() {
			BehaviorManager.Register<Control, Behaviors.Common.PersistenceBehavior, PersistenceBehaviorSourceForControl>(source => new PersistenceBehaviorSourceForControl(source));
			BehaviorManager.Filter(typeof(PersistenceBehaviorSourceForControl), (sourceType) => {
				return typeof(ISupportXtraSerializer).IsAssignableFrom(sourceType);
			});
		}
		public static void Suppress(Type componentType) {
			BehaviorManager.Suppress(componentType, typeof(PersistenceBehaviorSourceForControl));
		}
		public PersistenceBehaviorSourceForControl(Control source) {
			this.source = source;
		}
		void IDisposable.Dispose() {
			if(source != null)
				source.HandleDestroyed -= Source_HandleDestroyed;
			savedOnDestroyHandle = null;
			source = null; saveCore = null;
			GC.SuppressFinalize(this);
		}
		ISupportXtraSerializer IPersistenceBehaviorSource.ISupportXtraSerializer {
			get { return source as ISupportXtraSerializer; }
		}
		string IPersistenceBehaviorSource.DefaultStorePath {
			get {
				// After Dispose the source is null, so an empty path is returned.
				if(source == null) return string.Empty;
				var name = source.Name;
				if(string.IsNullOrEmpty(name))
					name = source.GetType().Name;
				// For example, a control named grid1 yields grid1Layout.xml, and an unnamed
				// control uses its type name instead.
				return name + "Layout.xml";
			}
		}
		event EventHandler IPersistenceBehaviorSource.Load {
			add { source.HandleCreated += value; }
			remove { source.HandleCreated -= value; }
		}
		event EventHandler saveCore;
		event EventHandler IPersistenceBehaviorSource.Save {
			add {
				// HandleDestroyed is hooked only for the first subscriber so it is attached once,
				// and it is detached again when the last subscriber leaves.
				if(saveCore == null)
					source.HandleDestroyed += Source_HandleDestroyed;
				saveCore += value;
			}
			remove {
				saveCore -= value;
				if(saveCore == null)
					source.HandleDestroyed -= Source_HandleDestroyed;
			}
		}
		void Source_HandleDestroyed(object sender, EventArgs e) {
			this.savedOnDestroyHandle = this.saveCore != null;
			this.saveCore?.Invoke(sender, e);
		}
		bool IPersistenceBehaviorSource.AllowRestoreOnAttach {
			get { 
				// Types with LayoutControl in their hierarchy never restore on attach; other types
				// restore only once a handle exists.
				if(source != null && IsAssignableFromTypeName(source.GetType(), "LayoutControl"))
					return false;
				return source != null && source.IsHandleCreated; 
			}
		}
		bool IPersistenceBehaviorSource.AllowStoreOnDetach {
			get {
				return source != null && source.IsHandleCreated && !savedOnDestroyHandle.GetValueOrDefault();
			}
		}
		/// <summary>
		/// Compares the type and its ancestors by simple name, stopping at Control itself, which is
		/// not checked.
		/// </summary>
		static bool IsAssignableFromTypeName(Type type, string name) {
			while(type != typeof(Control)) {
				if(type.Name == name) return true;
				type = type.GetBaseType();
				return IsAssignableFromTypeName(type, name);
			}
			return false;
		}
		Control IPersistenceBehaviorSource.Owner { get { return source; } }
	}
}
