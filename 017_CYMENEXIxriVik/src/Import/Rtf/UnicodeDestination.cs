/*
 * Holds an RTF group that stands in for another destination and hands control back to that saved
 * destination when the ud keyword is read. It handles no control characters, and every other
 * keyword is left to the base class.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Rtf;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	#region UnicodeDestination
	public class UnicodeDestination : DestinationBase {
		#region static
		/// <summary>
		/// One static table shared by all instances, so its handler must locate the active instance
		/// through the importer.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		#endregion
		readonly DestinationBase lastDestination;
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("ud", new TranslateKeywordHandler(OnUdKeyword));
			return result;
		}
		public UnicodeDestination(RtfImporter rtfImporter, DestinationBase lastDestination)
			: base(rtfImporter) {
			this.lastDestination = lastDestination;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override DestinationBase CreateClone() {
			return new UnicodeDestination(this.Importer, lastDestination);
		}
		/// <summary>
		/// The cast assumes the active destination is a UnicodeDestination; that holds when the
		/// keyword is dispatched through this class's table. The saved destination itself is reused
		/// rather than cloned.
		/// </summary>
		static void OnUdKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			UnicodeDestination unicodeDestination = (UnicodeDestination)importer.Destination;
			importer.Destination = unicodeDestination.lastDestination;
		}
		public DestinationBase LastDestination { get { return lastDestination; } }
	}
	#endregion
}
