/*
 * One entry of a value-filter block. Read adds the string to the current column's filter list
 * through the add call that skips history and notifications. Write emits Criteria, and its size is
 * the whole record size.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbParser;
using CYMENEX.SyvoRia.Import.Xlsb.XlsbProcessor;
using System.IO;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	public class XlsbFilterCommand : XlsbCommandBase {
		public XLWideString Criteria {
			get;
			set;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			contentBuilder.FilterColumn.FilterCriteria.Filters.AddWithoutHistoryAndNotifications(XLWideString.FromStream(reader).Value);
		}

		protected override void WriteCore(BinaryWriter writer) {
			Criteria.Write(writer);
		}
		protected override int GetSize() {
			return Criteria.Size;
		}
	}
}
