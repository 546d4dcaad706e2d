/*
 * Stores parsed shape-format records and returns the first whose ObjContext matches, or null.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsChartShapeFormatCollection : List<XlsChartShapeFormat> {
		public XlsChartShapeFormatCollection() {
		}
		public XlsChartShapeFormat FindBy(int objContext) {
			foreach (XlsChartShapeFormat item in this) {
				if (item.ObjContext == objContext)
					return item;
			}
			return null;
		}
	}
}
