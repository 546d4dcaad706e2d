/*
 * Immutable holder pairing a word with its culture and a no-proof flag, all fixed once by the
 * constructor.
 */
using System.Globalization;

using CYMENEX.Drawing;



namespace CYMENEX.IxriVik.Layout.Engine {
	#region WordInfo
	public class WordInfo {
		public WordInfo(string word, CultureInfo cultureInfo, bool noProof) {
			Word = word;
			CultureInfo = cultureInfo;
			NoProof = noProof;
		}
		public string Word { get; }
		public CultureInfo CultureInfo { get; }
		public bool NoProof { get; }
	}
	#endregion
}
