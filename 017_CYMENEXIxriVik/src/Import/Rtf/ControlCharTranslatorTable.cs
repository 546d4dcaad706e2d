/*
 * Dictionary that maps a single control character to its registered handler.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region ControlCharTranslatorTable
	public class ControlCharTranslatorTable : Dictionary<char, TranslateControlCharHandler> {
	}
	#endregion
}
