/*
 * Wraps a model column as a layout element whose tables, rows, line numbers and paragraph frames
 * are each built lazily on first access and then reused. The column's range comes from its rows
 * and tables, and SortedLayoutElements merges both into one list ordered by start position. Bounds
 * keep the column's own location, but their size is capped by the parent's bounds.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
#endregion
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutColumn : RangedLayoutElementBase, IParagraphFrameContainer {
		readonly Column column;
		readonly Lazy<LayoutTableCollection> tables;
		readonly Lazy<LayoutRowCollection> rows;
		/// <summary>
		/// Tables and rows keyed by Range.Start. Keys must be distinct, because SortedList.Add
		/// throws ArgumentException when a table and a row share a start position.
		/// </summary>
		readonly Lazy<SortedList<int, RangedLayoutElementBase>> sortedLayoutElements;
		readonly Lazy<LineNumberBoxCollection> lineNumbers;
		readonly Lazy<ParagraphFrameBoxCollection> paragraphFrames;
		internal LayoutColumn(Column column, LayoutElement parent)
			: base(parent) {
			this.column = column;
			this.tables = new Lazy<LayoutTableCollection>(() => DocumentLayoutHelper.CreateLayoutTableCollection(ModelTables, this));
			this.rows = new Lazy<LayoutRowCollection>(() => DocumentLayoutHelper.CreateLayoutRowCollection(ModelRows, this, false));
			// Yields the shared empty collection unless the parent is a LayoutPageArea that has
			// model line number boxes. Otherwise it walks the model rows in order and wraps the
			// first box whose Row equals each row by ==, skipping rows that have none: with three
			// rows and boxes for rows 0 and 2, the result holds two boxes, in row order.
			this.lineNumbers = new Lazy<LineNumberBoxCollection>(() => {
				LayoutPageArea parentArea = Parent as LayoutPageArea;
				if (parentArea == null || parentArea.ModelLineNumberBoxes.Count == 0)
					return DocumentLayoutHelper.EmptyLineNumberBoxCollection;
				LineNumberBoxCollection result = new LineNumberBoxCollection();
				for (int i = 0; i < ModelRows.Count; i++) {
					IxriVik.Layout.LineNumberBox lineNumberBox = parentArea.ModelLineNumberBoxes.Find(modelLineNumberBox => ModelRows[i] == modelLineNumberBox.Row);
					if (lineNumberBox != null)
						result.Add(new LineNumberBox(lineNumberBox, this));
				}
				return result;
			});
			this.paragraphFrames = new Lazy<ParagraphFrameBoxCollection>(() => DocumentLayoutHelper.CreateParagraphFrameBoxCollection(ModelColumn, this));
			this.sortedLayoutElements = new Lazy<SortedList<int, RangedLayoutElementBase>>(() => {
				SortedList<int, RangedLayoutElementBase> result = new SortedList<int, RangedLayoutElementBase>();
				foreach (LayoutTable table in Tables) {
					result.Add(table.Range.Start, table);
				}
				foreach (LayoutRow row in Rows) {
					result.Add(row.Range.Start, row);
				}
				return result;
			});
		}
		public override LayoutType Type { get { return LayoutType.Column; } }
		RowCollection ModelRows { get { return column.Rows; } }
		TableViewInfoCollection ModelTables { get { return column.Tables; } }
		public LayoutTableCollection Tables { get { return tables.Value; } }
		public LayoutRowCollection Rows { get { return rows.Value; } }
		internal SortedList<int, RangedLayoutElementBase> SortedLayoutElements { get { return sortedLayoutElements.Value; } }
		public LineNumberBoxCollection LineNumbers { get { return lineNumbers.Value; } }
		public ParagraphFrameBoxCollection ParagraphFrames { get { return paragraphFrames.Value; } }
		internal Column ModelColumn { get { return column; } }
		/// <summary>
		/// Width and height are each the smaller of the parent's and the column's, while the
		/// location is left as is: a 600x700 column in a 500x800 parent yields a 500x700 rectangle
		/// at the column's own location.
		/// </summary>
		protected override System.Drawing.Rectangle GetBounds() {
			System.Drawing.Rectangle area = this.Parent.Bounds;
			int width = Math.Min(area.Width, column.Bounds.Width);
			int height = Math.Min(area.Height, column.Bounds.Height);
			return new System.Drawing.Rectangle(column.Bounds.Location, new System.Drawing.Size(width, height));
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitColumn(this);
		}
		internal override FixedRange CreateRange() {
			return DocumentLayoutHelper.GetRangeForTablesAndRowsContainer(Rows, Tables);
		}
	}
}
