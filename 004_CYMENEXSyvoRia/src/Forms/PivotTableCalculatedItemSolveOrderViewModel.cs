/*
 * Holds the state of a form for ordering calculated items: the list of entries, the current
 * selection, and whether move-up, move-down and delete apply to it. Setting CalculatedItem
 * re-raises the three button states so bound controls read them again, and GetCalculatedItems
 * builds the display strings.
 */
using System.Collections.Generic;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
    public class PivotTableCalculatedItemSolveOrderViewModel : ViewModelBase {
        #region Fields
        readonly ISpreadsheetControl control;
        string calculatedItem;
        #endregion

        public PivotTableCalculatedItemSolveOrderViewModel(ISpreadsheetControl control) {
            this.control = control;
        }

        #region Properties
        public PivotTable PivotTable { get; set; }
        public IErrorHandler ErrorHandler { get { return control.InnerControl.ErrorHandler; } }

        public List<string> CalculatedItems { get; set; }

        public string CalculatedItem {
            get { return calculatedItem; }
            set {
                // Assigning the current value again returns early, so no change notices are
                // raised.
                if (CalculatedItem == value)
                    return;
                calculatedItem = value;
                OnPropertyChanged("CalculatedItem");
                // Move-up, move-down and delete states are refreshed
                // by selection changes.
                OnPropertyChanged("MoveUpEnabled");
                OnPropertyChanged("MoveDownEnabled");
                OnPropertyChanged("DeleteEnabled");
            }
        }
        #endregion

        #region Computed Properties
        /// <summary>
        /// Gives -1 when the selection is not in the list; CalculatedItems must be assigned first
        /// or this throws.
        /// </summary>
        public int CalculatedItemIndex { get { return CalculatedItems.IndexOf(calculatedItem); } }
        public bool MoveUpEnabled { get { return calculatedItem != null && CalculatedItemIndex != 0; } }
        /// <summary>
        /// With three entries, index 2 equals Count - 1 and disables move-down, while indexes 0 and
        /// 1 leave it enabled.
        /// </summary>
        public bool MoveDownEnabled { get { return calculatedItem != null && !(CalculatedItemIndex == CalculatedItems.Count - 1); } }
        public bool DeleteEnabled { get { return calculatedItem != null; } }
        #endregion

        #region Methods
        public List<string> GetCalculatedItems(PivotTable table) {
            List<string> items = new List<string>();
            // Each entry reads name, " = ", then formula, e.g. "Bonus = Sales*2".
            foreach (CalculatedObjectAdapter calculatedObjectAdapter in PivotListFormulasCommand.GetItems(PivotTable))
                items.Add(calculatedObjectAdapter.GetName(table) + " = " + calculatedObjectAdapter.GetFormula(table));
            return items;
        }
        #endregion
    }
}
