/*
 * Normalizes EPub paths: it splits on either slash, drops empty segments, resolves ".." against
 * earlier segments, and rejoins with forward slashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYMENEX.IxriVik.Import.EPub {
	#region EPubPath
	public static class EPubPath {
		public static string Normalize(string path) {
			// Null and empty input are returned unchanged.
			if (string.IsNullOrEmpty(path))
				return path;
			List<string> result = CreateNormalizedParts(path);
			StringBuilder sb = new StringBuilder();
			int count = result.Count;
			for (int i = 0; i < count; i++) {
				if (sb.Length > 0)
					sb.Append('/');
				sb.Append(result[i]);
			}
			return sb.ToString();
		}
		static List<string> CreateNormalizedParts(string path) {
			string[] parts = path.Split('/', '\\');
			List<string> result = new List<string>();
			int count = parts.Length;
			for (int i = 0; i < count; i++) {
				string part = parts[i];
				if (!string.IsNullOrEmpty(part)) {
					// A ".." removes the previous segment, or is dropped when none is left:
					// "a/../../b" becomes ["b"].
					if (part == "..") {
						if (result.Count > 0)
							result.RemoveAt(result.Count - 1);
					}
					else
						result.Add(part);
				}
			}
			return result;
		}
	}
	#endregion
}
