/*
 * Tab page that owns a custom button collection and receives click, check and uncheck
 * notifications for its buttons.
 */
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraBars.Docking2010;

namespace CYMENEX.XtraTab {
	public interface IXtraTabPageWithCustomButtons {
		BaseButtonCollection CustomButtons { get; }
        void OnButtonClick(BaseButtonEventArgs e);
        void OnButtonChecked(BaseButtonEventArgs e);
        void OnButtonUnchecked(BaseButtonEventArgs e);
	}
}
