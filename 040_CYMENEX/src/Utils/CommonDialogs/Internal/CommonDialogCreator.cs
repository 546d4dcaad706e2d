/*
 * Builds common dialogs of a requested style: skinnable styles go to XtraDialogsRuntimeProvider,
 * and every other style goes to the standard dialogs of CommonDialogProvider. The skinnable path
 * returns null when the runtime provider cannot create its dialog, so callers such as
 * CommonDialogRegisterHelper add their own fallback. The internal wrapper methods adapt Windows
 * Forms dialogs to the library's dialog interfaces and pass null through unchanged.
 */
using System;
using System.ComponentModel;
namespace CYMENEX.Utils.CommonDialogs.Internal {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class CommonDialogCreator {
		static TDialogInterface CreateFileDialogInternal<TDialogInterface>(FileBrowserStyle style, Func<TDialogInterface> dxDialogCreator, Func<TDialogInterface> standardWrapperCreator) where TDialogInterface : IFileDialog {
			// Only Skinnable picks the first creator; Default and Standard both take the standard
			// wrapper.
			return style == FileBrowserStyle.Skinnable ? dxDialogCreator() : standardWrapperCreator();
		}
		static IFolderBrowserDialog CreateFolderBrowserDialogInternal(FolderBrowserStyle dialogStyle) {
			switch(dialogStyle) {
				case FolderBrowserStyle.SkinnableCompact:
					// Both skinnable cases create the same dialog and differ only in the style set
					// afterwards. If creation yields null, the style setter ignores it and null is
					// returned.
					IFolderBrowserDialog compactDialog = XtraDialogsRuntimeProvider.Instance.CreateFolderBrowser();
					StylesHelper.SetFolderBrowserDialogStyle(compactDialog, FolderBrowserDialogStyle.Compact);
					return compactDialog;
				case FolderBrowserStyle.SkinnableWide:
					IFolderBrowserDialog wideDialog = XtraDialogsRuntimeProvider.Instance.CreateFolderBrowser();
					StylesHelper.SetFolderBrowserDialogStyle(wideDialog, FolderBrowserDialogStyle.Wide);
					return wideDialog;
				default:
					return CommonDialogProvider.Instance.CreateStandardFolderBrowserDialog();
			}
		}
		public static IFolderBrowserDialog CreateFolderBrowserDialog(FolderBrowserStyle dialogStyle) {
			return CreateFolderBrowserDialogInternal(dialogStyle);
		}
		public static IOpenFileDialog CreateOpenFileDialog(FileBrowserStyle dialogStyle) {
			// Building these method-group delegates reads XtraDialogsRuntimeProvider.Instance, so
			// its one-time assembly loading runs even when the standard style is requested.
			return CreateFileDialogInternal<IOpenFileDialog>(dialogStyle, XtraDialogsRuntimeProvider.Instance.CreateOpenFileDialog, CommonDialogProvider.Instance.CreateStandardOpenFileDialog);
		}
		public static ISaveFileDialog CreateSaveFileDialog(FileBrowserStyle dialogStyle) {
			return CreateFileDialogInternal<ISaveFileDialog>(dialogStyle, XtraDialogsRuntimeProvider.Instance.CreateSaveFileDialog, CommonDialogProvider.Instance.CreateStandardSaveFileDialog);
		}
		static TDialogResult CreateDialogWrapperCore<TDialogResult, TDialog>(TDialog dialog, Func<TDialog, TDialogResult> creator) 
			where TDialogResult : System.Windows.Forms.CommonDialog
			where TDialog : System.Windows.Forms.CommonDialog {
			// A null dialog yields null instead of a wrapper around nothing.
			return dialog != null ? creator(dialog) : null;
		}
		internal static IFolderBrowserDialog CreateFolderBrowserDialogWrapper(System.Windows.Forms.FolderBrowserDialog dialog) {
			return CreateDialogWrapperCore<FolderBrowserDialogWrapperBase, System.Windows.Forms.FolderBrowserDialog>(dialog, (x) => new FolderBrowserDialogWrapperBase(x));
		}
		internal static IOpenFileDialog CreateOpenFileDialogWrapper(System.Windows.Forms.OpenFileDialog dialog) {
			return CreateDialogWrapperCore<OpenFileDialogWrapperBase, System.Windows.Forms.OpenFileDialog>(dialog, (x) => new OpenFileDialogWrapperBase(x));
		}
		internal static ISaveFileDialog CreateSaveFileDialogWrapper(System.Windows.Forms.SaveFileDialog dialog) {
			return CreateDialogWrapperCore<SaveFileDialogWrapperBase, System.Windows.Forms.SaveFileDialog>(dialog, (x) => new SaveFileDialogWrapperBase(x));
		}
	}
}
