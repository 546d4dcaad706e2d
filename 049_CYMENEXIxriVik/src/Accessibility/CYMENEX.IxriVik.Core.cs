/*
 * Exposes a span of the rich edit document to UI Automation clients as a text range, turning each
 * ITextRangeProvider call into operations on an accessibility TextModel that holds the span's
 * Start and End. The TextProvider passed in supplies the control used for screen coordinates and
 * scrolling, and the enclosing automation element. UI Automation text units are mapped onto the
 * model's smaller unit set, so Line and Paragraph behave alike and Format, Page and Document widen
 * to the whole document. Ranges created by Clone and FindText each take the next number from a
 * static counter as their ID.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Accessibility {
    using CYMENEX.UIAutomation;

    using System;
    using System.Drawing;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Native;
    using GraphicsUnit = System.Drawing.GraphicsUnit;

    #region TextRangeProvider
    public class TextRangeProvider : ITextRangeProvider {
        /// <summary>
        /// Owns the range's endpoints; every movement, search, selection and text call goes through
        /// it.
        /// </summary>
        readonly CYMENEX.RichEdit.Core.Accessibility.TextModel textModel;
        readonly TextProvider textProvider;


        /// <summary>
        /// Shared by all instances; Clone and FindText pre-increment it, so starting from 0 the
        /// first range they create gets ID 1.
        /// </summary>
        public static int GlobalId { get; set; }

        public int ID { get; set; }


        /// <summary>
        /// Reads and writes go straight to the model, so a provider comparing against this one sees
        /// its current endpoints.
        /// </summary>
        public int Start { get { return textModel.Start; } set { textModel.Start = value; } }

        public int End { get { return textModel.End; } set { textModel.End = value; } }


        public TextRangeProvider(CYMENEX.RichEdit.Core.Accessibility.TextModel textModel, TextProvider textProvider) {
            this.textModel = textModel;
            this.textProvider = textProvider;
        }

        #region ITextRange
        ITextRangeProvider ITextRangeProvider.Clone() {
            return Clone();
        }

        BOOL ITextRangeProvider.Compare(ITextRangeProvider range) {
            if(range is TextRangeProvider) {
                TextRangeProvider second = (TextRangeProvider)range;
                // Ranges are equal only when both endpoints match; a provider of another type
                // never compares equal.
                if(second.Start == Start && second.End == End) {
                    return CYMENEX.UIAutomation.BOOL.TRUE;
                }
            }
            return CYMENEX.UIAutomation.BOOL.FALSE;
        }
        int ITextRangeProvider.CompareEndpoints(TextPatternRangeEndpoint endpoint, ITextRangeProvider targetRange, TextPatternRangeEndpoint targetEndpoint) {
            // A target of any other type gives -1.
            if(!(targetRange is TextRangeProvider))
                return -1;

            TextRangeProvider second = (TextRangeProvider)targetRange;
            int first = endpoint == TextPatternRangeEndpoint.Start ? Start : End;
            int s = targetEndpoint == TextPatternRangeEndpoint.Start ? second.Start : second.End;
            // The sign gives the order: with this Start at 5 and the target End at 12 the result
            // is -7, so this endpoint lies before the target's.
            return first - s;
        }
        void ITextRangeProvider.ExpandToEnclosingUnit(TextUnit unit) {
            int oldStart = Start;
            int oldEnd = End;
            switch(unit) {
                // Units without a case leave the range unchanged.
                default:
                    return;
                // Line and Paragraph share the model's Line unit.
                case TextUnit.Line:
                case TextUnit.Paragraph:
                    textModel.ExpandToEnclosingUnit(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Line);
                    return;
                case TextUnit.Word:
                    textModel.ExpandToEnclosingUnit(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Word);
                    return;
                case TextUnit.Character:
                    textModel.ExpandToEnclosingUnit(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Character);
                    return;
                // The model has no format or page unit, so these widen the range to the whole
                // document.
                case TextUnit.Format:
                case TextUnit.Page:
                case TextUnit.Document:
                    textModel.ExpandToEnclosingUnit(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Document);
                    return;
            }
        }

        ITextRangeProvider ITextRangeProvider.FindAttribute(int attribute, object value, BOOL backward) {
            return null;
        }
        ITextRangeProvider ITextRangeProvider.FindText(string text, BOOL backward, BOOL ignoreCase) {
            // The search starts at this range's Start; the UIA BOOL flags are turned into bools,
            // and a null result means no match.
            CYMENEX.RichEdit.Core.Accessibility.TextModel workingTextModel = textModel.FindText(text, backward == UIAutomation.BOOL.TRUE, ignoreCase == UIAutomation.BOOL.TRUE, Start);
            if(workingTextModel != null) {

                TextRangeProvider txR = new TextRangeProvider(workingTextModel, textProvider) { ID = ++GlobalId };

                return txR;
            }
            return null;
        }
        object ITextRangeProvider.GetAttributeValue(int attribute) {
            return null;
        }
        double[] ITextRangeProvider.GetBoundingRectangles() {
            // The control's RectangleToScreen is handed to the model so the returned rectangles
            // are in screen coordinates, as UI Automation expects.
            return textModel.GetRectangles(textProvider.RichEditControl.RectangleToScreen);
        }
        IRawElementProviderSimple ITextRangeProvider.GetEnclosingElement() {
            return textProvider.GetRawElementProviderSimple();
        }
        string ITextRangeProvider.GetText(int maxLength) {

            string text = textModel.GetRangeText();

            // A negative maxLength returns the whole text; otherwise it caps the length, e.g.
            // "ab\ncd" with 4 gives "ab\nc", then "ab\rc" after the swap below.
            if(maxLength >= 0)
                text = text.Substring(0, Math.Min(text.Length, maxLength));
            // Line feeds from the model are reported to clients as carriage returns.
            return text.Replace("\n", "\r");
        }

        int ITextRangeProvider.Move(TextUnit unit, int count) {
            // Units without a case, such as Format, Page and Document, move nothing and return 0.
            int moved = 0;
            switch(unit) {
                case TextUnit.Word:
                    // Endpoint.All shifts both endpoints together; the result is the count the
                    // model reports as moved.
                    moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Word, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.All);
                    break;
                case TextUnit.Line:
                case TextUnit.Paragraph:
                    moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Line, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.All);
                    break;
                case TextUnit.Character:
                    moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Character, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.All);
                    break;
            }
            return moved;
        }

        int ITextRangeProvider.MoveEndpointByUnit(TextPatternRangeEndpoint endpoint, TextUnit unit, int count) {
            int oldStart = Start;
            int oldEnd = End;

            int moved = 0;
            switch(unit) {
                case TextUnit.Word:
                    if(endpoint == TextPatternRangeEndpoint.Start) {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Word, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.Start);
                    } else {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Word, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.End);
                    }
                    break;
                case TextUnit.Line:
                case TextUnit.Paragraph:
                    if(endpoint == TextPatternRangeEndpoint.Start) {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Line, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.Start);
                    } else {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Line, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.End);
                    }
                    break;
                case TextUnit.Character:
                    if(endpoint == TextPatternRangeEndpoint.Start) {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Character, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.Start);
                    } else {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Character, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.End);
                    }
                    break;
                // Format moves the chosen endpoint by document units; Page and Document have no
                // case and return 0 without moving.
                case TextUnit.Format:
                    if(endpoint == TextPatternRangeEndpoint.Start) {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Document, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.Start);
                    } else {
                        moved = textModel.Move(CYMENEX.RichEdit.Core.Accessibility.TextModel.Unit.Document, count, CYMENEX.RichEdit.Core.Accessibility.TextModel.Endpoint.End);
                    }
                    break;
            }
            return moved;

        }
        void ITextRangeProvider.MoveEndpointByRange(TextPatternRangeEndpoint endpoint, ITextRangeProvider targetRange, TextPatternRangeEndpoint targetEndpoint) {
            if(!(targetRange is TextRangeProvider))
                return;
            TextRangeProvider tP = (TextRangeProvider)targetRange;
            int oldStart = Start, oldEnd = End;

            // Picks which endpoint of the target supplies the new position.
            int target = targetEndpoint == TextPatternRangeEndpoint.Start ? tP.Start : tP.End;

            // If the moved endpoint crosses the other one, the range collapses onto the target:
            // with 10..20 and Start moved to 25, End also becomes 25, leaving an empty range.
            if(endpoint == TextPatternRangeEndpoint.Start) {
                textModel.Start = target;
                if(textModel.Start > textModel.End) {
                    textModel.End = target;
                }
            } else {
                textModel.End = target;
                if(textModel.Start > textModel.End) {
                    textModel.Start = target;
                }
            }

        }


        void ITextRangeProvider.Select() {
            // Selects the document span between the model's current endpoints.
            textModel.Select(textModel.Start, textModel.End);
        }

        /// <summary>
        /// Goes through Select, so the control ends up with this range selected.
        /// </summary>
        void ITextRangeProvider.AddToSelection() {
            ((ITextRangeProvider)this).Select();
        }

        void ITextRangeProvider.RemoveFromSelection() {
        }


        void ITextRangeProvider.ScrollIntoView(BOOL alignToTop) {
            // Moves the caret to the range start and scrolls to it; alignToTop is not used, and
            // the caret position changes as a side effect.
            textModel.SetCaretPos(textModel.Start);
            textModel.Control.ScrollToCaret(-1f);
        }

        IRawElementProviderSimple[] ITextRangeProvider.GetChildren() {
            // Ranges have no child elements, so a shared empty array is returned.
            return EmptyArray<IRawElementProviderSimple>.Instance;
        }
        #endregion


        /// <summary>
        /// Overload taking a plain bool; like the BOOL version it returns null.
        /// </summary>
        ITextRangeProvider ITextRangeProvider.FindAttribute(int attribute, object value, bool backward) {
            return null;
        }

        public TextRangeProvider Clone() {
            // The copy keeps the same TextProvider and gets a fresh ID from GlobalId.
            return new TextRangeProvider(textModel.FastClone(), textProvider) { ID = ++GlobalId };
        }
    }
    #endregion
}

#pragma warning restore 1591
