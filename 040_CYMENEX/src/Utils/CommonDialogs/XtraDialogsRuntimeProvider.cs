/*
 * Creates the skinnable dialogs by reflection from a dialogs assembly loaded at run time. The
 * first read of Instance loads the required assemblies once. If any of them is missing, the dialog
 * assembly stays null and every Create method returns null, which callers treat as a signal to use
 * standard dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.Utils;

namespace CYMENEX.Utils.CommonDialogs {
	public class XtraDialogsRuntimeProvider {
		static XtraDialogsRuntimeProvider instanceCore;
		static readonly object instanceSyncRoot = new object();
		/// <summary>
		/// Maps each supported dialog interface to the type name resolved in the dialogs assembly;
		/// only these three interfaces can be created.
		/// </summary>
		static readonly Dictionary<Type, string> dialogsFullNameMap = new Dictionary<Type, string>() {
			{ typeof(IFolderBrowserDialog), "CYMENEX.XtraEditors.XtraFolderBrowserDialog" },
			{ typeof(IOpenFileDialog), "CYMENEX.XtraEditors.XtraOpenFileDialog" },
			{ typeof(ISaveFileDialog), "CYMENEX.XtraEditors.XtraSaveFileDialog" }
		};
		/// <summary>
		/// All of these must be loaded or loadable before the dialogs assembly is used. Because
		/// this is a public static array, edits take effect only if made before the first Instance
		/// read.
		/// </summary>
		public static string[] XtraDialogsAssemblies = new string[] {
			"CYMENEX.Dialogs.Core",
			"CYMENEX.XtraDialogs",
			"CYMENEX.Data",
			"CYMENEX.Data.Desktop",
			"CYMENEX.Drawing",
			"CYMENEX.Utils",
			"CYMENEX.XtraEditors",
			"CYMENEX.XtraBars",
			"CYMENEX.XtraGrid",
			"CYMENEX.XtraTreeList",
			"CYMENEX.XtraLayout"
		};
		XtraDialogsRuntimeProvider() {
		}
		public static XtraDialogsRuntimeProvider Instance {
			get {
				if(instanceCore == null) {
					lock(instanceSyncRoot) {
						if(instanceCore == null) {
							// Initialize runs inside the lock before the instance is published, so
							// concurrent first reads do not repeat it.
							Initialize();
							instanceCore = new XtraDialogsRuntimeProvider();
						}
					}
				}
				return instanceCore;
			}
		}
		public IFolderBrowserDialog CreateFolderBrowser() {
			return CreateDialog<IFolderBrowserDialog>();
		}
		public IOpenFileDialog CreateOpenFileDialog() {
			return CreateDialog<IOpenFileDialog>();
		}
		public ISaveFileDialog CreateSaveFileDialog() {
			return CreateDialog<ISaveFileDialog>();
		}
		static TDialog CreateDialog<TDialog>() where TDialog : class, ICommonDialog {
			if(XtraDialogAssembly == null)
				return null;
			string assemblyQualifiedTypeName = GetDialogTypeFullName(typeof(TDialog));
			var type = CYMENEX.Data.Internal.SafeTypeResolver.GetKnownType(XtraDialogAssembly, assemblyQualifiedTypeName, false, null);
			if(type == null)
				return null;
			object result = Activator.CreateInstance(type);
			TDialog dialog = result as TDialog;
			// A created object that is not of the requested interface is disposed if it can be,
			// and null is returned.
			if(dialog == null && result is IDisposable)
				((IDisposable)result).Dispose();
			return dialog;
		}
		static string GetDialogTypeFullName(Type type) {
			string dialogTypeFullName;
			if(!dialogsFullNameMap.TryGetValue(type, out dialogTypeFullName) || string.IsNullOrEmpty(dialogTypeFullName))
				throw new ArgumentException("Unsupported dialog type.");
			return dialogTypeFullName;
		}
		static void Initialize() {
			foreach(string assemblyName in XtraDialogsAssemblies) {
				if(!AssemblyHelper.IsLoadedAssembly(assemblyName) && AssemblyHelper.LoadDXAssembly(assemblyName) == null)
					return;
			}
			XtraDialogAssembly = AssemblyHelper.LoadDXAssembly("CYMENEX.XtraDialogs");
		}
		static System.Reflection.Assembly XtraDialogAssembly;
	}
}
