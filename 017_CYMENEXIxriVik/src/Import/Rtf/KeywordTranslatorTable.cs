/*
 * Dictionary that maps keyword text to the handler registered for it.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region KeywordTranslatorTable
	public class KeywordTranslatorTable : Dictionary<string, TranslateKeywordHandler> {
	}
	#endregion
}
