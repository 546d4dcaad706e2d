/*
 * Creates a text box shape holding a single run of the given text. The shape is switched into text
 * box mode before base setup runs. Its body is centered, square-wrapped and allowed to overflow
 * both ways. It is filled with the Light1 scheme color and outlined with a shaded version of that
 * same color. The style refers to the minor theme font in Dark1.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Model;

namespace CYMENEX.SyvoRia.Model
{
    public class CreateTextBoxCommand : CreateShapeCommand
    {
		/// <summary>
		/// Outline width in EMU; SetupOutline converts it to model units.
		/// </summary>
		const int DefaultOutlineWidthEmu = 9525;
		/// <summary>
		/// Font size on the same hundredths scale used elsewhere for run properties.
		/// </summary>
		const int DefaultFontSize = 1100;

		readonly string text;

		public CreateTextBoxCommand(Worksheet worksheet, float x, float y, float width, float height, string text)
			: base(worksheet, ShapePreset.TextBox, x, y, width, height)
		{
			this.text = text;
		}

		protected override void SetupShape(ModelShapeBase shape)
		{
			// The cast requires the base class to have produced a ModelShape; any other shape type
			// throws InvalidCastException here.
			ModelShape modelShape = (ModelShape)shape;
			modelShape.TextBoxMode = true;
			base.SetupShape(modelShape);
			SetupTextProperties(modelShape.TextProperties);
			ShapeProperties shapeProperties = modelShape.ShapeProperties;
			SetupFill(shapeProperties);
			SetupOutline(shapeProperties.Outline);
		}

		void SetupFill(ShapeProperties shapeProperties)
		{
			DrawingSolidFill drawingFill = CreateSolidFill();
			shapeProperties.Fill = drawingFill;
		}

		void SetupOutline(Outline outline)
		{
			// EndUpdate sits in finally so the update bracket is always closed, even if a setter
			// throws.
			outline.BeginUpdate();
			try
			{
				outline.Width = DocumentModel.UnitConverter.EmuToModelUnits(DefaultOutlineWidthEmu);
				DrawingSolidFill drawingFill = CreateSolidFill();
				// Only the outline's color gets the shade transform. This works because
				// CreateSolidFill builds a separate object on each call, so the shape fill is left
				// unshaded.
				drawingFill.Color.Transforms.AddCore(new ShadeColorTransform(50000));
				outline.Fill = drawingFill;
			}
			finally
			{
				outline.EndUpdate();
			}
		}

		DrawingSolidFill CreateSolidFill()
		{
			DrawingSolidFill drawingFill = new DrawingSolidFill(DocumentModel);
			DrawingColorModelInfo colorInfo = new DrawingColorModelInfo();
			colorInfo.SchemeColor = SchemeColorValues.Light1;
			drawingFill.Color.AssignInfo(colorInfo);
			return drawingFill;
		}

		void SetupTextProperties(TextProperties textProperties)
		{
			var bodyProperties = textProperties.BodyProperties;
			// Body and paragraph changes are grouped in one update that is closed in finally.
			bodyProperties.BeginUpdate();
			try
			{
				bodyProperties.Anchor = DrawingTextAnchoringType.Center;
				bodyProperties.RightToLeftColumns = false;
				bodyProperties.TextWrapping = DrawingTextWrappingType.Square;
				bodyProperties.HorizontalOverflow = DrawingTextHorizontalOverflowType.Overflow;
				bodyProperties.VerticalOverflow = DrawingTextVerticalOverflowType.Overflow;

				DrawingTextParagraph paragraph = new DrawingTextParagraph(DocumentModel);
				paragraph.ApplyParagraphProperties = true;
				paragraph.ApplyEndRunProperties = true;
				textProperties.Paragraphs.AddCore(paragraph);

				DrawingTextRun textRun = new DrawingTextRun(DocumentModel, text);
				paragraph.Runs.AddCore(textRun);
				// The size goes on the run itself, set after the run joins the paragraph.
				textRun.RunProperties.FontSize = DefaultFontSize;
			}
			finally
			{
				bodyProperties.EndUpdate();
			}
		}

		protected override void SetupShapeStyleCore(ShapeStyle shapeStyle)
		{
			shapeStyle.FontReferenceIdx = XlFontSchemeStyles.Minor;
			shapeStyle.FontColor = DrawingColor.Create(DocumentModel, DrawingColorModelInfo.CreateScheme(SchemeColorValues.Dark1));
		}
	}
}
