/*
 * MRUEditViewInfo adds no behaviour to the inherited ComboBoxViewInfo; only its constructor is
 * declared.
 */
using System.Drawing.Design;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraEditors.Native;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class MRUEditViewInfo : ComboBoxViewInfo {
		public MRUEditViewInfo(RepositoryItem item) : base(item) {
		}
	}
}
