/*
 * Connects an insert-symbol dialog model to a rich edit control. Applying changes records the
 * chosen font and runs the control's insert-symbol command with the selected character and font.
 * The control passes through Guard.ArgumentNotNull and also seeds the form parameters.
 */
using CYMENEX.Office.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Forms {
    public class RichEditInsertSymbolViewModel : InsertSymbolViewModel {
        private readonly IRichEditControl control;
        private readonly FormControllerParameters parameters;
        private string lastFontName;
        public RichEditInsertSymbolViewModel(IRichEditControl control)
        {
            Guard.ArgumentNotNull(control, nameof(control));
            this.control = control;
            this.parameters = new InsertSymbolControllerParameters(control);
        }

        public IRichEditControl Control { get { return control; } }
        public FormControllerParameters Parameters { get { return parameters; } }
        internal string LastFontName { get { return lastFontName; } }
        public override void ApplyChanges()
        {
            // The font is stored before the command is checked, so LastFontName updates even when
            // the command cannot execute.
            this.lastFontName = FontName;
            IInsertSymbolCommand command = (IInsertSymbolCommand)Control.CreateCommand(RichEditCommandId.InsertSymbol);
            if (command.CanExecute())
            {
                DefaultValueBasedCommandUIState<SymbolProperties> state = new DefaultValueBasedCommandUIState<SymbolProperties>();
                // The character and font reach the command through this UI state object;
                // ForceExecute runs only after CanExecute has returned true.
                state.Value = new SymbolProperties(UnicodeChar, FontName);
                command.ForceExecute(state);
            }
        }

        class InsertSymbolControllerParameters : FormControllerParameters {
            internal InsertSymbolControllerParameters(IRichEditControl control)
                : base(control) {
            }
        }
    }

}
