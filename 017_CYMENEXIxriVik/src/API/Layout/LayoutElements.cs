/*
 * Builds the public layout-element tree out of wrapper objects over internal layout boxes. Each
 * wrapper keeps its parent element, so it can reach the nearest IPieceTableContainer ancestor, and
 * that ancestor's piece table is used to read text, images, runs, paragraphs and ranges. Bounds,
 * ranges, text, images and list values are computed on first read and then cached. Each concrete
 * element's Accept method calls the LayoutVisitor method that matches it. Borders and LayoutBorder
 * are immutable value types that carry border color, style and thickness.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Shapes;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using DXNative = CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.API.Layout {
	public struct Borders {
		readonly LayoutBorder left;
		readonly LayoutBorder right;
		readonly LayoutBorder top;
		readonly LayoutBorder bottom;
		internal Borders(LayoutBorder left, LayoutBorder right, LayoutBorder top, LayoutBorder bottom) {
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
		public LayoutBorder Left { get { return left; } }
		public LayoutBorder Right { get { return right; } }
		public LayoutBorder Top { get { return top; } }
		public LayoutBorder Bottom { get { return bottom; } }
	}
	public struct LayoutBorder {
		readonly Color color;
		readonly TableBorderLineStyle style;
		readonly int thickness;
		internal LayoutBorder(Color color, TableBorderLineStyle style, int thickness) {
			this.color = color;
			this.style = style;
			this.thickness = thickness;
		}
		public int Thickness { get { return thickness; } }
		public Color Color { get { return color; } }
		public TableBorderLineStyle Style { get { return style; } }
	}
	/// <summary>
	/// Base class for every element in the tree. It caches Bounds lazily and uses Rectangle.Empty
	/// as the marker for "not yet computed".
	/// </summary>
	public abstract class LayoutElementBase : LayoutElement {
		readonly LayoutElement parent;
		Rectangle bounds = Rectangle.Empty;
		protected LayoutElementBase(LayoutElement parent) {
			this.parent = parent;
		}
		#region LayoutElement Members
		public Rectangle Bounds {
			get {
				// A computed or assigned value equal to Rectangle.Empty (0,0,0,0) looks the same
				// as the unset state, so in that case GetBounds runs again on every read.
				if (bounds == Rectangle.Empty)
					bounds = GetBounds();
				return bounds;
			}
		}
		public LayoutElement Parent { get { return parent; } }
		/// <summary>
		/// Replaces the cached value, and later reads of Bounds return it without calling
		/// GetBounds. Passing Rectangle.Empty instead makes the next read call GetBounds again.
		/// </summary>
		internal void SetBounds(Rectangle bounds) {
			this.bounds = bounds;
		}
		protected abstract Rectangle GetBounds();
		public abstract LayoutType Type { get; }
		public T GetParentByType<T>() where T : class {
			return GetParentByTypeCore<T>(parent);
		}
		/// <summary>
		/// Starts at the given element (the direct parent, not this element) and walks upward. It
		/// returns the first ancestor that is assignable to T, or null once the chain ends at an
		/// element whose Parent is null.
		/// </summary>
		T GetParentByTypeCore<T>(LayoutElement parent) where T : class {
			while (parent != null) {
				T result = parent as T;
				if (result != null)
					return result;
				parent = parent.Parent;
			}
			return null;
		}
		/// <summary>
		/// The size stays the same and the origin is moved relative to element's top-left corner.
		/// Example: this element at (120, 300) and element at (100, 250) give X 20 and Y 50.
		/// </summary>
		public Rectangle GetRelativeBounds(LayoutElement element) {
			return new Rectangle {
				Height = Bounds.Height,
				Width = Bounds.Width,
				X = Bounds.X - element.Bounds.X,
				Y = Bounds.Y - element.Bounds.Y
			};
		}
		#endregion
		public abstract void Accept(LayoutVisitor visitor);
	}
	public abstract class RangedLayoutElementBase : LayoutElementBase, RangedLayoutElement {
		/// <summary>
		/// Built on first read by the subclass's CreateRange and then reused. If CreateRange
		/// returns null, it is called again on the next read.
		/// </summary>
		FixedRange range;
		protected RangedLayoutElementBase(LayoutElement parent)
			: base(parent) {
		}
		public FixedRange Range {
			get {
				if (range == null)
					range = CreateRange();
				return range;
			}
		}
		internal abstract FixedRange CreateRange();
	}
	/// <summary>
	/// Wraps an internal layout box together with a LayoutType chosen by whoever creates it.
	/// PlainTextBox uses that type to pick its visitor method.
	/// </summary>
	public abstract class Box : RangedLayoutElementBase {
		readonly CYMENEX.IxriVik.Layout.Box box;
		readonly LayoutType type;
		internal Box(CYMENEX.IxriVik.Layout.Box box, LayoutType type, LayoutElement parent)
			: base(parent) {
			this.box = box;
			this.type = type;
		}
		internal CYMENEX.IxriVik.Layout.Box ModelBox { get { return box; } }
		public override LayoutType Type { get { return type; } }
		public virtual bool RightToLeft {
			// A Box built without an internal box reports left-to-right.
			get { return ModelBox != null ? ModelBox.IsRtl : false; }
		}
		protected override Rectangle GetBounds() {
			return ModelBox.Bounds;
		}
		/// <summary>
		/// Requires an IPieceTableContainer ancestor, because the range is resolved in that
		/// container's piece table.
		/// </summary>
		internal override DXNative.FixedRange CreateRange() {
			IPieceTableContainer pieceTableContainer = GetParentByType<IPieceTableContainer>();
			return pieceTableContainer.PieceTable.GetFixedRange(box);
		}
	}
	public abstract class ContentControlBox : Box {
		readonly ContentControlBase contentControl;
		public ContentControlBox(CYMENEX.IxriVik.Layout.Box box, LayoutType type, LayoutElement parent, ContentControlBase contentControl) : base(box, type, parent) {
			this.contentControl = contentControl;
		}
		public ContentControlBase ContentControl { get { return contentControl; } }
	}
	public class ContentControlStartBox : ContentControlBox {
		public ContentControlStartBox(CYMENEX.IxriVik.Layout.Box box, LayoutType type, LayoutElement parent, ContentControlBase contentControl)
			: base(box, type, parent, contentControl) {
		}
		/// <summary>
		/// Accept does nothing, so visitors never see content-control start or end boxes.
		/// </summary>
		public override void Accept(LayoutVisitor visitor) {
		}
	}
	public class ContentControlEndBox : ContentControlBox {
		public ContentControlEndBox(CYMENEX.IxriVik.Layout.Box box, LayoutType type, LayoutElement parent, ContentControlBase contentControl)
			: base(box, type, parent, contentControl) {
		}
		public override void Accept(LayoutVisitor visitor) {
		}
	}
	public class PlainTextBox : Box {
		string text = null;
		internal PlainTextBox(CYMENEX.IxriVik.Layout.Box box, LayoutType type, LayoutElement parent)
			: base(box, type, parent) {
		}
		public string Text {
			get {
				// The text is read from the piece table whenever the cached value is null or
				// empty. An empty result is therefore fetched again on every read, and text
				// supplied through SetText is kept unless it is empty.
				if (String.IsNullOrEmpty(text)) {
					IPieceTableContainer pieceTableContainer = GetParentByType<IPieceTableContainer>();
					PieceTable pieceTable = pieceTableContainer.PieceTable;
					text = ModelBox.GetText(pieceTable);
				}
				return text;
			}
		}
		public override void Accept(LayoutVisitor visitor) {
			// One class serves many box kinds, and the Type given at construction selects the
			// visitor method. A Type not listed here makes Accept do nothing.
			switch (Type) {
				case LayoutType.PlainTextBox:
					visitor.VisitPlainTextBox(this);
					break;
				case LayoutType.SpecialTextBox:
					visitor.VisitSpecialTextBox(this);
					break;
				case LayoutType.SpaceBox:
					visitor.VisitSpaceBox(this);
					break;
				case LayoutType.ParagraphMarkBox:
					visitor.VisitParagraphMarkBox(this);
					break;
				case LayoutType.SectionBreakBox:
					visitor.VisitSectionBreakBox(this);
					break;
				case LayoutType.LineBreakBox:
					visitor.VisitLineBreakBox(this);
					break;
				case LayoutType.PageBreakBox:
					visitor.VisitPageBreakBox(this);
					break;
				case LayoutType.ColumnBreakBox:
					visitor.VisitColumnBreakBox(this);
					break;
				case LayoutType.HyphenBox:
					visitor.VisitHyphenBox(this);
					break;
				case LayoutType.SoftHyphenBox:
					visitor.VisitSoftHyphenBox(this);
					break;
				case LayoutType.TabSpaceBox:
					visitor.VisitTabSpaceBox(this);
					break;
				case LayoutType.PageNumberBox:
					visitor.VisitPageNumberBox(this);
					break;
				case LayoutType.CustomRunBox:
					visitor.VisitCustomRunBox(this);
					break;
				case LayoutType.DataContainerRunBox:
					visitor.VisitDataContainerRunBox(this);
					break;
				case LayoutType.NonBreakingHyphenBox:
					visitor.VisitNonBreakingHyphenBox(this);
					break;
			}
		}
		/// <summary>
		/// The Text getter returns this value without reading the piece table.
		/// NumberingListWithSeparatorBox uses this for its separator.
		/// </summary>
		internal void SetText(string text) {
			this.text = text;
		}
	}
	public class ZeroWidthSpaceBox : Box {
		internal ZeroWidthSpaceBox(CYMENEX.IxriVik.Layout.ZeroWidthSpaceBox modelBox, LayoutElement parent)
			: base(modelBox, LayoutType.ZeroWidthSpaceBox, parent) {
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitZeroWidthSpaceBox(this);
		}
	}
	public class InlinePictureBox : Box {
		OfficeImage image;
		internal InlinePictureBox(CYMENEX.IxriVik.Layout.InlinePictureBox box, LayoutElement parent)
			: base(box, LayoutType.InlinePictureBox, parent) {
		}
		public OfficeImage Image {
			get {
				// Loaded once from the piece table of the nearest container ancestor; a null
				// result is looked up again on the next read.
				if (image == null) {
					IPieceTableContainer pieceTableContainer = GetParentByType<IPieceTableContainer>();
					PieceTable pieceTable = pieceTableContainer.PieceTable;
					image = ((CYMENEX.IxriVik.Layout.InlinePictureBox)ModelBox).GetImage(pieceTable);
				}
				return image;
			}
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitInlinePictureBox(this);
		}
	}
	/// <summary>
	/// Acts as a box inside its parent's content and also as the container for the drawing object's
	/// inner text. Descendant elements therefore resolve their piece table here rather than further
	/// up.
	/// </summary>
	public class InlineDrawingObjectBox : Box, IPieceTableContainer, IParagraphFrameContainer {
		readonly LayoutTextBoxContent textBoxContent;
		internal InlineDrawingObjectBox(CYMENEX.IxriVik.Layout.DrawingObjectBox box, LayoutElement parent)
			: base(box, LayoutType.DrawingObject, parent) {
			// Text box content is built only when the drawing box has its own document layout. It
			// uses that layout's first page and is shifted by the location of the content bounds,
			// so child coordinates line up with this box's position. Without it, ParagraphFrames
			// is null.
			if (box.DocumentLayout != null) {
				textBoxContent = new LayoutTextBoxContent(box.DocumentLayout.Pages[0], this);
				textBoxContent.OffsetContent(box.ContentBounds.Location);
			}
		}
		public ParagraphFrameBoxCollection ParagraphFrames {
			get { return textBoxContent != null ? textBoxContent.ParagraphFrames : null; }
		}
		internal LayoutTextBoxContent TextBoxContent { get { return textBoxContent; } }
		internal CYMENEX.IxriVik.Layout.DrawingObjectBox ModelDrawingBox { get { return (CYMENEX.IxriVik.Layout.DrawingObjectBox)ModelBox; } }
		#region IPieceTableContainer Members
		PieceTable IPieceTableContainer.PieceTable {
			get {
				// If the drawing object is a shape with a text box, descendants read from that
				// text box's piece table; otherwise the drawing box's own piece table is used.
				ModelShape shape = ModelDrawingBox.GetDrawingObjectRun().DrawingObject as ModelShape;
				if (shape != null && shape.TextBox != null)
					return shape.TextBox.Content.PieceTable;
				return ModelDrawingBox.PieceTable;
			}
		}
		#endregion
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitInlineDrawingObjectBox(this);
		}
	}
	public class FloatingObjectAnchorBox : Box {
		LayoutFloatingObject floatingObjectBox;
		Rectangle bounds;
		/// <summary>
		/// GetBounds returns the bounds passed in here rather than the internal box's bounds.
		/// </summary>
		internal FloatingObjectAnchorBox(CYMENEX.IxriVik.Layout.FloatingObjectAnchorBox anchorBox, Rectangle bounds, LayoutElement parent)
			: base(anchorBox, LayoutType.FloatingObjectAnchorBox, parent) {
			this.bounds = bounds;
		}
		public LayoutFloatingObject FloatingObjectBox {
			get {
				if (floatingObjectBox == null)
					floatingObjectBox = GetFloatingObjectBox();
				return floatingObjectBox;
			}
		}
		protected override Rectangle GetBounds() {
			return bounds;
		}
		/// <summary>
		/// The list to search is chosen the same way the object is placed. Any text wrap other than
		/// None selects the page's FloatingObjects. With no wrap, DisplayBehindDocumentText selects
		/// the background list, and otherwise the foreground list is used. Needs both a LayoutPage
		/// ancestor and an IPieceTableContainer ancestor.
		/// </summary>
		LayoutFloatingObject GetFloatingObjectBox() {
			LayoutPage page = GetParentByType<LayoutPage>();
			IPieceTableContainer pieceTableContainer = GetParentByType<IPieceTableContainer>();
			CYMENEX.IxriVik.Model.DrawingObjectContainerRun drawingObjectRun = (CYMENEX.IxriVik.Model.DrawingObjectContainerRun)ModelBox.GetRun(pieceTableContainer.PieceTable);
			DrawingObjectContainerProperties properties = drawingObjectRun.ContainerProperties;
			if (drawingObjectRun.TextWrap.Type != ModelShapeTextWrapType.None)
				return GetFloatingObjectBoxCore(page.FloatingObjects, drawingObjectRun);
			else
				if (properties.DisplayBehindDocumentText)
				return GetFloatingObjectBoxCore(page.BackgroundFloatingObjects, drawingObjectRun);
			else
				return GetFloatingObjectBoxCore(page.ForegroundFloatingObjects, drawingObjectRun);
		}
		/// <summary>
		/// Linear search comparing the drawing-object run by equality. It returns null when the
		/// object is not in the chosen list, and in that case the FloatingObjectBox getter searches
		/// again on the next read.
		/// </summary>
		LayoutFloatingObject GetFloatingObjectBoxCore(LayoutFloatingObjectCollection collection, DrawingObjectContainerRun drawingObjectRun) {
			int count = collection.Count;
			for (int i = 0; i < count; i++)
				if (collection[i].DrawingObjectRun == drawingObjectRun)
					return collection[i];
			return null;
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitFloatingObjectAnchorBox(this);
		}
	}
	public class CheckBox : Box {
		internal CheckBox(CYMENEX.IxriVik.Layout.CheckBox box, LayoutElement parent)
			: base(box, LayoutType.CheckBox, parent) {
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitCheckBox(this);
		}
	}
	public class DeletedTextMarkBox : Box {
		internal DeletedTextMarkBox(CYMENEX.IxriVik.Layout.DeletedTextMarkBox box, LayoutElement parent)
			: base(box, LayoutType.DeletedTextMarkBox, parent) {
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitDeletedTextMarkBox(this);
		}
	}
	public class NoteSeparatorBox : Box {
		internal NoteSeparatorBox(CYMENEX.IxriVik.Layout.NoteSeparatorBox modelBox, LayoutElement parent)
			: base(modelBox, LayoutType.NoteSeparatorBox, parent) {
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitNoteSeparatorBox(this);
		}
	}
	public class NoteContinuationSeparatorBox : Box {
		internal NoteContinuationSeparatorBox(CYMENEX.IxriVik.Layout.NoteContinuationSeparatorBox modelBox, LayoutElement parent)
			: base(modelBox, LayoutType.NoteContinuationSeparatorBox, parent) {
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitContinuationNoteSeparatorBox(this);
		}
	}
	/// <summary>
	/// Derives from LayoutElementBase directly, so it has no Range. It exposes the list mark text
	/// along with the paragraph's list index and level.
	/// </summary>
	public class NumberingListMarkBox : LayoutElementBase {
		readonly CYMENEX.IxriVik.Layout.NumberingListBox box;
		/// <summary>
		/// -1 means "not read yet". The value is taken from the paragraph on first access and kept
		/// once it is non-negative.
		/// </summary>
		int listIndex = -1;
		int listLevel = -1;
		internal NumberingListMarkBox(CYMENEX.IxriVik.Layout.NumberingListBox box, LayoutElement parent)
			: base(parent) {
			this.box = box;
		}
		internal CYMENEX.IxriVik.Layout.NumberingListBox ModelBox { get { return box; } }
		public int ListIndex {
			get {
				if (listIndex < 0) {
					Paragraph paragraph = GetParagraph();
					listIndex = ((IConvertToInt<NumberingListIndex>)paragraph.NumberingListIndex).ToInt();
				}
				return listIndex;
			}
		}
		public int ListLevel {
			get {
				if (listLevel < 0) {
					Paragraph paragraph = GetParagraph();
					listLevel = paragraph.GetListLevelIndex();
				}
				return listLevel;
			}
		}
		public string Text { get { return box.NumberingListText; } }
		public override LayoutType Type { get { return LayoutType.NumberingListMarkBox; } }
		protected override Rectangle GetBounds() {
			return ModelBox.Bounds;
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitNumberingListMarkBox(this);
		}
		/// <summary>
		/// Finds the paragraph by resolving the internal box's run through the nearest piece table
		/// container.
		/// </summary>
		protected Paragraph GetParagraph() {
			IPieceTableContainer pieceTableContainer = GetParentByType<IPieceTableContainer>();
			IRunVisual runVisual = box.GetRun(pieceTableContainer.PieceTable);
			return runVisual.Paragraph;
		}
	}
	public class NumberingListWithSeparatorBox : NumberingListMarkBox {
		readonly PlainTextBox separator;
		internal NumberingListWithSeparatorBox(CYMENEX.IxriVik.Layout.NumberingListBoxWithSeparator box, LayoutElement parent)
			: base(box, parent) {
			// A TabSpaceBox separator gets the TabSpaceBox type, and any other separator box gets
			// SpaceBox.
			LayoutType separatorType = box.SeparatorBox is CYMENEX.IxriVik.Layout.TabSpaceBox ? LayoutType.TabSpaceBox : LayoutType.SpaceBox;
			separator = new PlainTextBox(box.SeparatorBox, separatorType, this);
			// The separator keeps its own X and width but takes the Y and height of the whole list
			// box. Reading separator.Bounds here computes its original bounds first, and SetBounds
			// then replaces them.
			Rectangle separatorBounds = new Rectangle(separator.Bounds.X, box.Bounds.Y, separator.Bounds.Width, box.Bounds.Height);
			separator.SetBounds(separatorBounds);
			// The separator text comes from the paragraph's list level, not from the piece table.
			// This runs during construction, so the parent passed in must already lead to an
			// IPieceTableContainer.
			Paragraph paragraph = GetParagraph();
			separator.SetText(paragraph.GetListLevelSeparator());
		}
		public PlainTextBox Separator { get { return separator; } }
		public override LayoutType Type { get { return LayoutType.NumberingListWithSeparatorBox; } }
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitNumberingListWithSeparatorBox(this);
		}
	}
}
