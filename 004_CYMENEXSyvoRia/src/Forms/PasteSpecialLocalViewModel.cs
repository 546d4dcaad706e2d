/*
 * Backs a paste-special dialog: the localized captions in Items are shown to the user,
 * SelectedIndex picks one, and SkipBlanks toggles whether blanks are skipped. ApplyChanges turns
 * the index into paste flags, wraps them with the skip-blanks choice in a
 * ModelPasteSpecialOptions, and hands that to the control's paste-special command for a local
 * paste. Caption order and flag mapping are tied together only by position.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
using System.Text;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Forms {
	public class PasteSpecialLocalViewModel : ViewModelBase {
        readonly ISpreadsheetControl control;
        readonly List<string> items;
        /// <summary>
        /// Starts at 0, so an untouched dialog pastes everything (All).
        /// </summary>
        int selectedIndex;
        bool skipBlanks;

        public PasteSpecialLocalViewModel(ISpreadsheetControl control) {
            Guard.ArgumentNotNull(control, "control");

            this.control = control;
            this.items = CreateItems();
            this.selectedIndex = 0;
        }

        public List<string> Items { get { return items; } }
        /// <summary>
        /// The setter accepts any integer; an index outside 0 to 8 is only rejected later, when
        /// ApplyChanges maps it to flags.
        /// </summary>
        public int SelectedIndex {
            get { return selectedIndex; }
            set {
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }
        public bool SkipBlanks {
            get { return skipBlanks; }
            set {
                if (skipBlanks == value)
                    return;
                skipBlanks = value;
                OnPropertyChanged("SkipBlanks");
            }
        }

        /// <summary>
        /// Position in this list is the index GetPasteSpecialFlags switches on, so inserting or
        /// reordering a caption here needs the same change there.
        /// </summary>
        List<string> CreateItems() {
            List<string> result = new List<string>();
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_All));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_Formulas));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_Values));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_Formats));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_Comments));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_AllExceptBorders));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_ColumnWidths));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_FormulasAndNumberFormats));
            result.Add(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_PasteSpecial_ValuesAndNumberFormats));
            return result;
        }

        /// <summary>
        /// Maps the list position to flags: for example, index 3 (the Formats caption) gives
        /// FormatAndStyle, and any value outside 0 to 8 throws ArgumentException.
        /// </summary>
        ModelPasteSpecialFlags GetPasteSpecialFlags() {
            switch (selectedIndex) {
                case 0: return ModelPasteSpecialFlags.All;
                case 1: return ModelPasteSpecialFlags.Formulas;
                case 2: return ModelPasteSpecialFlags.Values;
                case 3: return ModelPasteSpecialFlags.FormatAndStyle;
                case 4: return ModelPasteSpecialFlags.Comments;
                case 5: return ModelPasteSpecialFlags.AllExceptBorders;
                case 6: return ModelPasteSpecialFlags.ColumnWidths;
                case 7: return ModelPasteSpecialFlags.FormulasAndNumberFormats;
                case 8: return ModelPasteSpecialFlags.ValuesAndNumberFormats;
                default: throw new ArgumentException("Invalid selectedIndex.", "selectedIndex");
            }
        }

        public void ApplyChanges() {
            // Requests the command registered for ShowPasteSpecialForm; if the control returns
            // nothing or another type, the as-cast yields null and nothing is pasted.
            PasteSpecialCommand command = control.CreateCommand(SpreadsheetCommandId.ShowPasteSpecialForm) as PasteSpecialCommand;
            if (command != null)
                command.PasteContentLocal(new ModelPasteSpecialOptions(GetPasteSpecialFlags()) { SkipBlanks = skipBlanks });
        }
    }
}
