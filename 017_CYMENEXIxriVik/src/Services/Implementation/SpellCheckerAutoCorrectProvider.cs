/*
 * Offers autocorrect replacements from the spell checker, swapping a word only when the checker
 * flags it and proposes exactly one suggestion. Replacement info is computed only when the
 * spell-checker suggestions option is on and a spell checker is present.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.XtraSpellChecker;

namespace CYMENEX.IxriVik.Services.Implementation {
	public class SpellCheckerAutoCorrectProvider : ConditionalWordReplaceAutoCorrectProvider {
		readonly InnerRichEditControl innerControl;
		public SpellCheckerAutoCorrectProvider(InnerRichEditDocumentServer documentServer) : base(documentServer) {
			// The `as` cast leaves this null for other server types; CalculateAutoCorrectInfo then
			// returns null.
			this.innerControl = this.DocumentServer as InnerRichEditControl;
		}
		protected internal override object CalculateWordReplacement(string word) {
			ISpellChecker sc = this.innerControl.SpellChecker;
			ICheckSpellingResult result = sc.CheckText(this.innerControl.Owner, word, 0, sc.Culture);
			if (!result.HasError || result.Result == CheckSpellingResultType.Correct) {
				return null;
			}
			string[] words = sc.GetSuggestions(word, sc.Culture);
			// Zero or several suggestions make the correction ambiguous, so the word stays as
			// typed.
			if (words != null && words.Length == 1)
				return words[0];
			else
				return null;
		}
		public override AutoCorrectInfo CalculateAutoCorrectInfo() {
			if (!DocumentModel.AutoCorrectOptions.UseSpellCheckerSuggestions)
				return null;
			// Guards the spell checker access in CalculateWordReplacement.
			if (this.innerControl == null || this.innerControl.SpellChecker == null)
				return null;
			return base.CalculateAutoCorrectInfo();
		}
	}
}
