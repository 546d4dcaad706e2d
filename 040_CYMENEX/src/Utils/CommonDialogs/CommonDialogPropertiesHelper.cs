/*
 * Copies dialog settings in both directions between the library's dialog interfaces and the
 * Windows Forms dialog classes, with one overload per dialog kind. Each overload first casts its
 * arguments to the parent types and calls the overload one level up. An open-file copy therefore
 * runs the common, then the file-dialog, then the open-file assignments, in that order. The
 * interface-to-control overloads and the control-to-interface overloads name the same properties
 * one for one. The common-dialog level copies nothing and only ends the chain.
 */
using System.Windows.Forms;
using CYMENEX.Utils.CommonDialogs.Internal;

namespace CYMENEX.Utils.CommonDialogs
{
	static class CommonDialogPropertiesHelper
	{
		#region Assign
		/// <summary>
		/// Base of the interface-to-control chain: every more specific overload reaches it, but
		/// there is no shared setting at this level to copy.
		/// </summary>
		public static void AssignProperties(ICommonDialog fromICommonDialog, CommonDialog toCommonDialog)
		{
			//no properties to assign
		}
		public static void AssignProperties(IFolderBrowserDialog fromIFolderBrowserDialog, FolderBrowserDialog toFolderBrowserDialog)
		{
			// The cast is what selects the base overload. Without it, overload resolution would
			// pick this same method again and recurse without end.
			AssignProperties((ICommonDialog)fromIFolderBrowserDialog, toFolderBrowserDialog);

			toFolderBrowserDialog.Description = fromIFolderBrowserDialog.Description;
			toFolderBrowserDialog.RootFolder = fromIFolderBrowserDialog.RootFolder;
			toFolderBrowserDialog.SelectedPath = fromIFolderBrowserDialog.SelectedPath;
			toFolderBrowserDialog.ShowNewFolderButton = fromIFolderBrowserDialog.ShowNewFolderButton;
		}
		public static void AssignProperties(IFileDialog fromIFileDialog, FileDialog toFileDialog)
		{
			AssignProperties((ICommonDialog)fromIFileDialog, toFileDialog);

			toFileDialog.AddExtension = fromIFileDialog.AddExtension;
			toFileDialog.CheckFileExists = fromIFileDialog.CheckFileExists;
			toFileDialog.CheckPathExists = fromIFileDialog.CheckPathExists;
			// Places are appended to the target's existing CustomPlaces rather than replacing
			// them, so a target that already holds entries, or is filled twice, ends up with both
			// sets. Each item goes through ConvertTo on the way.
			foreach (var item in fromIFileDialog.CustomPlaces)
				toFileDialog.CustomPlaces.Add(item.ConvertTo());
			toFileDialog.DefaultExt = fromIFileDialog.DefaultExt;
			toFileDialog.DereferenceLinks = fromIFileDialog.DereferenceLinks;
			toFileDialog.FileName = fromIFileDialog.FileName;
			toFileDialog.Filter = fromIFileDialog.Filter;
			toFileDialog.FilterIndex = fromIFileDialog.FilterIndex;
			toFileDialog.InitialDirectory = fromIFileDialog.InitialDirectory;
			toFileDialog.RestoreDirectory = fromIFileDialog.RestoreDirectory;
			toFileDialog.ShowHelp = fromIFileDialog.ShowHelp;
			toFileDialog.SupportMultiDottedExtensions = fromIFileDialog.SupportMultiDottedExtensions;
			toFileDialog.Title = fromIFileDialog.Title;
			toFileDialog.ValidateNames = fromIFileDialog.ValidateNames;
		}
		public static void AssignProperties(IOpenFileDialog fromIOpenFileDialog, OpenFileDialog toOpenFileDialog)
		{
			// Casting to IFileDialog routes through the file-dialog overload, which in turn runs
			// the common-dialog one, before the open-file-only flags below are set.
			AssignProperties((IFileDialog)fromIOpenFileDialog, toOpenFileDialog);

			toOpenFileDialog.Multiselect = fromIOpenFileDialog.Multiselect;
			toOpenFileDialog.ReadOnlyChecked = fromIOpenFileDialog.ReadOnlyChecked;
			toOpenFileDialog.ShowReadOnly = fromIOpenFileDialog.ShowReadOnly;
		}
		public static void AssignProperties(ISaveFileDialog fromISaveFileDialog, SaveFileDialog toSaveFileDialog)
		{
			// Same chaining as for open-file dialogs: the shared file-dialog settings go first,
			// then the two prompt flags that only save dialogs have.
			AssignProperties((IFileDialog)fromISaveFileDialog, toSaveFileDialog);

			toSaveFileDialog.CreatePrompt = fromISaveFileDialog.CreatePrompt;
			toSaveFileDialog.OverwritePrompt = fromISaveFileDialog.OverwritePrompt;
		}

