/*
 * Presents a floating text box as a layout element that also has a range, a piece table and
 * paragraph frames. Its tables, rows and frames come from the first page of the drawing object's
 * own document layout. They are shifted once, at construction, by the location of the content
 * bounds. The range is derived from those rows and tables on first request and then cached.
 */
#region Using Directives
using System;
using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Data.Native;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Drawing2D;
using CYMENEX.IxriVik.Layout.Engine;
#endregion
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutTextBox : LayoutFloatingObject, RangedLayoutElement, IPieceTableContainer, IParagraphFrameContainer {
		/// <summary>
		/// Null until Range is first read. It is never reset, so it keeps the first computed value.
		/// </summary>
		FixedRange range;
		readonly LayoutTextBoxContent textBoxContent;
		internal LayoutTextBox(DrawingObjectBox floatingObject, LayoutElement parent)
			: base(floatingObject, parent) {
			this.textBoxContent = new LayoutTextBoxContent(ModelFloatingObject.DocumentLayout.Pages[0], this);
			this.textBoxContent.OffsetContent(ContentBounds.Location);
		}
		internal LayoutTextBoxContent TextBoxContent { get { return textBoxContent; } }
		public override LayoutType Type {
			get { return LayoutType.TextBox; }
		}
		public LayoutTableCollection Tables {
			get { return textBoxContent.Tables; }
		}
		public LayoutRowCollection Rows {
			get { return textBoxContent.Rows; }
		}
		public FixedRange Range {
			get {
				if (range == null)
					range = DocumentLayoutHelper.GetRangeForTablesAndRowsContainer(Rows, Tables);
				return range; 
			}
		}	  
		public ParagraphFrameBoxCollection ParagraphFrames { get { return textBoxContent.ParagraphFrames; } }
		/// <summary>
		/// Reached through a new properties accessor on each call, which follows the drawing object
		/// to the piece table of its text box content.
		/// </summary>
		PieceTable IPieceTableContainer.PieceTable { get { return new DrawingObjectPropertiesAccessor(DrawingObjectRun.DrawingObject).TextBox.Content.PieceTable; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitTextBox(this);
		}
		/// <summary>
		/// Returns a new default DXMatrix instead of the base rotation when the text box's piece
		/// table is the document model's active piece table.
		/// </summary>
		public override DXMatrix GetRotationMatrix() {
			PieceTable textBoxPieceTable = ((IPieceTableContainer)this).PieceTable;
			return ReferenceEquals(textBoxPieceTable, textBoxPieceTable.DocumentModel.ActivePieceTable) ? new DXMatrix() : base.GetRotationMatrix();
		}
		[Obsolete("This property has become obsolete. Use a pair of methods - 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)', where 'element' is the LayoutTextBox instance, and the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.EndUpdateDocument(SubDocument document)' method.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SubDocument Document {
			get {
				LayoutPage page = GetParentByType<LayoutPage>();
				// Builds a one-character range at the floating object's first log position and
				// returns the text box document of the first shape found in that range.
				DocumentModelPosition pos = ModelFloatingObject.GetFirstPosition(ModelFloatingObject.PieceTable);
				DocumentRange range = page.MainDocument.CreateRange(pos.LogPosition, 1);
				ReadOnlyShapeCollection shapeCollection = ((ReadOnlyShapeCollection)page.MainDocument.Shapes).Get(range);
				return (Native.Implementation.NativeSubDocument)shapeCollection[0].TextBox.Document;
			}
		}
	}
}
