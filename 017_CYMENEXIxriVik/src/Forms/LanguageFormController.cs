/*
 * Holds the language and proofing choice for a language form and writes them back to the document.
 * The constructor reads the current values by creating ChangeLanguageCommand and
 * ChangeNoProofCommand. It lets each command fill a default UI state and casts that state to its
 * value type. ApplyChanges runs the same two commands with fresh states carrying the chosen
 * values. Both run between DocumentModel.BeginUpdate and EndUpdate, so the two edits are made
 * within one update.
 */
namespace CYMENEX.IxriVik.Forms {
    using System.Globalization;
using CYMENEX.Office;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;

#region LanguageFormController
    public class LanguageFormController : FormController {
        #region Fields
        readonly DocumentModel documentModel;
        readonly IRichEditControl richEditControl;
        /// <summary>
        /// Nullable: null leaves the proofing setting unchanged when changes are applied.
        /// </summary>
        bool? noProof;
        #endregion
        public LanguageFormController(IRichEditControl iRichEditControl, DocumentModel documentModel) {
            this.documentModel = documentModel;
            this.richEditControl = iRichEditControl;
            ChangeLanguageCommand languageCommand = new ChangeLanguageCommand(richEditControl);
            ICommandUIState stateLanguage = languageCommand.CreateDefaultCommandUIState();
            languageCommand.UpdateUIState(stateLanguage);
            // A direct cast, so a state that is not IValueBasedCommandUIState<CultureInfo> throws
            // InvalidCastException here in the constructor.
            this.Language = ((IValueBasedCommandUIState<CultureInfo>)stateLanguage).Value;
            ChangeNoProofCommand noProofCommand = new ChangeNoProofCommand(richEditControl);
            ICommandUIState stateNoProof = noProofCommand.CreateDefaultCommandUIState();
            noProofCommand.UpdateUIState(stateNoProof);
            this.NoProof = ((IValueBasedCommandUIState<bool?>)stateNoProof).Value;
        }
        #region Properties
        public DocumentModel DocumentModel { get { return documentModel; } }
        public IRichEditControl RichEditControl { get { return richEditControl; } }
        public CultureInfo Language { get; set; }
        public bool? NoProof { get { return noProof; } set { noProof = value; } }
        #endregion
        public override void ApplyChanges() {
            this.documentModel.BeginUpdate();
            // A null Language skips the language command, leaving the current language as it is.
            if (Language != null) {
                ChangeLanguageCommand command = new ChangeLanguageCommand(richEditControl);
                ICommandUIState dummyState = command.CreateDefaultCommandUIState();
                dummyState.Enabled = true;
                // Uses as, unlike the constructor: if the state has another type, the value is not
                // set and the command is still forced with its default state.
                IValueBasedCommandUIState<CultureInfo> stateValue = dummyState as IValueBasedCommandUIState<CultureInfo>;
                if (stateValue != null)
                    stateValue.Value = Language;
                command.ForceExecute(dummyState);
            }     
            if (NoProof.HasValue) {
                ChangeNoProofCommand noProof = new ChangeNoProofCommand(richEditControl);
                ICommandUIState dummyState = noProof.CreateDefaultCommandUIState();
                dummyState.Enabled = true;
                IValueBasedCommandUIState<bool?> noProofValue = dummyState as IValueBasedCommandUIState<bool?>;
                if (noProofValue != null)
                    noProofValue.Value = NoProof;
                noProof.ForceExecute(dummyState);
            }   
            this.documentModel.EndUpdate();
        }
    }
#endregion
}
