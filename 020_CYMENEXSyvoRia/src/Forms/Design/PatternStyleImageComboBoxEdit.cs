/*
 * Image combo box editor for pattern styles that creates RepositoryItemPatternStyle settings and
 * the pattern-style popup form. The popup list reads the localized name table to build tooltips,
 * so when it is left null no tooltips appear.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System.Collections.Generic;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.Repository;

	[DXToolboxItem(false)]
	public class PatternStyleImageComboBoxEdit : ImageComboBoxEdit {
		public override string EditorTypeName { get { return "PatternStyleImageComboBoxEdit"; } }
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemPatternStyle();
		}
		protected override PopupBaseForm CreatePopupForm() {
			return new PatternStyleComboBoxEditListBoxForm(this);
		}
		public Dictionary<CYMENEX.Export.Xl.XlPatternType, string> PatternTypeToLocalizedStringTable { get; set; }
	}

}
