namespace CYMENEX.XtraEditors.Popup {
	using System.Collections;
	using CYMENEX.XtraEditors.Controls;
	// this class contains information about column displayed info in popup
	public class LookUpColumnPopupInfoTable : Hashtable {
		/// <summary>
		/// Typed indexer keyed by column. A column with no entry returns null.
		/// </summary>
		public new LookUpColumnPopupSaveInfo this[LookUpColumnInfo column] {
			get { return (LookUpColumnPopupSaveInfo)base[column]; }
			set { base[column] = value; }
		}
        public LookUpColumnPopupInfoTable() { }
	}
}
