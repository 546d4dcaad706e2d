/*
 * Wraps a lookup editor whose drop-down lists the strings from
 * ConditionalFormattingSpecialConditionList and whose selected EditValue is kept in
 * ConditionalFormattingSpecialConditionMode through a WinForms data binding. Both property setters
 * skip unchanged values and otherwise raise PropertyChanged through the privately held handler.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms.Design {
    [DXToolboxItem(false)]
    public partial class ConditionalFormattingFormatUniqueDuplicateValuesControl : XtraUserControl, INotifyPropertyChanged {   
        List<string> conditionalFormattingSpecialConditionList;
        string conditionalFormattingSpecialConditionMode;
        PropertyChangedEventHandler onPropertyChanged;

        public ConditionalFormattingFormatUniqueDuplicateValuesControl() {
            InitializeComponent();
            // SetBinding must follow InitializeComponent, since the editor it binds is created
            // there.
            SetBinding();
        }
        public List<string> ConditionalFormattingSpecialConditionList {
            get { return conditionalFormattingSpecialConditionList; }
            set {
                // List comparison is by reference, so a new list with the same items still
                // replaces the data source.
                if(ConditionalFormattingSpecialConditionList == value) return;
                conditionalFormattingSpecialConditionList = value;
                this.edtValuesConditionalFormatting.Properties.DataSource = value;
                OnPropertyChanged("ConditionalFormattingSpecialConditionList");
            }
        }
        public string ConditionalFormattingSpecialConditionMode {
            get { return this.conditionalFormattingSpecialConditionMode; }
            set {
                if(ConditionalFormattingSpecialConditionMode == value) return;
                conditionalFormattingSpecialConditionMode = value;
                OnPropertyChanged("ConditionalFormattingspecialConditionMode");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged {
            add { onPropertyChanged += value; }
            remove { onPropertyChanged -= value; }
        }
        #region Protected
        protected void OnPropertyChanged(string propertyName) {
            if(onPropertyChanged != null) onPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        /// <summary>
        /// With OnPropertyChanged update mode, each EditValue change is written to the mode
        /// property at once rather than on validation; formatting is off, so the value is passed
        /// unconverted.
        /// </summary>
        void SetBinding() {
            this.edtValuesConditionalFormatting.DataBindings.Add("EditValue", this, "ConditionalFormattingSpecialConditionMode", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
