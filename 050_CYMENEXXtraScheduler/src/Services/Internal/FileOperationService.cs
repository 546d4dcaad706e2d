/*
 * Asks the user to pick a file to read or write through a common-dialog provider and returns an
 * open stream, or null when the user cancels. Both methods get a dialog from the same provider,
 * configure it, show it owned by the scheduler, and then open the chosen path. The caller owns the
 * returned stream and must dispose it.
 */
using System.IO;
using System.Windows.Forms;
using CYMENEX.Utils.CommonDialogs;

namespace CYMENEX.XtraScheduler.Services.Internal {
	public class FileOperationService : IFileOperationService
	{
		CYMENEX.Utils.CommonDialogs.Internal.CommonDialogProviderBase dialogProvider;
		public FileOperationService(SchedulerControl scheduler) {
			this.Scheduler = scheduler;
		}
		public SchedulerControl Scheduler { get; private set; }
		internal CYMENEX.Utils.CommonDialogs.Internal.CommonDialogProviderBase DialogProvider 
		{
			get {
				// Falls back to the shared provider instance whenever no provider has been
				// assigned, so assigning null restores the default.
				return dialogProvider ?? CYMENEX.Utils.CommonDialogs.Internal.CommonDialogProvider.Instance;
			}
			set {
				dialogProvider = value;
			}
		}
		public Stream OpenRead(string fileName, string filter, int filterIndex) {
			// The default dialog is preferred; the standard one is created only when the default
			// factory returns null.
			IOpenFileDialog fileDialog = DialogProvider.CreateDefaultOpenFileDialog() ?? DialogProvider.CreateStandardOpenFileDialog();
			fileDialog.Filter = filter;
			fileDialog.RestoreDirectory = true;
			fileDialog.CheckFileExists = true;
			fileDialog.CheckPathExists = true;
			fileDialog.DereferenceLinks = true;
			fileDialog.ValidateNames = true;
			fileDialog.AddExtension = true;
			fileDialog.FileName = fileName;
			fileDialog.FilterIndex = filterIndex;
			if(fileDialog.ShowDialog(Scheduler) != CYMENEX.Utils.CommonDialogs.Internal.DialogResult.OK)
				return null;
			// A path that no longer exists after the dialog closes yields null rather than an
			// exception from OpenRead.
			if(!File.Exists(fileDialog.FileName))
				return null;
			FileInfo inFi = new FileInfo(fileDialog.FileName);
			return inFi.OpenRead();
		}
		public Stream OpenWrite(string fileName, string filter, int filterIndex) {
			ISaveFileDialog fileDialog = DialogProvider.CreateDefaultSaveFileDialog() ?? DialogProvider.CreateStandardSaveFileDialog();
			fileDialog.Filter = filter;
			fileDialog.RestoreDirectory = true;
			fileDialog.CheckFileExists = false;
			fileDialog.CheckPathExists = true;
			fileDialog.OverwritePrompt = true;
			fileDialog.DereferenceLinks = true;
			fileDialog.ValidateNames = true;
			fileDialog.AddExtension = true;
			fileDialog.FileName = fileName;
			fileDialog.FilterIndex = filterIndex;
			if(fileDialog.ShowDialog(Scheduler) != CYMENEX.Utils.CommonDialogs.Internal.DialogResult.OK)
				return null;
			FileInfo file = new FileInfo(fileDialog.FileName);
			// An existing file is opened with Truncate so that old bytes beyond the new content's
			// length do not remain. FileInfo.OpenWrite opens with OpenOrCreate, which does not
			// truncate, so it is used only for a new file.
			if(file.Exists)
				return file.Open(FileMode.Truncate, FileAccess.Write);
			return new FileInfo(fileDialog.FileName).OpenWrite();
		}
	}
}
