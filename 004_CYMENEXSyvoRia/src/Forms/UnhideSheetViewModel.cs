/*
 * Lists the document's hidden sheets, fetched once during construction, and preselects the first
 * so the dialog opens with a choice. ApplyChanges unhides the sheet named by SheetName and does
 * nothing when that name is null or empty, as happens when no sheet was hidden.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.ApiAdapter;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Forms {
    public class UnhideSheetViewModel : ViewModelBase {
        readonly ISpreadsheetControl control;
        readonly List<string> hiddenSheetNames;
        string sheetName;
        
        public UnhideSheetViewModel(ISpreadsheetControl control) {
            Guard.ArgumentNotNull(control, "control");
            this.control = control;
            this.hiddenSheetNames = control.InnerControl.DocumentModel.GetHiddenSheetNames();
            if (hiddenSheetNames.Count > 0)
                this.SheetName = hiddenSheetNames[0];
        }

        public List<string> HiddenSheetNames { get { return hiddenSheetNames; } }
        public string SheetName {
            get { return sheetName; }
            set {
                if (SheetName == value)
                    return;
                this.sheetName = value;
                OnPropertyChanged("SheetName");
            }
        }

        public void ApplyChanges() {
            if (String.IsNullOrEmpty(SheetName))
                return;
            UnhideSheetCommand command = control.CreateCommand(SpreadsheetCommandId.UnhideSheet) as UnhideSheetCommand;
            // Falls back to a fresh UnhideSheetCommand when the control supplies none of that
            // type, so the unhide still runs.
            if (command == null)
                command = new UnhideSheetCommand(control);
            command.UnhideSheet(SheetName);
        }
    }
}
