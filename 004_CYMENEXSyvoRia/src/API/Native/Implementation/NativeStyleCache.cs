/*
 * Keeps a dictionary from integer keys to NativeCellStyle objects, which starts empty, and Clear
 * drops every entry at once.
 */
using System.Collections.Generic;
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeStyleCache
	internal class NativeStyleCache {
		#region Fields
		readonly Dictionary<int, NativeCellStyle> styleCache;
		#endregion
		public NativeStyleCache() {
			this.styleCache = new Dictionary<int, NativeCellStyle>();
		}
		#region Methods
		public void Clear() {
			styleCache.Clear();
		}
		#endregion
	}
	#endregion
}
