/*
 * Collects subtotal indexes into a ChartExIdxUndoableCollection. Each idx child is read by an
 * integer value destination, and its val attribute, if non-negative, is appended to the
 * collection.
 */
using System;
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region SeriesExSubtotalsDestination
	public class SeriesExSubtotalsDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly ChartExIdxUndoableCollection collection;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("idx", new ElementHandler<SpreadsheetMLBaseImporter>(OnIndex));
			return result;
		}
		static SeriesExSubtotalsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (SeriesExSubtotalsDestination)importer.PeekDestination();
		}
		public SeriesExSubtotalsDestination(SpreadsheetMLBaseImporter importer, ChartExIdxUndoableCollection collection)
			: base(importer) {
			this.collection = collection;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnIndex(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ChartExIdxUndoableCollection collection = GetThis(importer).collection;
			// No duplicate check is made here: each idx child adds one entry through AddCore. The
			// -1 passed below as the fallback is negative, so it would be rejected like any
			// negative val.
			Action<int> onValueDelegate = delegate(int idx) {
				if (idx < 0)
					importer.ThrowInvalidFile();
				collection.AddCore(idx);
			};
			return new IntegerValueDestination(importer, onValueDelegate, "val", -1);
		}
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	}
	#endregion
}
