/*
 * Splits and joins Windows-style paths and builds the file names and paths a workbook shows, from
 * its save options. It uses the current file name when one is set and otherwise the default file
 * name. A backslash is taken as the separator first, and a forward slash only when the path has no
 * backslash.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
	public static class FileInfoHelper {
		const char directorySeparator = '\\';
		const char altDirectorySeparator = '/';
		const char volumeSeparator = ':';
		#region GetFilePath/GetFileName
		public static string GetFilePath(InternalSheetBase sheet) {
			string path = GetActualFullFileName(sheet);
			if(String.IsNullOrEmpty(path))
				return String.Empty;
			string directory = GetDirectoryName(path);
			if (String.IsNullOrEmpty(directory))
				return String.Empty;
			// A directory without a drive prefix such as "C:\" at index 1 is resolved against the
			// process's current directory. For example "C:\docs\a.xlsx" gives "C:\docs\".
			if (directory.IndexOf(":\\") != 1) {
				directory = System.IO.Path.GetFullPath(directory);
			}
			return directory + "\\";
		}
		public static string GetFileName(InternalSheetBase sheet) {
			WorkbookSaveOptions saveOption = sheet.Workbook.DocumentSaveOptions;
			string path = saveOption.CurrentFileName;
			// An unsaved workbook shows its default name without extension; a saved one shows its
			// name with extension.
			return String.IsNullOrEmpty(path) ? GetFileNameWithoutExtension(saveOption.DefaultFileName) : GetFileName(path);
		}
		public static VariantValue GetFileName(ICell cell) {
			string path = cell.Worksheet.Workbook.DocumentSaveOptions.CurrentFileName;
			if (string.IsNullOrEmpty(path))
				return path;
			string directoryName = GetDirectoryName(path);
			// Builds the "dir\[file]sheet" form: "C:\d\b.xlsx" with sheet "S1" gives
			// "C:\d\[b.xlsx]S1".
			string result = "[" + GetFileName(path) + "]" + cell.Worksheet.Name;
			if (!string.IsNullOrEmpty(directoryName))
				result = directoryName + @"\" + result;
			return result;
		}
		public static string GetFileName(string path) {
			try {
				int sepPosition = GetLastDirectoryCharIndex(path);
				if (sepPosition >= 0)
					return path.Substring(sepPosition + 1);
				return path;
			}
			catch {
				return string.Empty;
			}
		}
		public static string GetFileNameWithoutExtension(string path) {
			string fileName = GetFileName(path);
			if (!string.IsNullOrEmpty(fileName)) {
				int dotPosition = fileName.LastIndexOf('.'); 
				if (dotPosition >= 0)
					return fileName.Substring(0, dotPosition);
				return fileName;
			}
			return String.Empty;
		}
		public static string GetDirectoryName(string path) {
			try {
				int sepPosition = GetLastDirectoryCharIndex(path);
				if (sepPosition >= 0)
					return path.Substring(0, sepPosition);
			}
			catch {
			}
			return String.Empty;
		}
		static int GetLastDirectoryCharIndex(string path) {
			// For "a\b/c" the backslash at index 1 wins, so the file name is "b/c".
			int sepPosition = path.LastIndexOf(directorySeparator);
			if (sepPosition < 0)
				sepPosition = path.LastIndexOf(altDirectorySeparator);
			return sepPosition;
		}
		#endregion
		public static string Combine(string path1, string path2) {
			if (path1 == null || path2 == null)
				throw new ArgumentNullException((path1 == null) ? "path1" : "path2");
			if (path2.Length == 0)
				return path1;
			if (path1.Length == 0)
				return path2;
			// A rooted second path replaces the first entirely.
			if (IsPathRooted(path2))
				return path2;
			char ch = path1[path1.Length - 1];
			// A separator is added only when path1 lacks a trailing separator or colon, so "C:"
			// plus "a" gives "C:a".
			if (ch != directorySeparator && ch != altDirectorySeparator && ch != volumeSeparator)
				return path1 + "\\" + path2;
			return path1 + path2;
		}
		static bool IsPathRooted(string path) {
			if (path != null) {
				int length = path.Length;
				// Rooted means a leading slash or backslash, or a colon at index 1 as in "C:".
				if ((length >= 1 && (path[0] == directorySeparator || path[0] == altDirectorySeparator)) || (length >= 2 && path[1] == volumeSeparator))
					return true;
			}
			return false;
		}
		static string GetActualFullFileName(InternalSheetBase sheet) {
			WorkbookSaveOptions saveOptions = sheet.Workbook.DocumentSaveOptions;
			string path = saveOptions.CurrentFileName;
			return String.IsNullOrEmpty(path) ? saveOptions.DefaultFileName : path;
		}
	}
}
