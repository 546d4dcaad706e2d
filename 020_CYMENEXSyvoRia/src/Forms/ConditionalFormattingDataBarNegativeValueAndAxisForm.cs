/*
 * A dialog for the negative-bar fill and border colors and the axis position and color of a data
 * bar, edited through two-way bindings to a view model. The constructor takes the parent data bar
 * form from that view model, builds the controls, binds them and subscribes to FormClosed. OK
 * passes the view model to the parent form's Update and then closes; Cancel only closes. Any close
 * shows the parent form again.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms {
	public partial class ConditionalFormattingDataBarNegativeValueAndAxisForm : XtraForm {
		readonly ConditionalFormattingDataBarNegativeValueAndAxisViewModel viewModel;
		readonly IConditionalFormattingDataBarForm conditionalFormattingDataBarForm;
		ConditionalFormattingDataBarNegativeValueAndAxisForm() {
			InitializeComponent();
		}
		public ConditionalFormattingDataBarNegativeValueAndAxisForm(ConditionalFormattingDataBarNegativeValueAndAxisViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, nameof(viewModel));
			this.viewModel = viewModel;
			conditionalFormattingDataBarForm = viewModel.ConditionalFormattingDataBarForm;
			// InitializeComponent must run before SetBindings, because the bindings attach to the
			// controls it creates.
			InitializeComponent();
			SetBindings();
			SubscribeEvents();
		}
		void SetBindings() {
			// OnPropertyChanged writes every edit straight into the view model, so the view model
			// already holds the edits when Cancel is pressed.
			rgrpFillColor.DataBindings.Add(nameof(rgrpFillColor.EditValue), viewModel, nameof(viewModel.IsNegativeFillColorHasDifferentFromPositive), false, DataSourceUpdateMode.OnPropertyChanged);
			edtFillColor.DataBindings.Add(nameof(edtFillColor.EditValue), viewModel, nameof(viewModel.NegativeValueFillColor), false, DataSourceUpdateMode.OnPropertyChanged);
			// The picker's Enabled state follows the same flag as the radio group, so the color
			// can be picked only while that flag is true.
			edtFillColor.DataBindings.Add(nameof(edtFillColor.Enabled), viewModel, nameof(viewModel.IsNegativeFillColorHasDifferentFromPositive), false, DataSourceUpdateMode.OnPropertyChanged);
			rgrpBorderColor.DataBindings.Add(nameof(rgrpBorderColor.EditValue), viewModel, nameof(viewModel.IsNegativeBorderColorHasDifferentFromPositive), false, DataSourceUpdateMode.OnPropertyChanged);
			// The border radio group is enabled only while HaveBorder is true.
			rgrpBorderColor.DataBindings.Add(nameof(rgrpBorderColor.Enabled), viewModel, nameof(viewModel.HaveBorder), false, DataSourceUpdateMode.OnPropertyChanged);
			edtBorderColor.DataBindings.Add(nameof(edtBorderColor.EditValue), viewModel, nameof(viewModel.NegativeValueBorderColor), false, DataSourceUpdateMode.OnPropertyChanged);
			edtBorderColor.DataBindings.Add(nameof(edtBorderColor.Enabled), viewModel, nameof(viewModel.IsNegativeBorderColorHasDifferentFromPositive), false, DataSourceUpdateMode.OnPropertyChanged);
			edtAxisColor.DataBindings.Add(nameof(edtAxisColor.EditValue), viewModel, nameof(viewModel.AxisColor), false, DataSourceUpdateMode.OnPropertyChanged);
			chkAutomatic.DataBindings.Add(nameof(chkAutomatic.EditValue), viewModel, nameof(viewModel.IsAutomaticAxisPosition), false, DataSourceUpdateMode.OnPropertyChanged);
			chkCellMidpoint.DataBindings.Add(nameof(chkCellMidpoint.EditValue), viewModel, nameof(viewModel.IsCellMidpointAxisPosition), false, DataSourceUpdateMode.OnPropertyChanged);
			chkNone.DataBindings.Add(nameof(chkNone.EditValue), viewModel, nameof(viewModel.IsNoneAxisPosition), false, DataSourceUpdateMode.OnPropertyChanged);
		}
		void SubscribeEvents() {
			FormClosed += OnFormClosed;
		}
		/// <summary>
		/// This runs on OK, on Cancel and on any other close, so the parent form is shown again in
		/// every case.
		/// </summary>
		void OnFormClosed(object sender, FormClosedEventArgs e) {
			conditionalFormattingDataBarForm.Show();
		}
		void btnOk_Click(object sender, EventArgs e) {
			// Update runs before Close, so the parent form has the new values before OnFormClosed
			// shows it.
			conditionalFormattingDataBarForm.Update(viewModel);
			Close();
		}
		void btnCancel_Click(object sender, EventArgs e) {
			Close();
		}
	}
}
