/*
 * Paints a syntax editor's layout so that each plain text run is split at the boundaries of parsed
 * code tokens, and each piece is drawn in the color the syntax helper gives for its position.
 * Building the pieces for a run moves a cached token index. The color lookups that follow read
 * that same index, so pieces must be built before colors are requested. Runs that cannot be split
 * are drawn whole in one color, and line numbers are drawn in the configured line number color.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.IxriVik.SyntaxEdit {
    public class SyntaxEditorPagePainter : PagePainter {
        /// <summary>
        /// One piece of a run: its text, where it is drawn, and the document position used to look
        /// up its color.
        /// </summary>
        private struct CustomTextBox {
            private readonly string text;
            private Rectangle bounds;
            private readonly int position;

            public CustomTextBox(string text, Rectangle bounds, int position) {
                this.text = text;
                this.bounds = bounds;
                this.position = position;
            }

            public string Text { get { return text; } }

            public Rectangle Bounds { get { return bounds; } }

            public int Position { get { return position; } }
        }

        private readonly ISyntaxEditControl syntaxEdit;
        private CodeParser.ITokenCollection Tokens { get { return syntaxEdit.SyntaxHelper.Tokens; } }

        /// <summary>
        /// Index of the token that held the start of the last run processed; the next search
        /// resumes from it, and every color lookup receives it.
        /// </summary>
        private int startTokenIndex;

        public SyntaxEditorPagePainter(ISyntaxEditControl syntaxEdit) {
            this.syntaxEdit = syntaxEdit;
        }

        public override void DrawLineNumberBox(LineNumberBox lineNumberBox) {
            IPieceTableContainer parent = lineNumberBox.GetParentByType<IPieceTableContainer>();
            FontInfo fontInfo = ((CYMENEX.IxriVik.Layout.Box)lineNumberBox.ModelBox).GetFontInfo(parent.PieceTable);
            Canvas.DrawString(lineNumberBox.Text, fontInfo, new RichEditBrush(syntaxEdit.SyntaxColors.LineNumbersColor), lineNumberBox.Bounds, Exporter.DocumentModel.LayoutUnit, false);
        }

        public override void DrawPlainTextBox(PlainTextBox plainTextBox) {
            IPieceTableContainer parent = plainTextBox.GetParentByType<IPieceTableContainer>();
            FontInfo box = plainTextBox.ModelBox.GetFontInfo(parent.PieceTable);
            List<CustomTextBox> customBoxes = CreateCustomBoxes(plainTextBox, box);
            DocumentLayoutUnit layoutUnit = Exporter.DocumentModel.LayoutUnit;
            // An empty list means the run fits inside one token, or no token reached its end, so
            // the whole run gets a single color.
            if (customBoxes.Count == 0)
                Canvas.DrawString(plainTextBox.Text, box, new RichEditBrush(GetTextColor(plainTextBox)), plainTextBox.Bounds, layoutUnit, false);
            else {
                for (int i = 0; i < customBoxes.Count; ++i)
                    Canvas.DrawString(customBoxes[i].Text, box, new RichEditBrush(GetTextColor(customBoxes[i])), customBoxes[i].Bounds, layoutUnit, false);
            }
        }

        /// <summary>
        /// True when the token covers the position, end exclusive: a token spanning 8 to 12 holds
        /// 10 but not 12.
        /// </summary>
        private bool IsTokenStart(CodeParser.IToken token, int position) {
            return token.StartPosition <= position && token.EndPosition > position;
        }

        /// <summary>
        /// True when the token reaches or passes the given end, meaning the rest of the run is
        /// covered.
        /// </summary>
        private bool IsTokenEnd(CodeParser.IToken token, int endPosition) {
            return token.EndPosition >= endPosition;
        }

        private List<CustomTextBox> CreateCustomBoxes(PlainTextBox box, FontInfo fontInfo) {
            string text = box.Text;
            int boxPosition = GetBoxPosition(box);
            List<CustomTextBox> boxes = new List<CustomTextBox>();
            bool found = false;
            // The search resumes from the token index cached by the previous box rather than from
            // zero, and restarts from zero when the cached token lies beyond the box start. The
            // last token is never examined.
            if (startTokenIndex >= Tokens.Count || (startTokenIndex > 0 && Tokens[startTokenIndex].StartPosition > boxPosition))
                startTokenIndex = 0;
            // Example: a run at position 10 with text "a=b;" and tokens at 10-11, 11-12 and 12-14
            // yields the pieces "a", "=" and "b;". The search stops at the last of these because
            // its end, 14, reaches the run's end.
            for (int i = System.Math.Max(0, startTokenIndex); i < Tokens.Count - 1; i++) {
                bool isEnd = IsTokenEnd(Tokens[i], boxPosition + text.Length);
                if (IsTokenStart(Tokens[i], boxPosition)) {
                    startTokenIndex = i;
                    // A token covering both the start and the end of the run breaks out with no
                    // pieces, so the run is drawn whole.
                    if (isEnd)
                        break;
                    found = true;
                }
                if (found) {
                    int startIndex = Tokens[i].StartPosition - boxPosition;
                    // The token span is clipped to the run text: a token from 8 to 12 against a
                    // run at 10 gives startIndex -2 and keeps only the first two characters.
                    int actualStartIndex = System.Math.Max(0, System.Math.Min(text.Length, startIndex));
                    int actualEndIndex = System.Math.Max(actualStartIndex, System.Math.Min(text.Length, startIndex + Tokens[i].Length));
                    string resultString = text.Substring(actualStartIndex, actualEndIndex - actualStartIndex);
                    Size size = ((IRichEditControl)this.syntaxEdit).InnerDocumentServer.ModelDocumentLayout.Measurer.MeasureText(resultString, fontInfo, Office.Layout.AdvancedCharacterMeasuringOptions.Empty);
                    // Pieces sit side by side on the run's top edge, each starting where the
                    // previous piece's measured width ends.
                    var location = box.Bounds.Location;
                    if (boxes.Count > 0) {
                        location = boxes[boxes.Count - 1].Bounds.Location;
                        location.Offset(boxes[boxes.Count - 1].Bounds.Width, 0);
                    }
                    boxes.Add(new CustomTextBox(resultString, new Rectangle(location, size), boxPosition + actualStartIndex));
                }

                if (isEnd)
                    return boxes;
            }
            // Reached after the break above or when no token reached the run's end, so any partial
            // pieces are dropped.
            boxes.Clear();
            return boxes;
        }

        /// <summary>
        /// Looks up the color at the run's start position, passing the index left by the last
        /// CreateCustomBoxes call.
        /// </summary>
        private Color GetTextColor(PlainTextBox box) {
            return syntaxEdit.SyntaxHelper.GetTextColor(GetBoxPosition(box), startTokenIndex);
        }

        private Color GetTextColor(CustomTextBox box) {
            return syntaxEdit.SyntaxHelper.GetTextColor(box.Position, startTokenIndex);
        }

        /// <summary>
        /// Adds the paragraph's index to the run's range start; this sum is the position compared
        /// against token positions.
        /// </summary>
        private int GetBoxPosition(PlainTextBox box) {
            Paragraph paragraph = Exporter.DocumentModel.ActivePieceTable.FindParagraph(new DocumentLogPosition(box.Range.Start));
            return box.Range.Start + paragraph.Index.ToInt();
        }
    }
}
