/*
 * Hosts a label and a reference editor inside a layout control, with the editor's EditValue bound
 * two-way to Formula so typed text and code-set values stay in sync and raise PropertyChanged.
 * Until InitializeReferenceEditControls is called, the editor has no spreadsheet attached.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms.Design {
    [DXToolboxItem(false)]
    public partial class ConditionalFormattingFormulaControl : XtraUserControl, INotifyPropertyChanged {
        private string formula;
        private PropertyChangedEventHandler onPropertyChanged;

        public ConditionalFormattingFormulaControl() {
            InitializeComponent();
            SetBindings();
        }
        public string Formula { get { return formula; } set {
                // Returning on equal text means writing back the same value raises no
                // PropertyChanged.
                if(Formula == value)
                    return;
                formula = value;
                OnPropertyChanged("Formula");
            } }

        public event PropertyChangedEventHandler PropertyChanged {
            add { onPropertyChanged += value; }
            remove { onPropertyChanged -= value; }
        }
        protected void OnPropertyChanged(string propertyName) {
            if(onPropertyChanged != null)
                onPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void SetBindings() {
            // OnPropertyChanged update mode copies each edit into Formula as it happens, not only
            // on validation; false turns off formatting.
            edtValuesConditionalFormatting.DataBindings.Add("EditValue", this, "Formula", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public void InitializeReferenceEditControls(ISpreadsheetControl control)
        {
            // After this call, the editor uses an "=" prefix, relative positions and the given
            // spreadsheet, replacing the designer's null prefix and DestinationAddress position.
            edtValuesConditionalFormatting.EditValuePrefix = "=";
            edtValuesConditionalFormatting.PositionType = ReferenceEditPositionType.Relative;
            edtValuesConditionalFormatting.SpreadsheetControl = control;
        }
    }
}
