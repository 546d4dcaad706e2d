/*
 * Base for delimiter property destinations that take a character. It looks up MathObject as a
 * Delimiter once, in the constructor. Its own keyword table routes only u. It passes each received
 * character to SetValue when that lookup succeeded.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	public abstract class DelimiterPropertiesDestinationBase : PropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("u", OnUnicodeKeyword);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		readonly Delimiter delimiter;
		public DelimiterPropertiesDestinationBase(RtfImporter importer)
			: base(importer) {
			this.delimiter = MathObject as Delimiter;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected Delimiter Delimiter { get { return delimiter; } }
		/// <summary>
		/// Does nothing by default, so a subclass that does not override it drops every character.
		/// </summary>
		protected virtual void SetValue(char val) {
		}
		protected override void ProcessCharCore(char val) {
			if (this.delimiter != null)
				SetValue(val);
		}
	}
}
