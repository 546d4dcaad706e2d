/*
 * Rich text is stored as serializable parts, and an exporter draws those parts. Each part has its
 * own bounds, text, font, color, location, rotation and optional underline. SpreadsheetTextBrick
 * holds the layout unit converter and takes its font from a FontInfo. SpreadsheetRichTextBrick
 * adds a Content list and handles the serializer's collection callbacks, so the parts are rebuilt
 * on load. The exporter draws each part offset by the brick's client rectangle, either as a plain
 * string or as a filled glyph path, and then fills its underline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.XtraPrinting.IO;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.SyvoRia.Printing {
	#region PrintableRichTextPart
	[Serializable]
	public class PrintableRichTextPart : IXtraSupportShouldSerialize {
		[XtraSerializableProperty]
		public RectangleF Bounds { get; set; }
		[XtraSerializableProperty]
		public string Text { get; set; }
		[XtraSerializableProperty]
		public DXFont Font { get; set; }
		[XtraSerializableProperty]
		public float EmSize { get; set; }
		[XtraSerializableProperty]
		public Color Color { get; set; }
		[XtraSerializableProperty]
		public PointF TextLocation { get; set; }
		[XtraSerializableProperty]
		public int TextRotation { get; set; }
		[XtraSerializableProperty]
		public RectangleF UnderlineBounds { get; set; }
		/// <summary>
		/// An empty rectangle means no underline.
		/// </summary>
		public bool HasUnderline { get { return !UnderlineBounds.IsEmpty; } }
		/// <summary>
		/// TextRotation is not written when it is 0, and UnderlineBounds is not written when empty.
		/// On load those properties keep their defaults, which read as unrotated and not
		/// underlined.
		/// </summary>
		bool IXtraSupportShouldSerialize.ShouldSerialize(string propertyName) {
			if (propertyName == "TextRotation")
				return TextRotation != 0;
			if (propertyName == "UnderlineBounds")
				return !UnderlineBounds.IsEmpty;
			return true;
		}
	}
	#endregion
	#region SpreadsheetTextBrick
	[BrickExporter(typeof(SpreadsheetTextBrickExporter))]
	public class SpreadsheetTextBrick : TextBrick, ISpreadsheetTextBrick {
		readonly DocumentLayoutUnitConverter unitConverter;
		internal DocumentLayoutUnitConverter UnitConverter { get { return unitConverter; } }
		public SpreadsheetTextBrick(DocumentLayoutUnitConverter unitConverter)
			: this(unitConverter, NullBrickOwner.Instance) {
		}
		public SpreadsheetTextBrick(DocumentLayoutUnitConverter unitConverter, IBrickOwner brickOwner)
			: base(brickOwner) {
			Guard.ArgumentNotNull(unitConverter, "unitConverter");
			this.unitConverter = unitConverter;
		}
		public void SetBrickOwner(IBrickOwner brickOwner) {
			BrickOwner = brickOwner;
		}
		void ISpreadsheetTextBrick.SetFontInfo(FontInfo fontInfo) {
			Font = fontInfo.DXFont;
		}
	}
	#endregion
	#region SpreadsheetRichTextBrick
	[BrickExporter(typeof(SpreadsheetRichTextBrickExporter))]
	public class SpreadsheetRichTextBrick : SpreadsheetTextBrick {
		public SpreadsheetRichTextBrick(DocumentLayoutUnitConverter layoutUnitConverter)
			: base(layoutUnitConverter) {
			// Content is created empty here and its setter is private. Deserialization therefore
			// fills this same list rather than replacing it.
			this.Content = new List<PrintableRichTextPart>();
		}
		public override string BrickType { get { return "SpreadsheetRichText"; } }
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public IList<PrintableRichTextPart> Content { get; private set; }
		protected override void SetIndexCollectionItemCore(string propertyName, XtraSetItemIndexEventArgs e) {
			// Parts are appended in the order the serializer supplies them, and DrawCore draws
			// them in list order.
			if (propertyName == "Content")
				Content.Add((PrintableRichTextPart)e.Item.Value);
			base.SetIndexCollectionItemCore(propertyName, e);
		}
		/// <summary>
		/// Creates an empty part for each stored Content item, which the serializer then fills and
		/// passes to SetIndexCollectionItemCore.
		/// </summary>
		protected override object CreateCollectionItemCore(string propertyName, XtraItemEventArgs e) {
			if (propertyName == "Content")
				return new PrintableRichTextPart();
			return base.CreateCollectionItemCore(propertyName, e);
		}
	}
	#endregion
	#region SpreadsheetRichTextBrickExporter
	public class SpreadsheetRichTextBrickExporter : SpreadsheetTextBrickExporter {
		protected override void DrawText(IGraphics gr, RectangleF clientRectangle, DXStringFormat sf, DXBrush brush) {
			SpreadsheetRichTextBrick richTextBrick = Brick as SpreadsheetRichTextBrick;
			// Any brick that is not a rich text brick draws nothing.
			if (richTextBrick == null)
				return;
			// The previous smoothing mode is restored in the finally block, so the anti-aliasing
			// set here does not carry over to later drawing on the same graphics, even if drawing
			// throws.
			DXSmoothingMode oldSmoothingMode = gr.SmoothingMode;
			try {
				gr.SmoothingMode = DXSmoothingMode.AntiAlias;
				DrawCore(gr, richTextBrick, clientRectangle, sf);
			}
			finally {
				gr.SmoothingMode = oldSmoothingMode;
			}
		}
		void DrawCore(IGraphics gr, SpreadsheetRichTextBrick richTextBrick, RectangleF clientRectangle, DXStringFormat sf) {
			foreach (PrintableRichTextPart part in richTextBrick.Content) {
				bool isRotated = RotatedTextUtils.IsRotated(part.TextRotation);
				// Part locations are relative to the brick. For example, a part at (2,3) in a
				// client rectangle at (100,50) draws at (102,53).
				PointF textLocation = PointF.Add(part.TextLocation, new SizeF(clientRectangle.X, clientRectangle.Y));
				using (DXSolidBrush brush = new DXSolidBrush(part.Color)) {
					// Unrotated text on PDF graphics is written as a string with a new default
					// format. Every other case is turned into a glyph path.
					if (!isRotated && gr is IPdfGraphics)
						gr.DrawString(part.Text, part.Font, brush, textLocation, new DXStringFormat());
					else {
						DXFont oldFont = part.Font;
						using (DXGraphicsPath path = new DXGraphicsPath(DXFillMode.Winding)) {
							if (!isRotated) {
								// The path font uses the part's EmSize instead of the size of its
								// stored font, keeping only the name and style.
								DXFont font = new DXFont(oldFont.Name, part.EmSize, oldFont.Style);
								path.AddString(part.Text, font, textLocation, sf);
								TranslateTextPath(path, textLocation);
							}
							else {
								RectangleF partClientRectangleF = RectangleUtils.Offset(part.Bounds, clientRectangle.X, clientRectangle.Y);
								DXMatrix transform = TransformMatrixExtensions.CreateDXTransformUnsafe(part.TextRotation, partClientRectangleF);
								// The location is mapped by the rotation built from the part's
								// offset bounds. The text is laid out unrotated at that point, and
								// the path is then mapped through the inverted matrix to rotate
								// the glyphs into place.
								textLocation = transform.TransformPoint(textLocation);
								transform.Invert();
								DXFont font = new DXFont(oldFont.Name, part.EmSize, oldFont.Style);
								path.AddString(part.Text, font, textLocation, sf);
								TranslateTextPath(path, textLocation);
								path.Transform(transform);
							}
							// If no outlines were added, the fill is skipped.
							if (path.PointCount != 0)
								gr.FillPath(brush, path);
						}
					}
					// The underline uses the same brush and the same client offset as the text, in
					// both drawing branches.
					if (part.HasUnderline)
						gr.FillRectangle(brush, RectangleUtils.Offset(part.UnderlineBounds, clientRectangle.X, clientRectangle.Y));
				}
			}
		}
		/// <summary>
		/// Shifts the path horizontally so its left bound matches textLocation.X. For example,
		/// bounds starting at 10.5 with X at 10 move the path by -0.5. The vertical position is
		/// left as AddString placed it.
		/// </summary>
		void TranslateTextPath(DXGraphicsPath path, PointF textLocation) {
			RectangleF pathBounds = path.GetBoundsExt();
			if (textLocation.X != pathBounds.X)
				path.Translate(textLocation.X - pathBounds.X, 0f);
		}
	}
	#endregion
}
