/*
 * Bundles an ODTPersist1, an OleObjectFormat and an ODTPersist2 value, each with a private setter.
 */
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region OleObjectInfo
	public struct OleObjectInfo {
		public ODTPersist1 OleInfo { get; private set; }
		public OleObjectFormat Format { get; private set; }
		public ODTPersist2 AdditionalOleInfo { get; private set; }
	}
	#endregion
}
