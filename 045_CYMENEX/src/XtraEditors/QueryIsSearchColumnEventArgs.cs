/*
 * Carries a candidate search column to a handler, which can clear IsSearchColumn (true by default)
 * to exclude it. SetColumn takes column metadata from an origin object and keeps the search column
 * apart; FieldName, Caption and DataType read that metadata, falling back to the column's ToString
 * or to object.
 */
namespace CYMENEX.XtraEditors {
	using System;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.Data.Filtering;
	using CYMENEX.Data;
	using CYMENEX.Data.Helpers;
	public class QueryIsSearchColumnEventArgs : EventArgs {
		object searchColumnCore;
		IDataColumnInfo dataColumnInfo;
		public QueryIsSearchColumnEventArgs() {
			IsSearchColumn = true;
		}
		protected object SearchColumn { get { return searchColumnCore; } }
		public virtual string FieldName {
			get {
				if(searchColumnCore == null)
					return string.Empty;
				IDataColumnInfo info = dataColumnInfo ?? GetDataColumnInfo(SearchColumn);
				if(info != null)
					return info.FieldName;
				return SearchColumn.ToString();
			}
		}
		public virtual string Caption {
			get {
				if(searchColumnCore == null)
					return string.Empty;
				IDataColumnInfo info = dataColumnInfo ?? GetDataColumnInfo(SearchColumn);
				if(info != null)
					return info.Caption;
				return SearchColumn.ToString();
			}
		}
		public virtual Type DataType { get {
				// Unlike FieldName and Caption, there is no null check on the column here:
				// GetDataColumnInfo(null) yields null, so DataType is object.
				IDataColumnInfo info = dataColumnInfo ?? GetDataColumnInfo(SearchColumn);
				if(info != null)
					return info.FieldType;
				return typeof(object);
			} }
		/// <summary>
		/// Stores its result in dataColumnInfo as a side effect, so later reads reuse it; a null
		/// result makes the next read try the lookup again.
		/// </summary>
		private IDataColumnInfo GetDataColumnInfo(object source) {
			var infoProvider = source as IDataColumnInfoProvider;
			if(infoProvider != null)
				return dataColumnInfo = infoProvider.GetInfo(null);
			return dataColumnInfo = source as IDataColumnInfo;
		}
		internal void SetColumn(object origin, object searchColumn, bool isSearchColumn) {
			dataColumnInfo = GetDataColumnInfo(origin);
			searchColumnCore = searchColumn;
			IsSearchColumn = isSearchColumn;
		}
		public bool IsSearchColumn { get; set; }
	}
}
