/*
 * Hosts a lookup editor that offers the strings in ConditionalFormattingAverageConditionList and
 * stores the chosen entry in ConditionalFormattingAverageConditionMode via a data binding on the
 * editor's EditValue. Each setter returns early when the value is unchanged; otherwise it stores
 * it and raises PropertyChanged through the private onPropertyChanged delegate.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms.Design {
    [DXToolboxItem(false)]
    public partial class ConditionalFormattingFormatValuesAboveBelowAverageControl : XtraUserControl, INotifyPropertyChanged {
        List<string> conditionalFormattingAverageConditionList;
        string conditionalFormattingAverageConditionMode;
        PropertyChangedEventHandler onPropertyChanged;

        public ConditionalFormattingFormatValuesAboveBelowAverageControl() {
            InitializeComponent();
            // SetBindings needs the editor created by InitializeComponent, so the call order is
            // fixed.
            SetBindings();
        }
        public List<string> ConditionalFormattingAverageConditionList {
            get { return conditionalFormattingAverageConditionList; }
            set {
                // Uses reference equality for the list: passing the same instance does nothing,
                // while an equal but different list resets the editor's DataSource.
                if(ConditionalFormattingAverageConditionList == value) return;
                conditionalFormattingAverageConditionList = value;
                this.edtValuesConditionalFormatting.Properties.DataSource = value;
                OnPropertyChanged("ConditionalFormattingAverageConditionList");
            }
        }
        public string ConditionalFormattingAverageConditionMode {
            get { return conditionalFormattingAverageConditionMode; }
            set {
                if(ConditionalFormattingAverageConditionMode == value) return;
                conditionalFormattingAverageConditionMode = value;
                OnPropertyChanged("ConditionalFormattingAverageConditionMode");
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
        /// Changes in EditValue reach the mode property immediately because of the
        /// OnPropertyChanged update mode; formatting is disabled so no conversion is applied.
        /// </summary>
        void SetBindings() {
            this.edtValuesConditionalFormatting.DataBindings.Add("EditValue", this, "ConditionalFormattingAverageConditionMode", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
