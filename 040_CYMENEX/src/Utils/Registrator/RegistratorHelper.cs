/*
 * Finds types derived from a given base type across the assemblies loaded in the current app
 * domain and passes each one to a caller-supplied CheckTypeHandler. Assemblies whose names match
 * the prefix or exact-name lists are skipped, while the required assemblies are loaded explicitly
 * and each matching type there gets its static registration method invoked. PreloadUserItemTypes
 * can run the scan ahead on the thread pool through the shared LoadingInfo; the constructor then
 * blocks until that scan finishes and reuses its result. AwaitUserItemTypes lets a caller run a
 * continuation on a captured synchronization context once the result is ready.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using CYMENEX.Data.Helpers;

namespace CYMENEX.Utils.Registrator {
	public class RegistratorHelper {
		/// <summary>
		/// Assembly names are matched against these entries with a case-insensitive StartsWith, so
		/// an entry also excludes every assembly whose name merely begins with it.
		/// </summary>
		private static readonly string[] systemNamePrefixes = new string[] {
			"mscorlib",
			"system", "microsoft", "presentationframework", "presentationcore", "uiatomationtypes",
			"extensibility", "envdte", "office", "vslangproj",
			"CYMENEX.Data".ToLower().Substring(0, "CYMENEX.Data".Length - "".Length),
			"CYMENEX.Data.Desktop".ToLower().Substring(0, "CYMENEX.Data".Length - "".Length),
			"CYMENEX.Mvvm".ToLower().Substring(0, "CYMENEX.Data".Length - "".Length),
			"CYMENEX.Utils".ToLower().Substring(0, "CYMENEX.Utils".Length - "".Length),
			"CYMENEX.XtraEditors".ToLower().Substring(0, "CYMENEX.XtraEditors".Length - "".Length),
			"CYMENEX.XtraGrid".ToLower().Substring(0, "CYMENEX.XtraGrid".Length - "".Length),
			"CYMENEX.XtraTreeList".ToLower().Substring(0, "CYMENEX.XtraGrid".Length - "".Length),
			"CYMENEX.XtraLayout".ToLower().Substring(0, "CYMENEX.XtraLayout".Length - "".Length),
			"CYMENEX.XtraNavBar".ToLower().Substring(0, "CYMENEX.XtraNavBar".Length - "".Length),
			"CYMENEX.XtraBars".ToLower().Substring(0, "CYMENEX.XtraBars".Length - "".Length),
			"CYMENEX.Design".ToLower().Substring(0, "CYMENEX.Design".Length - "".Length),
			"cymenex.vsmenuintegration", "cymenex.projects", "cymenex.win.projects", "jetbrains.", "testdriven.",
		};
		/// <summary>
		/// Unlike the prefixes, these only exclude an assembly whose whole name equals an entry,
		/// ignoring case.
		/// </summary>
		private static readonly string[] systemNamesExact = new string[] {
			"windowsbase", "windowsformsintegration", "uiautomationprovider", "uiautomationclient", "accessibility", "testdriven"
		};
		static string[] requiredDXAssemblies = {
			"CYMENEX.XtraGrid", "CYMENEX.XtraTreeList",
		};

		/// <summary>
		/// Held weakly so the helper does not keep the designer's service provider alive.
		/// </summary>
		static WeakReference serviceProviderRef;
		static LoadingInfo backgroundLoadingInfo;
		public RegistratorHelper(CheckTypeHandler handler, Type baseType, IDesignerHost designerHost) {
			if(handler != null)
				RegisterUserItems(handler, baseType, designerHost);
		}
		protected virtual void RegisterUserItems(CheckTypeHandler handler, Type baseType, IDesignerHost designerHost) {
			try {
				EnsureRootComponentType(designerHost);
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				// Returns true only after PreloadUserItemTypes has created the shared LoadingInfo;
				// this call then blocks until the background scan completes and takes its result
				// instead of scanning again.
				if(LoadingInfo.TryWaitForBackgroundLoadingComplete(baseType, assemblies))
					RegisterUserItemTypes(handler, backgroundLoadingInfo.Result);
				else {
					Type[] userItemTypes = LoadUserItemTypes(baseType, assemblies);
					RegisterUserItemTypes(handler, userItemTypes);
				}
			}
			catch {
			}
		}
		static void RegisterUserItemTypes(CheckTypeHandler handler, Type[] types) {
			for(int i = 0; i < types.Length; i++)
				if(types[i] != null)
					handler(types[i]);
		}
		/// <summary>
		/// Scans the filtered assemblies first, then loads any required assembly whose partial name
		/// was not seen among them.
		/// </summary>
		static Type[] LoadUserItemTypes(Type baseType, Assembly[] assemblies) {
			if(assemblies == null || assemblies.Length == 0)
				return Type.EmptyTypes;
			Assembly[] asms = assemblies.Where(asm => !asm.IsDynamic && !IsSystemAssembly(asm)).ToArray();
			List<Type> userItemTypes = new List<Type>();
			HashSet<string> loadedDXAssemblies = new HashSet<string>();
			foreach(var asm in asms) {
				try {
					// The name is recorded before scanning, so an assembly whose type scan fails
					// still counts as loaded.
					loadedDXAssemblies.Add(AssemblyHelper.GetPartialName(asm));
					LoadUserItemTypes(baseType, userItemTypes, asm);
				}
				catch { }
			}
			for(int i = 0; i < requiredDXAssemblies.Length; i++) {
				if(!loadedDXAssemblies.Contains(requiredDXAssemblies[i])) {
					try {
						Assembly asm = AssemblyHelper.LoadDXAssembly(requiredDXAssemblies[i]);
						if(asm != null)
							LoadUserItemTypes(baseType, userItemTypes, asm, t => {
								string registerMethodName = t.Name.Replace("RepositoryItem", "Register");
								MethodInfo res = t.GetMethod(registerMethodName, BindingFlags.Static | BindingFlags.Public);
								if(res != null)
									res.Invoke(null, null);
							});
					}
					catch { }
				}
			}
			return userItemTypes.ToArray();
		}
		static void LoadUserItemTypes(Type baseType, List<Type> userItemTypes, Assembly asm, Action<Type> onAdded = null) {
			var types = GetTypes(asm);
			foreach(var type in types) {
				// Entries can be null when GetTypes falls back to a partial list.
				if(type != null)
					if(baseType == null || type.IsSubclassOf(baseType)) {
						userItemTypes.Add(type);
						if(onAdded != null)
							onAdded(type);
					}
			}
		}
		static Type[] GetTypes(Assembly asm) {
			try {
				return asm.GetTypes();
			}
			catch(ReflectionTypeLoadException e) {
				// Types that failed to load appear as null in this array, which is why callers
				// check each entry.
				return e.Types;
			}
		}
		public static bool IsSystemAssembly(Assembly asm) {
			string asmName = asm.GetName().Name;
			return systemNamePrefixes.Any(prefix => asmName.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase)) ||
				systemNamesExact.Any(name => string.Equals(asmName, name, StringComparison.InvariantCultureIgnoreCase));
		}
		static Type EnsureRootComponentType(IDesignerHost designerHost) {
			try {
				return designerHost != null ? designerHost.GetType(designerHost.RootComponentClassName) : null;
			}
			catch {
				return null;
			}
		}
		static void EnsureRootComponentTypeName() {
			IServiceProvider serviceProvider = serviceProviderRef != null ? serviceProviderRef.Target as IServiceProvider : null;
			if(serviceProvider != null)
				EnsureRootComponentType(serviceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost);
		}
		public static void SetServiceProvider(IServiceProvider serviceProvider) {
			if(serviceProvider != null)
				serviceProviderRef = new WeakReference(serviceProvider);
		}
		public static void PreloadUserItemTypes(Type baseType) {
			EnsureRootComponentTypeName();
			if(backgroundLoadingInfo == null)
				backgroundLoadingInfo = new LoadingInfo();
			// Queues a scan only when CanLoad accepts the new base type or assembly list;
			// otherwise the previous result stays.
			LoadingInfo.StartBackgroudLoading(baseType, AppDomain.CurrentDomain.GetAssemblies());
		}
		public static IDisposable AwaitUserItemTypes(Action continuation) {
			return LoadingInfo.Await(backgroundLoadingInfo, continuation);
		}
		/// <summary>
		/// Shared state between the background scan, blocking waiters and posted continuations;
		/// Completed is reset while a scan runs and set when it ends.
		/// </summary>
		sealed class LoadingInfo {
			internal Type BaseType;
			internal Assembly[] Assemblies;
			internal Type[] Result;
			public readonly ManualResetEvent Completed;
			readonly List<Awaiter> awaiters = new List<Awaiter>();
			SynchronizationContext context;
			public LoadingInfo() {
				Assemblies = EmptyArray<Assembly>.Instance;
				Completed = new ManualResetEvent(false);
				Result = Type.EmptyTypes;
			}
			/// <summary>
			/// Example: after a scan of 40 assemblies for type X, a call with 40 assemblies and X
			/// returns false and the old Result is reused, whereas 50 assemblies or a different
			/// type store the new inputs and return true.
			/// </summary>
			public bool CanLoad(Type baseType, Assembly[] assemblies) {
				if(assemblies == null || assemblies.Length == 0)
					return false;
				if(BaseType != baseType) {
					Assemblies = assemblies;
					BaseType = baseType;
					return true;
				}
				if(assemblies.Length > Assemblies.Length) {
					BaseType = baseType;
					Assemblies = assemblies;
					return true;
				}
				return false;
			}
			IDisposable AddAwaiter(Action continuation) {
				// The context is captured only when the list goes from empty to one awaiter, so
				// all pending awaiters share it.
				if(awaiters.Count == 0)
					context = SyncHelper.TryCaptureSynchronizationContext();
				Awaiter awaiter = new Awaiter(this, continuation);
				awaiters.Add(awaiter);
				// If the scan has already finished, completion is signalled again at once so the
				// new awaiter is still posted.
				if(Completed.WaitOne(0))
					SetCompleted();
				return awaiter;
			}
			void SetCompleted() {
				SynchronizationContext ctx = context;
				context = null;
				Completed.Set();
				// Without a captured context no continuation is posted. A snapshot array is passed
				// because each awaiter removes itself from the list while the loop runs.
				if(ctx != null && awaiters.Count > 0)
					ctx.Post(state => {
						foreach(var awaiter in (Awaiter[])state)
							awaiter.OnComplete();
					}, awaiters.ToArray());
			}
			internal static void StartBackgroudLoading(Type baseType, Assembly[] assemblies) {
				if(backgroundLoadingInfo.CanLoad(baseType, assemblies)) {
					backgroundLoadingInfo.Completed.Reset();
					ThreadPool.QueueUserWorkItem(LoadUserItemTypesCallback, backgroundLoadingInfo);
				}
			}
			internal static bool TryWaitForBackgroundLoadingComplete(Type baseType, Assembly[] assemblies) {
				if(backgroundLoadingInfo == null)
					return false;
				StartBackgroudLoading(baseType, assemblies);
				backgroundLoadingInfo.Completed.WaitOne();
				return true;
			}
			internal static void LoadUserItemTypesCallback(object state) {
				LoadingInfo info = (LoadingInfo)state;
				try {
					info.Completed.Reset();
					info.Result = LoadUserItemTypes(info.BaseType, info.Assemblies);
				}
				finally {
					// Running in finally means waiters blocked on Completed are released even when
					// the scan throws, leaving Result at its previous value.
					info.SetCompleted();
				}
			}
			internal static IDisposable Await(LoadingInfo info, Action continuation) {
				if(info == null)
					return null;
				return info.AddAwaiter(continuation);
			}
			sealed class Awaiter : IDisposable {
				LoadingInfo info;
				/// <summary>
				/// Held weakly, so a continuation nobody else references may be collected and then
				/// silently skipped.
				/// </summary>
				readonly WeakReference continuationRef;
				public Awaiter(LoadingInfo info, Action continuation) {
					this.info = info;
					this.continuationRef = new WeakReference(continuation);
				}
				void IDisposable.Dispose() {
					OnDispose();
				}
				public void OnComplete() {
					Action action = continuationRef.Target as Action;
					if(action != null)
						action();
					// After running, the awaiter detaches itself, so each continuation runs at
					// most once.
					OnDispose();
				}
				void OnDispose() {
					if(info != null)
						info.awaiters.Remove(this);
					this.info = null;
					continuationRef.Target = null;
					GC.SuppressFinalize(this);
				}
			}
		}
	}
}
