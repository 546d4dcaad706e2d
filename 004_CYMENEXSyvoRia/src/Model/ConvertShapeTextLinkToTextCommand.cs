/*
 * Converts a shape's linked text into static text. Validate must run first: it records whether the
 * text holds any text-link field, and it fails when there is neither a link formula nor such a
 * field. ExecuteCore then clears the link and, only when a field was recorded, replaces each link
 * field with a plain run.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public class ConvertShapeTextLinkToTextCommand : SpreadsheetModelCommand
	{
		readonly IDrawingTextLink drawingTextLink;
		bool hasTextLinkField = false;

		public ConvertShapeTextLinkToTextCommand(IDrawingTextLink drawingTextLink)
			: base(drawingTextLink)
		{
			this.drawingTextLink = drawingTextLink;
		}

		protected internal override bool Validate()
		{
			// Cached here because ExecuteCore reads this flag rather than checking the paragraphs
			// again.
			hasTextLinkField = drawingTextLink.TextProperties.HasTextLinkField();
			return !string.IsNullOrEmpty(drawingTextLink.TextLink) || hasTextLinkField;
		}

		protected internal override void ExecuteCore()
		{
			drawingTextLink.TextLink = string.Empty;
			if (hasTextLinkField)
				ConvertTextLinkFields();
		}

		void ConvertTextLinkFields()
		{
			foreach (var paragraph in drawingTextLink.TextProperties.Paragraphs)
			{
				var runs = paragraph.Runs;

				for (int runIndex = 0; runIndex < runs.Count; runIndex++)
				{
					var textField = runs[runIndex] as DrawingTextField;
					if (textField != null && textField.IsTextLinkField)
					{
						// The new run copies the field's current text and run properties, so the
						// displayed text and formatting stay the same once the link is gone.
						var textRun = new DrawingTextRun(DocumentModel);
						textRun.Text = textField.Text;
						textRun.RunProperties.CopyFrom(textField.RunProperties);
						// Removing and then inserting at the same index leaves the run count
						// unchanged, so runIndex and the loop bound stay valid.
						runs.RemoveAt(runIndex);
						runs.Insert(runIndex, textRun);
					}
				}
			}
		}
	}
}
