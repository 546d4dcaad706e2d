/*
 * Dialog for editing a chart title's text; the view-model constructor hands its model to
 * ChangeTextFormBase.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms {
	public partial class ChangeChartTitleForm : ChangeTextFormBase {
		public ChangeChartTitleForm() {
			InitializeComponent();
		}
		public ChangeChartTitleForm(ChangeChartItemTitleViewModel viewModel)
			: base(viewModel) {
			InitializeComponent();
		}
	}
}
