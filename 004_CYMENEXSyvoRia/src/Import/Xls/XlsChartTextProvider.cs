/*
 * Stores chart default texts, each pairing an integer id with a non-null XlsChartTextBuilder, and
 * looks them up by id.
 */
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsChartDefaultText
	public class XlsChartDefaultText {
		public XlsChartDefaultText(int id, XlsChartTextBuilder text) {
			Guard.ArgumentNotNull(text, "text");
			Id = id;
			Text = text;
		}
		public int Id { get; private set; }
		public XlsChartTextBuilder Text { get; private set; }
	}
	#endregion
	#region XlsChartDefaultTextCollection
	public class XlsChartDefaultTextCollection : List<XlsChartDefaultText> {
		public XlsChartDefaultTextCollection() : base() {
		}
		/// <summary>
		/// Scans the list in order and returns the first match, so with duplicate ids the earliest
		/// one added wins; returns null when no id matches.
		/// </summary>
		public XlsChartTextBuilder FindBy(int id) {
			foreach (XlsChartDefaultText item in this)
				if (item.Id == id)
					return item.Text;
			return null;
		}
	}
	#endregion
}