		/// <summary>
		/// Start of the reverse direction, reading from a Windows Forms dialog into an interface.
		/// Like its counterpart above, it has nothing to copy.
		/// </summary>
		public static void AssignProperties(CommonDialog fromCommonDialog, ICommonDialog toICommonDialog)
		{
			//no properties to assign
		}
		public static void AssignProperties(FolderBrowserDialog fromFolderBrowserDialog, IFolderBrowserDialog toIFolderBrowserDialog)
		{
			AssignProperties(fromFolderBrowserDialog, (ICommonDialog)toIFolderBrowserDialog);

			toIFolderBrowserDialog.Description = fromFolderBrowserDialog.Description;
			toIFolderBrowserDialog.RootFolder = fromFolderBrowserDialog.RootFolder;
			toIFolderBrowserDialog.SelectedPath = fromFolderBrowserDialog.SelectedPath;
			toIFolderBrowserDialog.ShowNewFolderButton = fromFolderBrowserDialog.ShowNewFolderButton;
		}
		public static void AssignProperties(FileDialog fromFileDialog, IFileDialog toIFileDialog)
		{
			AssignProperties(fromFileDialog, (ICommonDialog)toIFileDialog);

			toIFileDialog.AddExtension = fromFileDialog.AddExtension;
			toIFileDialog.CheckFileExists = fromFileDialog.CheckFileExists;
			toIFileDialog.CheckPathExists = fromFileDialog.CheckPathExists;
			// Mirror of the forward copy: each Windows Forms place is turned back with ConvertFrom
			// and appended, and any places already on the interface are kept.
			foreach (var item in fromFileDialog.CustomPlaces)
				toIFileDialog.CustomPlaces.Add(item.ConvertFrom());
			toIFileDialog.DefaultExt = fromFileDialog.DefaultExt;
			toIFileDialog.DereferenceLinks = fromFileDialog.DereferenceLinks;
			toIFileDialog.FileName = fromFileDialog.FileName;
			toIFileDialog.Filter = fromFileDialog.Filter;
			toIFileDialog.FilterIndex = fromFileDialog.FilterIndex;
			toIFileDialog.InitialDirectory = fromFileDialog.InitialDirectory;
			toIFileDialog.RestoreDirectory = fromFileDialog.RestoreDirectory;
			toIFileDialog.ShowHelp = fromFileDialog.ShowHelp;
			toIFileDialog.SupportMultiDottedExtensions = fromFileDialog.SupportMultiDottedExtensions;
			toIFileDialog.Title = fromFileDialog.Title;
			toIFileDialog.ValidateNames = fromFileDialog.ValidateNames;
		}
		public static void AssignProperties(OpenFileDialog fromOpenFileDialog, IOpenFileDialog toIOpenFileDialog)
		{
			AssignProperties(fromOpenFileDialog, (IFileDialog)toIOpenFileDialog);

			toIOpenFileDialog.Multiselect = fromOpenFileDialog.Multiselect;
			toIOpenFileDialog.ReadOnlyChecked = fromOpenFileDialog.ReadOnlyChecked;
			toIOpenFileDialog.ShowReadOnly = fromOpenFileDialog.ShowReadOnly;
		}
		public static void AssignProperties(SaveFileDialog fromSaveFileDialog, ISaveFileDialog toISaveFileDialog)
		{
			AssignProperties(fromSaveFileDialog, (IFileDialog)toISaveFileDialog);

			toISaveFileDialog.CreatePrompt = fromSaveFileDialog.CreatePrompt;
			toISaveFileDialog.OverwritePrompt = fromSaveFileDialog.OverwritePrompt;
		}
		#endregion
	}
}
