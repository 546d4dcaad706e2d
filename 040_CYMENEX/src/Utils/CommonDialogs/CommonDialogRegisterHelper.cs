/*
 * Registers the default open, save and folder-browser dialog factories. The global UseDXDialogs
 * setting picks skinnable or standard styles, and the standard dialog is used whenever the
 * skinnable one can't be created.
 */
using System.Windows.Forms;
using CYMENEX.Utils.CommonDialogs.Internal;
using CYMENEX.XtraEditors;
namespace CYMENEX.Utils.CommonDialogs{
	static class CommonDialogRegisterHelper {
		public static void UpdateDefaultCommonDialogs() {
			// This value is read once here and captured by the lambdas, so a later change to
			// UseDXDialogs takes effect only after this method runs again.
			bool useSkinnableDialogs = WindowsFormsSettings.UseDXDialogs == DefaultBoolean.True;
			CommonDialogProvider.Instance.RegisterDefaultOpenFileDialogFactory(() => CommonDialogCreator.CreateOpenFileDialog(useSkinnableDialogs ? FileBrowserStyle.Skinnable : FileBrowserStyle.Standard)
				?? CommonDialogProvider.Instance.CreateStandardOpenFileDialog(), true);
			CommonDialogProvider.Instance.RegisterDefaultSaveFileDialogFactory(() => CommonDialogCreator.CreateSaveFileDialog(useSkinnableDialogs ? FileBrowserStyle.Skinnable : FileBrowserStyle.Standard)
				?? CommonDialogProvider.Instance.CreateStandardSaveFileDialog(), true);
			CommonDialogProvider.Instance.RegisterDefaultFolderBrowserDialogFactory(() => CommonDialogCreator.CreateFolderBrowserDialog(useSkinnableDialogs ? FolderBrowserStyle.SkinnableCompact : FolderBrowserStyle.Standard)
				?? CommonDialogProvider.Instance.CreateStandardFolderBrowserDialog(), true);
		}
	}
}
