/*
 * Helpers for dialog style values: one applies a folder-browser layout to a dialog that supports
 * it, and one tells whether a boxed style enum value is skinnable.
 */
using System;
using System.ComponentModel;
namespace CYMENEX.Utils.CommonDialogs.Internal {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class StylesHelper {
		public static void SetFolderBrowserDialogStyle(IFolderBrowserDialog dialog, FolderBrowserDialogStyle style) {
			ISupportFolderBrowserDialogStyle folderBrowserStyle = dialog as ISupportFolderBrowserDialogStyle;
			// Dialogs that don't implement ISupportFolderBrowserDialogStyle, including null, are
			// left unchanged.
			if(folderBrowserStyle == null)
				return;
			folderBrowserStyle.DialogStyle = style;
		}
		public static bool IsSkinnableDialogStyle(object dialogStyle) {
			if(dialogStyle is FolderBrowserStyle) {
				FolderBrowserStyle style = (FolderBrowserStyle)dialogStyle;
				switch(style) {
					case FolderBrowserStyle.Default:
					case FolderBrowserStyle.Standard:
						return false;
					case FolderBrowserStyle.SkinnableCompact:
					case FolderBrowserStyle.SkinnableWide:
						return true;
				}
				// Reached only for values outside the named members, e.g. (FolderBrowserStyle)99.
				throw new NotSupportedException("NotSupported dialog style: " + style.ToString());
			}
			if(dialogStyle is FileBrowserStyle) {
				FileBrowserStyle style = (FileBrowserStyle)dialogStyle;
				switch(style) {
					case FileBrowserStyle.Default:
					case FileBrowserStyle.Standard:
						return false;
					case FileBrowserStyle.Skinnable:
						return true;
				}
				throw new NotSupportedException("NotSupported dialog style: " + style.ToString());
			}
			// Any other object, including null, counts as not skinnable.
			return false;
		}
	}
}
