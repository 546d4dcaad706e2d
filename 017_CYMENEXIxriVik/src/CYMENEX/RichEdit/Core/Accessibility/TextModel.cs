/*
 * Builds a flat text view of a rich edit control's page layout for accessibility clients, and
 * moves a Start/End range across it by document, line, word or character. RecreateInnerData walks
 * every page, area, column, row and nested table. It appends box text to textBuffer and records
 * Line and Word objects with character ranges, layout bounds and page indexes, plus an offset
 * table that maps document positions to buffer indices. The query and navigation methods call
 * EnsureActualData first, so after SetIsDirty the next such call rebuilds everything. Navigation
 * snaps the range to unit borders before moving it, and GetRectangles turns the range into screen
 * rectangles for visible pages only.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;

using CYMENEX.IxriVik.API.Native;
using CYMENEX.Utils;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.RichEdit.Core.Accessibility {
    /// <summary>
    /// An instance is one range over the built data; FastClone creates further ranges over the same
    /// data.
    /// </summary>
    public class TextModel {
        /// <summary>
        /// Common shape of anything GetRectangles can draw: layout-space bounds plus the zero-based
        /// page index used to filter against visible pages and to look up page bounds.
        /// </summary>
        protected interface IBoundedObject {
            Rectangle Bounds { get; set; }
            int PageId { get; }
        }
        /// <summary>
        /// Granularity used by Normalize, ExpandToEnclosingUnit and Move; EnsureCurrentUnit also
        /// picks one from the shape of the range to decide what GetRectangles draws.
        /// </summary>
        public enum Unit {
            Document, Line, Word, Character
        }
        /// <summary>
        /// Which end of the range a move changes; Both shifts the whole range.
        /// </summary>
        public enum Endpoint {
            Start, End, Both
        }

        /// <summary>
        /// A row segment closed by a paragraph mark or by the row end; startId is inclusive and
        /// endId exclusive in textBuffer, and every word added to a line is also added to the flat
        /// Words list.
        /// </summary>
        protected class Line : IBoundedObject {
            public int startId;
            public int endId;

            /// <summary>
            /// Set by FinalizeLine when the line was closed by a paragraph mark box.
            /// </summary>
            public bool EndParagraph { get; set; } = false;

            public Rectangle Bounds { get; set; }

            /// <summary>
            /// Taken from the first word; a line left with no words reports page 0.
            /// </summary>
            public int PageId {
                get {
                    if (Words.Count > 0)
                        return Words.First().PageId;

                    return 0;
                }
            }

            public List<Word> Words = new List<Word>();
        }

        /// <summary>
        /// A run of buffer characters from startId up to endId with its box bounds;
        /// JoinSpacesToPreviousWord can extend it and SplitPunctuationSymbolToSeparateWord can
        /// shorten it by one character.
        /// </summary>
        protected class Word : IBoundedObject {
            public int startId;
            public int endId;

            public int PageId { get; set; }

            public Rectangle Bounds { get; set; }
        }

        /// <summary>
        /// Transient one-character box computed only for visualization and never stored in the
        /// model lists.
        /// </summary>
        protected class Char : IBoundedObject {
            public int PageId { get; set; }

            public Rectangle Bounds { get; set; }
        }

        /// <summary>
        /// One offset sample: the model position where a word box starts and the buffer length at
        /// that moment; their difference shifts later positions between the two index spaces.
        /// </summary>
        protected class RelativePosition {
            public int TextBuffPos { get; set; }
            public int ModelPos { get; set; }
        }


        /// <summary>
        /// Defaults to Document; Normalize, ExpandToEnclosingUnit and EnsureCurrentUnit overwrite
        /// it.
        /// </summary>
        public Unit CurrentUnit { get; set; } = Unit.Document;

        /// <summary>
        /// Set by SetIsDirty; EnsureActualData rebuilds once and then clears it.
        /// </summary>
        private bool isDirty = false;
        /// <summary>
        /// Guards RecreateInnerData against re-entry: it calls GetText, which calls
        /// EnsureActualData, which would start another rebuild while isDirty is still true.
        /// </summary>
        bool dataRecreationProcess = false;

        /// <summary>
        /// Text of all boxes in layout order, with '\r' for each paragraph mark; Start, End and
        /// every startId and endId index into it.
        /// </summary>
        protected internal StringBuilder textBuffer = new StringBuilder();
        /// <summary>
        /// All lines in layout order; each new line starts at the index where the previous one
        /// ended, so neighbouring lines share a border index.
        /// </summary>
        protected List<Line> Lines = new List<Line>();
        /// <summary>
        /// Flat list of every word in buffer order, used for word navigation and for finding the
        /// word that holds a character.
        /// </summary>
        protected List<Word> Words = new List<Word>();
        /// <summary>
        /// Buffer index at which each page starts, one entry per page in page order.
        /// </summary>
        protected List<int> pageBreakers = new List<int>();
        /// <summary>
        /// One entry per new word box, appended in layout order; both conversion methods scan it
        /// from the front and stop at the first entry past the position.
        /// </summary>
        protected List<RelativePosition> relativePositions = new List<RelativePosition>();

        internal static Utils.Action1<String> logStringActionForTests = null;
        internal static bool IsEnableLog = true;

        /// <summary>
        /// Because of the Conditional attribute, calls to LogString are left out of builds where
        /// DEBUGTEST is not defined at the call site; even when they are kept, nothing happens
        /// without a sink.
        /// </summary>
        [Conditional("DEBUGTEST")]
        public void LogString(String src) {
            if (logStringActionForTests != null)
                logStringActionForTests(src);
        }

        /// <summary>
        /// Start is inclusive and End exclusive, as GetText reads them; setting them directly
        /// applies no clamping.
        /// </summary>
        public int Start { get; set; }
        public int End { get; set; }
        public InnerRichEditControl Control { get; set; }

        /// <summary>
        /// Used by FastClone to create an instance without building any data; the caller fills in
        /// every field.
        /// </summary>
        private TextModel() {
        }

        /// <summary>
        /// With calcData false nothing is built and isDirty stays false, so the lists remain empty
        /// until SetIsDirty is called and a later method runs EnsureActualData.
        /// </summary>
        public TextModel(InnerRichEditControl richEditControl, bool calcData = true) {
            this.Control = richEditControl;
            if(calcData)
            {
                RecreateInnerData();
            }
        }

        /// <summary>
        /// The rebuild is deferred to the next method that calls EnsureActualData.
        /// </summary>
        internal void SetIsDirty() {
            isDirty = true;
        }

        /// <summary>
        /// Adds the offset (TextBuffPos - ModelPos) of the last entry whose ModelPos is below pos;
        /// with one entry ModelPos 10, TextBuffPos 7, position 12 becomes 9 while positions up to
        /// 10 stay unchanged. With no entries pos is returned as is.
        /// </summary>
        private int ConvertModelPosition(int pos) {
            int d = 0;
            for (var i = 0; i < relativePositions.Count; i++) {
                var n = relativePositions[i];

                // The scan assumes entries ascend by ModelPos, because the first entry at or
                // beyond pos ends it.
                if (n.ModelPos >= pos)
                    break;

                d = n.TextBuffPos - n.ModelPos;
            }
            return pos + d;
        }
        /// <summary>
        /// Inverse of ConvertModelPosition: the offset of the last entry whose TextBuffPos is below
        /// pos is subtracted, so with the entry ModelPos 10 and TextBuffPos 7, index 9 becomes 12.
        /// </summary>
        private int ConvertIndexPosition(int pos) {
            int d = 0;
            for (var i = 0; i < relativePositions.Count; i++) {
                var n = relativePositions[i];

                if (n.TextBuffPos >= pos)
                    break;

                d = n.TextBuffPos - n.ModelPos;
            }
            return pos - d;
        }

        /// <summary>
        /// isDirty is cleared only after the rebuild, so it is still true during RecreateInnerData;
        /// the nested call that GetText makes from there is stopped by the dataRecreationProcess
        /// guard.
        /// </summary>
        private void EnsureActualData() {
            if (isDirty) {
                RecreateInnerData();
                isDirty = false;
            }
        }

        /// <summary>
        /// Returns without changes when a rebuild is already running or there is no control or
        /// active view; otherwise it clears all collections and refills them from the current
        /// document layout.
        /// </summary>
        protected virtual void RecreateInnerData() {
            
            if (dataRecreationProcess || Control == null || Control.ActiveView == null)
                return;

            dataRecreationProcess = true;
            try {

                // Clearing happens in place, so clones from FastClone that hold the same Lines,
                // Words and offset lists see the rebuilt content.
                Reset();

                int currentCharId = 0;

                // currentCharId is the next free buffer index; each Process call takes it and
                // returns the advanced value.
                for (int pageIndex = 0; pageIndex < Control.DocumentLayout.GetPageCount(); pageIndex++) {
                    // Recorded before the page's content, so a page without text gets the same
                    // start index as the page after it.
                    pageBreakers.Add(currentCharId);
                    var page = Control.DocumentLayout.GetPage(pageIndex);

                    // Rows and tables are taken in the order of SortedLayoutElements; elements of
                    // any other type add nothing.
                    foreach (var area in page.PageAreas)
                        foreach (var column in area.Columns)
                            foreach (var item in column.SortedLayoutElements) {
                                var rangedLayoutElement = item.Value;

                                var layoutRow = rangedLayoutElement as LayoutRow;
                                if (layoutRow != null) {
                                    currentCharId = ProcessLayoutRow(currentCharId, pageIndex, layoutRow);
                                }

                                // Tables are flattened row by row and cell by cell into the same
                                // buffer.
                                var layotTable = rangedLayoutElement as LayoutTable;
                                if (layotTable != null) {
                                    currentCharId = ProcessTable(currentCharId, pageIndex, layotTable);
                                }
                            }
                }

                // With no words there are no lines either, since every finalized line holds at
                // least one word; the range collapses to 0..0.
                if (Words.Count == 0) {
                    Start = 0;
                    End = 0;
                    textBuffer = new StringBuilder();

                } else {
                    var lastWord = Words.Last();

                    if (lastWord.endId - lastWord.startId == 1 && this.GetText(lastWord.startId, lastWord.endId) == "\r") {
                        Lines.Last().Words.Remove(lastWord);
                        Words.Remove(lastWord);
                        var text = textBuffer.ToString();
                        text = text.Substring(0, text.Length - 1);
                        textBuffer = new StringBuilder(text);
                        Lines.Last().endId = Lines.Last().endId - 1;
                    }

                    Start = 0;
                    // A freshly built model covers the whole text.
                    End = GetLastPoint();
                }
            } finally {
                // Cleared in finally so an exception during the walk does not block every later
                // rebuild.
                dataRecreationProcess = false;
            }
        }

        protected void Reset() {
            textBuffer.Clear();
            Lines.Clear();
            Words.Clear();
            pageBreakers.Clear();
            relativePositions.Clear();
        }

        /// <summary>
        /// Recurses into nested tables and returns the advanced buffer index; all cell content is
        /// tagged with the table's page index.
        /// </summary>
        protected int ProcessTable(int currentCharId, int pageIndex, LayoutTable layotTable) {

            foreach (var row in layotTable.TableRows)
                foreach (var cell in row.TableCells)
                    foreach (var item in cell.SortedLayoutElements) {

                        var rangedLayoutElement = item.Value;

                        var layoutRow = rangedLayoutElement as LayoutRow;
                        if (layoutRow != null) {
                            currentCharId = ProcessLayoutRow(currentCharId, pageIndex, layoutRow);
                        }

                        var subTable = rangedLayoutElement as LayoutTable;
                        if (subTable != null) {
                            currentCharId = ProcessTable(currentCharId, pageIndex, subTable);
                        }
                    }
            return currentCharId;
        }


        /// <summary>
        /// Turns one layout row into one or more lines: each paragraph mark box closes the current
        /// line with a '\r' word and opens a new line at the same index. Only PlainTextBox boxes
        /// add text; boxes of other types contribute nothing.
        /// </summary>
        protected int ProcessLayoutRow(int currentCharId, int pageIndex, LayoutRow layoutRow) {
            var line = new Line();
            line.startId = currentCharId;
            foreach (var box in layoutRow.Boxes) {
                if (box is PlainTextBox) {
                    var plainTextBox = (PlainTextBox)box;

                    if (plainTextBox.Type == LayoutType.ParagraphMarkBox) {
                        currentCharId = FinalizeLine(line, currentCharId, layoutRow.Bounds, pageIndex, true, plainTextBox.Bounds);
                        line = new Line();
                        line.startId = currentCharId;
                        continue;
                    } else if (line.Words.Count > 0 && plainTextBox.Text.ToCharArray().All(c => char.IsWhiteSpace(c))) {
                        currentCharId = JoinSpacesToPreviousWord(plainTextBox, line, currentCharId);
                        continue;
                    } else {
                        // The offset is sampled at the start of each new word, before its text is
                        // appended; merged spaces and paragraph marks add buffer characters
                        // without a sample.
                        relativePositions.Add(new RelativePosition { ModelPos = plainTextBox.Range.Start, TextBuffPos = textBuffer.Length });

                        var word = new Word { Bounds = plainTextBox.Bounds, startId = currentCharId, endId = currentCharId + plainTextBox.Text.Length, PageId = pageIndex };

                        line.Words.Add(word);
                        Words.Add(word);
                        currentCharId += plainTextBox.Text.Length;
                        textBuffer.Append(plainTextBox.Text);

                        // Called after currentCharId has moved past the word, which the split
                        // relies on to place the punctuation at currentCharId - 1.
                        SplitPunctuationSymbolToSeparateWord(plainTextBox.Text, word, line, currentCharId, pageIndex);
                    }


                }
            }

            // A row that ends without a paragraph mark still becomes a line, unless it added no
            // words after its last mark.
            if (line.Words.Count > 0)
                currentCharId = FinalizeLine(line, currentCharId, layoutRow.Bounds, pageIndex, false, Rectangle.Empty);

            return currentCharId;
        }

        /// <summary>
        /// Example: "end." at 100..104 with width 40 becomes a word 100..103 of width 35 and a
        /// punctuation word 103..104 of width 5 at the right edge; the 5-unit split is fixed, not
        /// measured. Text shorter than two characters is left alone, and textBuffer is not touched.
        /// </summary>
        private void SplitPunctuationSymbolToSeparateWord(string txt, Word word, Line line, int currentCharId, int pageIndex) {
            if (txt.Length < 2)
                return;
            if (char.IsPunctuation(txt, txt.Length - 1)) {

                var bound = word.Bounds;
                word.Bounds = new Rectangle(bound.X, bound.Y, bound.Width - 5, bound.Height);
                word.endId = word.endId - 1;


                word = new Word { Bounds = new Rectangle(bound.Right - 5, bound.Y, 5, bound.Height), startId = currentCharId - 1, endId = currentCharId, PageId = pageIndex };
                line.Words.Add(word);
                Words.Add(word);


            }
        }

        /// <summary>
        /// Optionally appends a one-character '\r' word at finalSymbolBounds, or, when those are
        /// empty, in a 1-wide box just right of the last word. It then gives the line the row
        /// bounds and the end index of its last word and adds it to Lines. Without the mark the
        /// line must already hold a word, which the one such caller checks.
        /// </summary>
        private int FinalizeLine(Line line, int currentCharId, Rectangle lineBounds, int pageIndex, bool addEndLine, Rectangle finalSymbolBounds) {
            if (addEndLine) {
                if (finalSymbolBounds == Rectangle.Empty) {
                    var lastWord = line.Words.Last();
                    var lastWordBounds = lastWord.Bounds;
                    finalSymbolBounds = new Rectangle(lastWordBounds.Right, lastWordBounds.Y, 1, lastWordBounds.Height);
                }
                var word = new Word { Bounds = finalSymbolBounds, startId = currentCharId, endId = currentCharId + 1, PageId = pageIndex };

                line.Words.Add(word);
                Words.Add(word);
                currentCharId++;
                // This character is what RecreateInnerData later trims at the document end.
                textBuffer.Append('\r');
            }

            line.EndParagraph = addEndLine;

            // Every line split from a row gets the bounds of the whole row, not just of its own
            // words.
            line.Bounds = lineBounds;
            line.endId = line.Words.Last().endId;
            Lines.Add(line);
            return currentCharId;
        }
        /// <summary>
        /// Example: "abc" at 0..3 with width 30 followed by a space box of width 4 becomes 0..4
        /// with width 34.
        /// </summary>
        private int JoinSpacesToPreviousWord(PlainTextBox plainTextBox, Line line, int currentCharId) {
            var prevWord = line.Words.Last();
            var lend = plainTextBox.Bounds;
            var symChars = plainTextBox.Text.Length;

            prevWord.endId = prevWord.endId + plainTextBox.Text.Length;
            prevWord.Bounds = new Rectangle(prevWord.Bounds.X, prevWord.Bounds.Y, prevWord.Bounds.Width + lend.Width, prevWord.Bounds.Height);
            currentCharId = currentCharId + plainTextBox.Text.Length;
            textBuffer.Append(plainTextBox.Text);
            return currentCharId;
        }

        private void EnsureCurrentUnit() {
            if (Lines.Any(n => Start <= n.startId && n.endId < End) || GetLineByPoint(Start) != GetLineByPoint(End)) {
                CurrentUnit = Unit.Line;
            }
            if (Lines.Any(n => n.startId <= Start && End < n.endId)) {
                CurrentUnit = Unit.Word;
            }
            if (Words.Any(n => (n.startId < Start && End <= n.endId) || (n.startId <= Start && End < n.endId)))
                CurrentUnit = Unit.Character;
        }

        /// <summary>
        /// A caret at the very end is drawn as a 3-wide box just right of the last word, on that
        /// word's page; the list is empty when there are no words.
        /// </summary>
        private List<IBoundedObject> GetLastCharForVisualize() {
            var result = new List<IBoundedObject>();

            if (Words.Count > 0) {
                var bounds = Words.Last().Bounds;
                result.Add(new Char { Bounds = new Rectangle(bounds.Right, bounds.Y, 3, bounds.Height), PageId = Words.Last().PageId });
            }
            return result;
        }

        /// <summary>
        /// Finds the word holding Start and steps 3 units per character from its left edge, so a
        /// Start 4 characters into a word at X 100 gives a box at X 112 with width 3.
        /// </summary>
        private List<IBoundedObject> GetCharForVisualize() {
            var result = new List<IBoundedObject>();

            var word = Words.First(n => n.startId <= Start && Start < n.endId);
            var bounds = word.Bounds;
            int n1 = Start - word.startId;
            int w = 3;
            result.Add(new Char { Bounds = new Rectangle(bounds.X + n1 * w, bounds.Y, w, bounds.Height), PageId = word.PageId });
            return result;
        }

        /// <summary>
        /// Collects the boxes for a non-empty range: all lines, lines wholly inside the range, the
        /// exactly matching word or else all words wholly inside, or one computed box per
        /// character.
        /// </summary>
        private List<IBoundedObject> GetObjectsForVisualize() {
            EnsureCurrentUnit();
            var result = new List<IBoundedObject>();
            switch (CurrentUnit) {
                case Unit.Document:
                    result = Lines.Cast<IBoundedObject>().ToList();
                    break;

                case Unit.Line:
                    result = Lines.Where(n => Start <= n.startId && n.endId <= End).Cast<IBoundedObject>().ToList();
                    break;

                case Unit.Word:
                    result = Words.Where(n => (Start == n.startId && n.endId == End)).Cast<IBoundedObject>().ToList();

                    // The fallback is empty when the range covers words only partly.
                    if (result.Count == 0)
                        result = Words.Where(n => Start <= n.startId && n.endId <= End).Cast<IBoundedObject>().ToList();
                    break;

                //Bounds of char is calculated arithmetically. Split the word by the number of characters
                case Unit.Character:
                    // Example: a 4-character word of width 35 gives each character 35 / 4 = 8 by
                    // integer division, so index startId + 2 starts at X + 16; the remainder is
                    // not spread out.
                    for (int i = Start; i < End; i++) {
                        var word = Words.First(n => n.startId <= i && i < n.endId);
                        var bounds = word.Bounds;
                        int n1 = i - word.startId;
                        int w = bounds.Width / (word.endId - word.startId);
                        result.Add(new Char { Bounds = new Rectangle(bounds.X + n1 * w, bounds.Y, w, bounds.Height), PageId = word.PageId });

                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// A point on the border of two lines matches the earlier line, because neighbouring lines
        /// share border indices and First takes the first match.
        /// </summary>
        private Line GetLineByPoint(int point) {
            return Lines.First(n => n.startId <= point && point <= n.endId);
        }

        /// <summary>
        /// Index one past the last character of the model; it reads Lines.Last(), so the model must
        /// hold at least one line.
        /// </summary>
        protected int GetLastPoint() {
            return Lines.Last().endId;

        }

        /// <summary>
        /// True when point starts or ends any word; Normalize leaves such points where they are.
        /// </summary>
        private bool IsWordBorder(int point) {
            return Words.Any(n => n.startId == point || n.endId == point);
        }
        private bool IsLineBorder(int point) {
            return Lines.Any(n => n.startId == point || n.endId == point);
        }

        /// <summary>
        /// Move has already normalized to the whole document, so the endpoint that is not moving is
        /// restored from the values saved before normalization. The result is 1 for every endpoint,
        /// whatever the count.
        /// </summary>
        private int MoveDocument(Endpoint endpoint, int startBefore, int endBefore) {

            switch (endpoint) {
                case Endpoint.End:
                    Start = startBefore;
                    End = GetLastPoint();
                    return 1;
                case Endpoint.Start:
                    Start = 0;
                    End = endBefore;
                    return 1;
                case Endpoint.Both:
                    Start = 0;
                    End = GetLastPoint();
                    return 1;

            }
            return 0;
        }

        /// <summary>
        /// Moves the chosen endpoint to the border of the line count steps away, or shifts both
        /// ends by count lines. The move is all or nothing: count when the target line exists,
        /// otherwise 0 with the range left as normalized.
        /// </summary>
        private int MoveLine(Endpoint endpoint, int startBefore, int endBefore, int count) {

            int n = 0;
            Normalize(Unit.Line);

            switch (endpoint) {
                case Endpoint.Start:
                    // No line starts at the document end, so a Start there uses the last line's
                    // index.
                    if (Start == GetLastPoint())
                        n = Lines.Count - 1;
                    else
                        n = Lines.Select((obj, index) => new { obj, index }).First(n1 => n1.obj.startId == Start).index;

                    if (n + count < Lines.Count && (n + count) >= 0) {
                        Start = Lines[n + count].startId;
                        // Keeps Start <= End when Start moves past End.
                        if (Start > End)
                            End = Start;
                        return count;
                    }
                    break;
                case Endpoint.End:
                    if (End == 0)
                        n = -1;
                    else
                        n = Lines.Select((obj, index) => new { obj, index }).First(n1 => n1.obj.endId == End).index;

                    if (n + count < Lines.Count && (n + count) >= 0) {
                        End = Lines[n + count].endId;
                        if (Start > End)
                            Start = End;
                        return count;
                    }
                    break;
                case Endpoint.Both:
                    // Each endpoint is located by its own line index and both move by the same
                    // count, so a range over several lines keeps its line span.
                    var num1 = Lines.Select((obj, index) => new { obj, index }).FirstOrDefault(n1 => n1.obj.startId == Start).index;
                    var num2 = End == 0 ? -1 : Lines.Select((obj, index) => new { obj, index }).FirstOrDefault(n1 => n1.obj.endId == End).index;

                    if (num1 + count < Lines.Count && num2 + count < Lines.Count && num1 + count >= 0 && (num2 + count) >= 0) {
                        Start = Lines[num1 + count].startId;
                        End = Lines[num2 + count].endId;
                        return count;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Same scheme as MoveLine but over Words, returning count on success and 0 otherwise.
        /// </summary>
        private int MoveWord(Endpoint endpoint, int startBefore, int endBefore, int count) {

            int n = 0;
            Normalize(Unit.Word);

            switch (endpoint) {
                case Endpoint.Start:
                    if (Start == GetLastPoint())
                        n = Words.Count - 1;
                    else
                        n = Words.Select((obj, index) => new { obj, index }).First(n1 => n1.obj.startId == Start).index;

                    if (n + count < Words.Count && (n + count) >= 0) {
                        Start = Words[n + count].startId;
                        if (Start > End)
                            End = Start;
                        return count;
                    }
                    break;
                case Endpoint.End:
                    if (End == 0)
                        n = -1;
                    else
                        n = Words.Select((obj, index) => new { obj, index }).First(n1 => n1.obj.endId == End).index;

                    if (n + count < Words.Count && (n + count) >= 0) {
                        End = Words[n + count].endId;
                        // A single-step move also takes in a following word that is exactly one
                        // space, as ExpandToEnclosingUnit does.
                        if (Words.Count > (n + count + 1) && Math.Abs(count) == 1) {
                            var next = Words[n + count + 1];
                            if (GetText(next.startId, next.endId) == " ")
                                End++;
                        }
                        if (Start > End)
                            Start = End;
                        return count;
                    }
                    break;
                case Endpoint.Both:
                    if (Words.Count > 0) {
                        var index = Words.Select((obj, index) => new { obj, index }).First(n1 => n1.obj.startId == Start).index;

                        // Count 0 matches neither branch and returns 0; a move past either end
                        // also returns 0 and leaves the range as normalized.
                        if (count > 0 && index + count < Words.Count) {
                            Start = Words[index + count].startId;
                            End = Words[index + count].endId;
                            return count;
                        }

                        if (count < 0 && index + count >= 0) {
                            Start = Words[index + count].startId;
                            End = Words[index + count].endId;
                            return count;
                        }
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Steps one buffer index per character; Normalize with Character leaves the range
        /// unchanged.
        /// </summary>
        private int MoveCharacter(Endpoint endpoint, int startBefore, int endBefore, int count) {
            Normalize(Unit.Character);
            switch (endpoint) {
                case Endpoint.Start:
                    // count is clamped toward the buffer, but the move is taken only if the new
                    // Start lies in 0..Length-1; example: Start 3 with count -10 clamps to -3,
                    // moves Start to 0 and returns -3.
                    if (Start + count >= textBuffer.Length)
                        count = (textBuffer.Length) - Start;
                    if (Start + count < 0)
                        count = -Start;
                    if (Start + count < textBuffer.Length && (Start + count) >= 0) {
                        Start = Start + count;
                        if (Start > End)
                            End = Start;
                        return count;
                    }
                    break;
                case Endpoint.End:
                    if (End + count >= textBuffer.Length)
                        count = (textBuffer.Length) - End;
                    if (End + count < 0)
                        count = -End;
                    if ((End + count) < textBuffer.Length && End + count >= 0) {
                        End = End + count;
                        if (Start > End)
                            Start = End;
                        return count;
                    }
                    break;
                case Endpoint.Both:
                    // The range is first made one character wide: forward moves set End to Start +
                    // 1 and backward moves set Start to End - 1, when those stay inside the text.
                    if (count > 0 && Start + 1 < GetLastPoint())
                        End = Start + 1;
                    if (count < 0 && End - 1 >= 0)
                        Start = End - 1;
                    if (Start + count < textBuffer.Length && Start + count >= 0 && End + count < textBuffer.Length && (End + count) >= 0) {
                        Start = Start + count;
                        End = End + count;
                        return count;
                    }

                    break;
            }

            return 0;
        }

        /// <summary>
        /// Searches from startPoint and returns a clone whose range covers the match, or null when
        /// there is none; the range of this instance is not changed.
        /// </summary>
        public TextModel FindText(string text, bool backward, bool ignoreCase, int startPoint) {
            EnsureActualData();
            // Replacing '\n' with '\r' keeps the length, so match indices remain valid buffer
            // indices.
            var allText = textBuffer.ToString().Replace('\n', '\r');

            if (ignoreCase) {
                // Both strings are upper-cased with the current culture before searching.
                text = text.ToUpper();
                allText = allText.ToUpper();
            }

            int index = 0;
            if (backward)
                index = allText.LastIndexOf(text, startPoint);
            else
                index = allText.IndexOf(text, startPoint);


            if (index >= 0) {
                var textModel = FastClone();
                textModel.Start = index;
                textModel.End = index + text.Length;
                return textModel;
            }
            return null;
        }

        /// <summary>
        /// Copies Start, End and Control but shares textBuffer, Lines, Words, the offset list and
        /// page starts by reference, so a clone costs no rebuild; CurrentUnit is not copied and
        /// starts as Document.
        /// </summary>
        public TextModel FastClone() {
            EnsureActualData();
            var result = new TextModel();
            result.Control = this.Control;
            result.Start = Start;
            result.End = End;
            result.textBuffer = textBuffer;
            result.Lines = Lines;
            result.Words = Words;
            result.relativePositions = relativePositions;
            result.pageBreakers = pageBreakers;
            return result;
        }

		public virtual int GetCaretPos() {
			EnsureActualData();
			// The control reports a model position, which is converted to a buffer index.
			var caretPos = Control.Document.CaretPosition.ToInt();
			return ConvertModelPosition(caretPos);
		}
		public virtual void SetCaretPos(int pos) {
			EnsureActualData();
			// The buffer index is converted back to a model position before it is handed to the
			// document.
			Control.Document.CaretPosition = Control.Document.CreatePosition(ConvertIndexPosition(pos));
		}

		public virtual int GetSelectionStartPos() {
			EnsureActualData();
			return ConvertModelPosition(Control.Document.Selection.Start.ToInt());
		}

		public virtual int GetSelectionEndPos() {
			EnsureActualData();
			return ConvertModelPosition(Control.Document.Selection.End.ToInt());
		}

		/// <summary>
		/// Both buffer indices are converted to model positions first, so the selection length is
		/// measured in model positions; the caret goes to the start and the view scrolls to it.
		/// </summary>
		public virtual void Select(int startIndex, int endIndex) {

			EnsureActualData();

			startIndex = ConvertIndexPosition(startIndex);
			endIndex = ConvertIndexPosition(endIndex);

			Document document = Control.Document;
			DocumentPosition documentPosition = document.CreatePosition(startIndex);
			DocumentRange range = document.CreateRange(documentPosition, endIndex - startIndex);
			document.CaretPosition = documentPosition;
			document.Selection = range;
			Control.ScrollToCaret(-1);

		}

		public string GetRangeText() {
            EnsureActualData();
            return GetText(Start, End);
        }

        /// <summary>
        /// Returns buffer characters from from up to to, cut at the model's last point; example:
        /// from 8 and to 20 with last point 12 return 4 characters, and a from at or past the last
        /// point returns an empty string.
        /// </summary>
        public virtual string GetText(int from, int to) {
            EnsureActualData();
            int count = Math.Min(to - from, GetLastPoint() - from);
            if (count > 0) {
                char[] buffer = new char[count];
                textBuffer.CopyTo(from, buffer, 0, count);
                return new string(buffer);
            }
            return string.Empty;
        }
        /// <summary>
        /// Moves the range to the unit that encloses Start; unlike Normalize, only Start picks the
        /// enclosing line or word.
        /// </summary>
        public void ExpandToEnclosingUnit(Unit unit) {
            EnsureActualData();
            CurrentUnit = unit;
            switch (CurrentUnit) {
                case Unit.Document:
                    Start = 0;
                    End = GetLastPoint();
                    break;
                case Unit.Line:
                    if (Lines.Count > 0) {
                        // A Start on the border between two lines picks the later line, since the
                        // last line starting at or before Start is taken.
                        var line = Lines.LastOrDefault(n => n.startId <= Start);
                        if (line != null) {
                            Start = line.startId;
                            End = line.endId;
                        }
                    }
                    break;

                case Unit.Word:
                    if (Words.Count > 0) {
                        var word = Words.Last(n => n.startId <= Start);
                        Start = word.startId;
                        End = word.endId;

                        var numWord = Words.IndexOf(word);

                        // A following word that is exactly one space is added, ending the range
                        // one character after the word.
                        if (numWord + 1 < Words.Count && GetText(Words[numWord + 1].startId, Words[numWord + 1].endId) == " ")
                            End++;
                    }
                    break;
                case Unit.Character:
                    // Normally selects the character after Start; at the last point it selects the
                    // character before End instead.
                    if (Start + 1 < GetLastPoint())
                        End = Start + 1;
                    else if (End - 1 >= 0)
                        Start = End - 1;
                    break;
            }

        }

        /// <summary>
        /// Returns screen rectangles as a flat array of X, Y, Width and Height per box, so two
        /// boxes give eight values. An empty range yields a caret-sized box, other ranges go
        /// through GetObjectsForVisualize, and boxes on pages that are not visible are dropped.
        /// </summary>
        public double[] GetRectangles(Func<Rectangle, Rectangle> RectangleToScreen) {
            EnsureActualData();
            if (Lines.Count == 0)
                return EmptyArray<double>.Instance;

            List<IBoundedObject> bounds = new List<IBoundedObject>();

            if (End == Start) {
                if (Start == Lines.Last().endId)
                    bounds = GetLastCharForVisualize();
                else
                    bounds = GetCharForVisualize();
            }
            else
                bounds = GetObjectsForVisualize();

            // Visible page indexes are read once, so the filter does not query the view for each
            // box.
            int[] visiblePageIndexes = Control.ActiveView.GetVisiblePageLayoutInfos().Select(n => n.PageIndex).ToArray();
            bounds = bounds.Where(n => visiblePageIndexes.Contains(n.PageId)).ToList();


            // Caches page bounds by page index, so each visible page is looked up once however
            // many boxes lie on it.
            Dictionary<int, Rectangle> pageBoundsDict = new Dictionary<int, Rectangle>();

            double[] result = new double[bounds.Count * 4];
            for (int i = 0; i < bounds.Count; i++) {
                var obj = bounds[i];
                Rectangle pageBounds = Rectangle.Empty;
                if (!pageBoundsDict.TryGetValue(obj.PageId, out pageBounds)) {
                    int pageIndex = obj.PageId;
                    if (Control.ActiveView != null) {
                        var visiblePageInfo = Control.ActiveView.GetVisiblePageLayoutInfos().FirstOrDefault(n => n.PageIndex == pageIndex);
                        // Bounds are cached only when a visible page with that index was found;
                        // otherwise pageBounds stays empty for this box.
                        if (visiblePageInfo.PageIndex == pageIndex) {
                            pageBounds = visiblePageInfo.Bounds;
                            pageBoundsDict.Add(obj.PageId, pageBounds);
                        }
                    }
                }
                // Converts the layout bounds, relative to the page bounds, into screen coordinates
                // through the supplied callback.
                var r1 = RichAccessibilityUtils.RecalcBoundsPageRelative(Control, bounds[i].Bounds, pageBounds, RectangleToScreen);

                result[i * 4] = r1.X;
                result[i * 4 + 1] = r1.Y;
                result[i * 4 + 2] = r1.Width;
                result[i * 4 + 3] = r1.Height;
            }

            return result;
        }

        /// <summary>
        /// Snaps the range outward to borders of the unit and records the unit as CurrentUnit;
        /// points already on a border are kept.
        /// </summary>
        public void Normalize(Unit unit) {
            EnsureActualData();
            CurrentUnit = unit;
            switch (CurrentUnit) {
                case Unit.Document:
                    Start = 0;
                    End = GetLastPoint();
                    break;
                case Unit.Line:
                    // A Start inside a line moves to the line's start and an End inside a line
                    // moves to its end, so the range never shrinks.
                    if (!IsLineBorder(Start)) {
                        var line = GetLineByPoint(Start);
                        Start = line.startId;
                    }

                    if (!IsLineBorder(End)) {
                        var line = GetLineByPoint(End);
                        End = line.endId;
                    }
                    break;

                case Unit.Word:
                    if (Words.Count > 0) {
                        if (!IsWordBorder(Start))
                            Start = Words.Last(n => n.startId <= Start && Start <= n.endId).startId;

                        if (!IsWordBorder(End))
                            End = Words.First(n => n.startId <= End && End <= n.endId).endId;
                    }
                    break;

                case Unit.Character:
                    break;
            }
        }

        /// <summary>
        /// Saves both endpoints, normalizes to the unit and passes control to the matching mover;
        /// the result is the count actually moved, 0 when nothing moved, and 1 for any document
        /// move.
        /// </summary>
        public int Move(Unit unit, int count, Endpoint endpoint) {
            EnsureActualData();
            int startBefore = Start;
            int endBefore = End;

            Normalize(unit);

            switch (CurrentUnit) {
                case Unit.Document:
                    return MoveDocument(endpoint, startBefore, endBefore);
                case Unit.Line:
                    return MoveLine(endpoint, startBefore, endBefore, count);
                case Unit.Word:
                    return MoveWord(endpoint, startBefore, endBefore, count);
                case Unit.Character:
                    return MoveCharacter(endpoint, startBefore, endBefore, count);
            }

            return 0;
        }

    }
}
