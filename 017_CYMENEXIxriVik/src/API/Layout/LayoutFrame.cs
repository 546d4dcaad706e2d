/*
 * Presents a paragraph frame box as a ranged layout element with its own tables, rows and
 * paragraph frames. All three are built lazily from the first column of the first area of the
 * first page of the box's own document layout. SortedLayoutElements merges tables and rows by
 * start position, and the range is derived from the rows and tables. Bounds and piece table come
 * straight from the model box.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Layout;
using System.Drawing;
#endregion
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutFrame : RangedLayoutElementBase, IParagraphFrameContainer, IPieceTableContainer {
		readonly Lazy<LayoutTableCollection> tables;
		readonly Lazy<LayoutRowCollection> rows;
		/// <summary>
		/// Keyed by Range.Start. A table and a row sharing a start make SortedList.Add throw
		/// ArgumentException, so their starts must differ.
		/// </summary>
		readonly Lazy<SortedList<int, RangedLayoutElementBase>> sortedLayoutElements;
		readonly Lazy<ParagraphFrameBoxCollection> paragraphFrames;
		readonly IxriVik.Layout.ParagraphFrameBox modelBox;
		internal LayoutFrame(IxriVik.Layout.ParagraphFrameBox modelBox, LayoutElement parent) : base(parent) {
			this.modelBox = modelBox;
			this.tables = new Lazy<LayoutTableCollection>(() => {
				// Only Pages[0].Areas[0].Columns[0] is read, so content laid out on any later
				// page, area or column of the frame's layout is not exposed.
				TableViewInfoCollection modelTables = ModelBox.DocumentLayout.Pages[0].Areas[0].Columns[0].Tables;
				return DocumentLayoutHelper.CreateLayoutTableCollection(modelTables, this);
			});
			this.rows = new Lazy<LayoutRowCollection>(() => {
				RowCollection modelRows = ModelBox.DocumentLayout.Pages[0].Areas[0].Columns[0].Rows;
				return DocumentLayoutHelper.CreateLayoutRowCollection(modelRows, this, false);
			});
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
			this.paragraphFrames = new Lazy<ParagraphFrameBoxCollection>(() => DocumentLayoutHelper.CreateParagraphFrameBoxCollection(ModelBox.DocumentLayout.Pages[0].Areas[0].Columns[0], this));
		}
		internal IxriVik.Layout.ParagraphFrameBox ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { return LayoutType.Frame; } }
		public LayoutTableCollection Tables { get { return tables.Value; } }
		public LayoutRowCollection Rows { get { return rows.Value; } }
		internal SortedList<int, RangedLayoutElementBase> SortedLayoutElements { get { return sortedLayoutElements.Value; } }
		public ParagraphFrameBoxCollection ParagraphFrames { get { return paragraphFrames.Value; } }
		PieceTable IPieceTableContainer.PieceTable { get { return ModelBox.PieceTable; } }
		internal override FixedRange CreateRange() {
			return DocumentLayoutHelper.GetRangeForTablesAndRowsContainer(Rows, Tables);
		}
		protected override Rectangle GetBounds() {
			return ModelBox.Bounds;
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitFrame(this);
		}
	}
}
