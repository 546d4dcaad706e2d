/*
 * Models a shape drawing object that may carry a text box whose content lives in its own piece
 * table. Setting TextBox goes through HistoryHelper and then OnTextBoxChanged. That method
 * unregisters the old box from the owning piece table's TextBoxes, detaches its container accessor
 * and content-change handler, and registers the new box the same way. Content changes reset the
 * cached image of the container, or of the shape when it has no container. Container removal and
 * insertion replay the same detach and attach steps without changing the field, and
 * CalculateTextBounds turns the shape's layout bounds into the rectangle its text is laid out in.
 */
using System;
using System.Drawing;
using CYMENEX.DocumentFormat.OpenXml;
using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.Services.Implementation;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.History;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Utils;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Model.History;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Painters;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office.Export.OpenXml;
namespace CYMENEX.IxriVik.Model {
	#region ModelShape
	public class ModelShape : ModelShapeBase {
		ShapeTextBox textBox;
		public ModelShape(PieceTable pieceTable)
			: base(pieceTable) {
			this.DrawingShapeProperties = new NonVisualDrawingShapeProperties(PieceTable);
		}
		public ShapeTextBox TextBox {
			get { return textBox; }
			set {
				HistoryHelper.SetProperty<ShapeTextBox>(PieceTable, delegate(ShapeTextBox v) {
					ShapeTextBox oldValue = textBox;
					textBox = v; OnTextBoxChanged(oldValue, textBox);
				}, TextBox, value);
			}
		}
		public NonVisualDrawingShapeProperties DrawingShapeProperties { get; }
		public override DrawingObjectType Type { get { return DrawingObjectType.Shape; } }
		public override bool IsWatermark { get { return false; } }
		/// <summary>
		/// Maps the body's text anchor to a factor: Bottom gives 1, Center gives 0.5, and every
		/// other anchor gives 0.
		/// </summary>
		protected internal float RelativeVerticalCoefficient {
			get {
				switch (BodyProperties.Anchor) {
					case DrawingTextAnchoringType.Bottom:
						return 1;
					case DrawingTextAnchoringType.Center:
						return 0.5f;
					default:
						return 0;
				}
			}
		}
		/// <summary>
		/// True only while the text box content is the piece table the document is actively
		/// editing.
		/// </summary>
		protected internal bool IsEdited { get { return TextBox != null && TextBox.Content.PieceTable == DocumentModel.ActivePieceTable; } }
		public override ICommonDrawingLocks Locks { get { return DrawingShapeProperties.Locks; } }
		/// <summary>
		/// Takes the geometry's text rectangle for the given size. It shrinks that rectangle by
		/// half the outline width when the outline colour is not transparent or empty. It then
		/// moves the origin by the left and top insets and cuts width and height by both insets,
		/// clamping each to at least 1. Example: a 100-wide text rect with left and right insets of
		/// 10 layout units each ends 80 wide, while insets totalling 120 clamp the width to 1.
		/// </summary>
		public Rectangle CalculateTextBounds(Rectangle actualSizeBounds) {
			DrawingTextInset inset = this.BodyProperties.Inset;
			DocumentModel documentModel = this.PieceTable.DocumentModel;
			DocumentModelUnitToLayoutUnitConverter converter = documentModel.ToDocumentLayoutUnitConverter;
			ModelShapeCustomGeometry geometry = this.GetCalculatedGeometry(converter.ToModelUnits(actualSizeBounds.Size));
			AdjustableRect textRect = geometry.ShapeTextRectangle;
			Rectangle result = Rectangle.Round(ShapeRenderHelper.CalculateTextRect(textRect, actualSizeBounds, documentModel));
			if (!ColorComparer.IsTransparentOrEmpty(this.OutlineColor)) {
				int outlineWidth = this.ShapeProperties.Outline.Width;
				result = RectangleUtils.Deflate(result, converter.ToLayoutUnits(outlineWidth) / 2);
			}
			DocumentModelUnitToLayoutUnitConverter modelToDocumentLayoutUnitConverter = documentModel.ToDocumentLayoutUnitConverter;
			float left = modelToDocumentLayoutUnitConverter.ToLayoutUnits(inset.Left);
			float top = modelToDocumentLayoutUnitConverter.ToLayoutUnits(inset.Top);
			PointF location = result.Location;
			location.X += left;
			location.Y += top;
			SizeF size = result.Size;
			size.Width -= left + modelToDocumentLayoutUnitConverter.ToLayoutUnits(inset.Right);
			size.Height -= top + modelToDocumentLayoutUnitConverter.ToLayoutUnits(inset.Bottom);
			size.Width = Math.Max(size.Width, 1);
			size.Height = Math.Max(size.Height, 1);
			return ShapeBoundsHelper.CorrectBoundsForUprightText(this, new Rectangle(Point.Round(location), size.ToSize()));
		}
		/// <summary>
		/// While the text is being edited and is not set upright, the shape is reported as
		/// unrotated (0); otherwise the base angle applies.
		/// </summary>
		public override int GetEffectiveRotationAngle() {
			if (!BodyProperties.UprightText && IsEdited)
				return 0;
			return base.GetEffectiveRotationAngle();
		}
		/// <summary>
		/// Points the text box content at the new container before the base handling runs.
		/// </summary>
		protected override void OnContainerChanged() {
			if (TextBox != null)
				textBox.PieceTableObjectAccessor = Container;
			base.OnContainerChanged();
		}
		/// <summary>
		/// The old box is deactivated before its content leaves TextBoxes, so editing has already
		/// moved off it when it is unregistered.
		/// </summary>
		void OnTextBoxChanged(ShapeTextBox oldValue, ShapeTextBox newValue) {
			if (oldValue != null) {
				DeactivateTextBox(oldValue);
				PieceTable.TextBoxes.Remove(oldValue.Content);
				oldValue.PieceTableObjectAccessor = null;
				oldValue.ContentChanged -= OnTextBoxContentChanged;
			}
			if (newValue != null) {
				PieceTable.TextBoxes.Add(newValue.Content);
				newValue.PieceTableObjectAccessor = Container;
				newValue.ContentChanged += OnTextBoxContentChanged;
			}
		}
		void OnTextBoxContentChanged(object sender, EventArgs e) {
			if (Container != null)
				Container.ResetCachedImage();
			else
				ResetCachedImage();
		}
		/// <summary>
		/// Acts only when the box's content is the active piece table. It then returns editing to
		/// the shape's own header/footer piece table with its section, or to the main piece table.
		/// </summary>
		void DeactivateTextBox(ShapeTextBox textBox) {
			if (textBox.Content.PieceTable != DocumentModel.ActivePieceTable)
				return;
			if (PieceTable.IsHeaderFooter) {
				SectionHeaderFooterBase headerFooter = PieceTable.ContentType as SectionHeaderFooterBase;
				DocumentModel.SetActivePieceTable(PieceTable, headerFooter.GetSection());
			} else
				DocumentModel.SetActivePieceTable(DocumentModel.MainPieceTable, null);
		}
		/// <summary>
		/// The copy is built on the copy manager's target piece table and filled inside
		/// DoTransactedChanges.
		/// </summary>
		public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
			ModelShape result = new ModelShape(copyManager.TargetPieceTable);
			result.DoTransactedChanges(() => result.CopyFrom(this, copyManager));
			return result;
		}
		/// <summary>
		/// The shape id is copied only when the copy manager asks for it. The text box is cloned
		/// into the target model rather than shared, and a source without a text box clears the
		/// target's.
		/// </summary>
		void CopyFrom(ModelShape shape, DocumentModelCopyManager copyManager) {
			if (copyManager.ShouldCopyShapeId)
				this.ShapeId = shape.ShapeId;
			CopyFromCore(shape);
			this.DrawingShapeProperties.CopyFrom(shape.DrawingShapeProperties);
			this.NormalEastAsianFlow = shape.NormalEastAsianFlow;
			if (shape.TextBox != null)
				this.TextBox = shape.TextBox.Clone(copyManager);
			else
				this.TextBox = null;
		}
		public override void Accept(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// Runs the detach half of OnTextBoxChanged but keeps the TextBox field, so
		/// OnContainerInsert can reattach the same box.
		/// </summary>
		public override void OnContainerRemove() {
			OnTextBoxChanged(TextBox, null);
		}
		public override void OnContainerInsert() {
			OnTextBoxChanged(null, TextBox);
		}
	}
	#endregion
}
