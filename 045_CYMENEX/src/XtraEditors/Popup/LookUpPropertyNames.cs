/*
 * Key names used with the lookup item's PropertyStore for saved popup settings such as row count,
 * width and column indexes.
 */
namespace CYMENEX.XtraEditors.Popup {
	public class LookUpPropertyNames {
		public const string DropDownRows = "DropDownRows";
		public const string PopupWidth = "PopupWidth";
		public const string PopupBestWidth = "PopupBestWidth";
		public const string AutoSearchColumnIndex = "AutoSearchColumnIndex";
		public const string SortColumnIndex = "SortColumnIndex";
		public const string BlobSize = "BlobSize";
	}
}
