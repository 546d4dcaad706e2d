/*
 * Double dispatch: an item's Visit receives a visitor, which has one overload for tags and one for
 * text.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public interface IFormattedDataItem {
		void Visit(IFormattedDataVisitor visitor);
	}
	public interface IFormattedDataVisitor {
		void Visit(FormattedDataTag tag);
		void Visit(FormattedDataText text);
	}
}
