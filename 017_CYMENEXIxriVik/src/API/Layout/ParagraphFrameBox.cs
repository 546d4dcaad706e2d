/*
 * Presents a paragraph frame box as a layout element that carries the paragraph's background color
 * and borders, both read once at construction. Bounds come from the model box.
 */
using System;

using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.API.Layout {
	public class ParagraphFrameBox : LayoutElementBase {
		readonly Borders borders;
		readonly Color backColor;
		readonly IxriVik.Layout.ParagraphFrameBox modelBox;
		internal ParagraphFrameBox(IxriVik.Layout.ParagraphFrameBox modelBox, LayoutElement parent)
			: base(parent) {
			this.modelBox = modelBox;
			// The color is copied here as a struct value, so later changes to the paragraph's back
			// color don't reach BackColor.
			IxriVik.Model.Paragraph paragraph = ModelBox.GetParagraph();
			this.backColor = paragraph.BackColor;
			this.borders = DocumentLayoutHelper.CreateParagraphBorders(this, paragraph.LeftBorder, paragraph.RightBorder, paragraph.TopBorder, paragraph.BottomBorder);
		}
		internal IxriVik.Layout.ParagraphFrameBox ModelBox { get { return modelBox; } }
		public override LayoutType Type { get { return LayoutType.ParagraphFrameBox; } }
		public Color BackColor { get { return backColor; } }
		public Borders Borders { get { return borders; } }
		protected override Rectangle GetBounds() {
			return ModelBox.Bounds;
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitParagraphFrameBox(this);
		}
	}
}
