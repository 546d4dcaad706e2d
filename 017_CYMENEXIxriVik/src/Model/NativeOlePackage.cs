/*
 * Mutable holder for an OLE package's display name and file name.
 */
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Model {
	public class NativeOlePackage : OlePackage {
		public string DisplayName { get; set; }
		public string FileName { get; set; }
	}
}
