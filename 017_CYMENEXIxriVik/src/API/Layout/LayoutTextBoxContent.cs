/*
 * Builds the tables, rows and paragraph frames of a page's first column in its first area, once
 * and at construction, all parented to the given element. OffsetContent moves them by a point
 * offset through LayoutElementsOffsetHelper. It is virtual, so derived content can extend it to
 * shift more elements.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.TableLayout;

namespace CYMENEX.IxriVik.API.Layout {
	internal class LayoutTextBoxContent {
		readonly LayoutTableCollection tables;
		readonly LayoutRowCollection rows;
		readonly ParagraphFrameBoxCollection paragraphFrames;
		public LayoutTextBoxContent(Page page, LayoutElement parent) {
			TableViewInfoCollection modelTables = page.Areas[0].Columns[0].Tables;
			this.tables = DocumentLayoutHelper.CreateLayoutTableCollection(modelTables, parent);
			RowCollection modelRows = page.Areas[0].Columns[0].Rows;
			this.rows = DocumentLayoutHelper.CreateLayoutRowCollection(modelRows, parent, false);
			this.paragraphFrames = DocumentLayoutHelper.CreateParagraphFrameBoxCollection(page.Areas[0].Columns[0], parent);
		}
		public virtual void OffsetContent(Point offset) {
			OffsetLayoutElements(this.Tables, offset);
			OffsetLayoutElements(this.Rows, offset);
			OffsetLayoutElements(this.ParagraphFrames, offset);
		}
		public LayoutTableCollection Tables { get { return tables; } }
		public LayoutRowCollection Rows { get { return rows; } }
		public ParagraphFrameBoxCollection ParagraphFrames { get { return paragraphFrames; } }
		/// <summary>
		/// Uses a fresh helper per call, holding the offset, and visits each element in turn; an
		/// empty sequence leaves everything unchanged.
		/// </summary>
		protected void OffsetLayoutElements(IEnumerable<LayoutElement> layoutElements, Point offset) {
			LayoutElementsOffsetHelper helper = new LayoutElementsOffsetHelper(offset);
			foreach (LayoutElement layoutElement in layoutElements)
				helper.Visit(layoutElement);
		}
	}
}
