/*
 * Exposes a span of a shape's text as an editable range for a public API: reading its text and
 * font, fill, outline and paragraph formatting, and rewriting text or formatting for just that
 * span. Offsets count the characters of every run in order plus one position for each break
 * between paragraphs, with no break after the last paragraph. Readers walk the paragraph model
 * with CollectInfoFromRuns, CollectInfoFromParagraphs or GetFirstProperties. Writers first call
 * GetChangeInfo, which splits runs at the range edges and records the affected paragraph and run
 * indices; SetText or ForEveryRunForChange then act on those runs inside a DocumentModel
 * BeginUpdate/EndUpdate pair. Changes to Start and End go through the document history so they can
 * be undone.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Drawings;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Drawing;
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
    /// <summary>
    /// A half-open range [start, end) over the shape text; for "ab" then "cd", a=0, b=1, the
    /// break=2, c=3, d=4, so [1,4) covers "b", the break and "c".
    /// </summary>
    class NativeShapeTextRange : ShapeTextRange, ShapeFormatBase, ShapeTextFont {
        /// <summary>
        /// Exclusive end offset; writers go through the End property so the change is recorded in
        /// history.
        /// </summary>
        int end;
        /// <summary>
        /// Inclusive start offset; equal to end for an empty range, which then marks an insertion
        /// point.
        /// </summary>
        int start;
        /// <summary>
        /// Created on first use by ParagraphFormat and reused afterwards.
        /// </summary>
        NativeShapeTextParagraphFormat paragraphFormat;
        /// <summary>
        /// Created on first use by Fill and reused afterwards.
        /// </summary>
        NativeShapeTextFill shapeTextFill;
        /// <summary>
        /// Created on first use by Outline and reused afterwards.
        /// </summary>
        NativeShapeTextOutline shapeTextOutline;
        /// <summary>
        /// Stores the offsets as given, without checking them against the current text length.
        /// </summary>
        public NativeShapeTextRange(NativeShapeText nativeShapeText, int start, int end) {
            this.start = start;
            this.end = end;
            this.NativeShapeText = nativeShapeText;
        }

        /// <summary>
        /// Private accessor for the end offset; the setter records an undoable history item.
        /// </summary>
        int End {
            get {
                return this.end;
            }
            set {
                // Skipping equal values keeps no-op history items out of the undo stack.
                if (end == value)
                    return;
                // The item holds the old and new value plus a callback that writes the field, so
                // undo and redo can restore either one.
                ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, this.end, value, (v) => end = v);
                DocumentModel.History.Add(item);
                // The history item performs the assignment itself; the field is only changed
                // through Execute.
                item.Execute();
            }
        }
        /// <summary>
        /// Length in offsets, where each paragraph break inside the range counts as one.
        /// </summary>
        public int Count {
            get {
                return end - start;
            }
        }
        internal DocumentModel DocumentModel {
            get {
                return NativeShapeText.ModelShapeText.DocumentModel;
            }
        }
        internal NativeShapeText NativeShapeText { get; }
        /// <summary>
        /// Finds the character properties that describe the range start: the run holding start, the
        /// run ending exactly at start for an empty range, or a paragraph's end-run properties when
        /// start falls on its break. For "ab" then "cd" and start=2, a non-empty range gets
        /// paragraph 0's end-run properties, an empty one gets run "ab". Past the text it returns
        /// the last run of the last paragraph, or its end-run properties if it has no runs; null
        /// when there are no paragraphs.
        /// </summary>
        internal DrawingTextCharacterProperties GetFirstProperties() {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            int position = 0;
            for (int i = 0; i < paragraphs.Count; i++) {
                foreach (IDrawingTextRun run in paragraphs[i].Runs) {
                    int nextPosition = position + run.Text.Length;
                    if (nextPosition > start || (Count == 0 && nextPosition == start))
                        return run.RunProperties;
                    position += run.Text.Length;
                }
                // Only breaks between paragraphs take a position; the last paragraph has none.
                if (i != paragraphs.Count - 1) {
                    if (position == start) {
                        return paragraphs[i].EndRunProperties;
                    }
                    // Counts the paragraph break as one position.
                    position++;
                }
            }
            if (paragraphs.Count == 0)
                return null;
            DrawingTextParagraph paragraph = paragraphs[paragraphs.Count - 1];
            return (paragraph.Runs.Count == 0) ? paragraph.EndRunProperties : paragraph.Runs[paragraph.Runs.Count - 1].RunProperties;
        }
        /// <summary>
        /// Walks the text and calls fromRunAction with every run that overlaps [start, End) and its
        /// starting offset, and fromParagraphAction with every paragraph whose break lies inside
        /// the range and the break's offset. Runs are passed whole, so callers clip them to the
        /// range. The walk stops as soon as it reaches End.
        /// </summary>
        void CollectInfoFromRuns(Action<IDrawingTextRun, int> fromRunAction, Action<DrawingTextParagraph, int> fromParagraphAction) {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            int position = 0;
            for (int i = 0; i < paragraphs.Count; i++) {
                foreach (IDrawingTextRun run in paragraphs[i].Runs) {
                    if (position >= End)
                        break;
                    // A run overlaps when it ends after start; runs wholly before the range are
                    // skipped but still advance position.
                    if (position + run.Text.Length > start)
                        fromRunAction(run, position);
                    position += run.Text.Length;
                }
                if (position >= End)
                    break;
                if (i != paragraphs.Count - 1) {
                    // The break belongs to the range only when its offset is in [start, End).
                    if (start <= position && position < End)
                        fromParagraphAction(paragraphs[i], position);
                    position++;
                }
            }
        }
        /// <summary>
        /// Calls fromParagraphAction for each paragraph that overlaps [start, End), judged by its
        /// end offset reaching start and its start offset being below End. For "ab" then "cd" and
        /// [3,5), paragraph 0 ends at 2 and is skipped, paragraph 1 spans 3 to 5 and is passed.
        /// </summary>
        void CollectInfoFromParagraphs(Action<DrawingTextParagraph> fromParagraphAction) {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            int position = 0;
            for (int i = 0; i < paragraphs.Count; i++) {
                DrawingTextParagraph paragraph = paragraphs[i];
                if (position >= End)
                    break;
                foreach (IDrawingTextRun run in paragraph.Runs) {
                    if (position >= End)
                        break;
                    position += run.Text.Length;
                }
                // Compares start with the paragraph's end offset, so a range starting on this
                // paragraph's break still picks it.
                if (start <= position)
                    fromParagraphAction(paragraph);
                if (i != paragraphs.Count - 1) {
                    position++;
                }
            }
        }
        /// <summary>
        /// Same walk as GetFirstProperties, but returns the paragraph holding the range start
        /// instead of a run's properties; null only when there are no paragraphs.
        /// </summary>
        internal DrawingTextParagraph GetFirstParagraph() {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            int position = 0;
            for (int i = 0; i < paragraphs.Count; i++) {
                foreach (IDrawingTextRun run in paragraphs[i].Runs) {
                    int nextPosition = position + run.Text.Length;
                    if (nextPosition > start || (Count == 0 && nextPosition == start))
                        return paragraphs[i];
                    position += run.Text.Length;
                }
                if (i != paragraphs.Count - 1) {
                    if (position == start) {
                        return paragraphs[i];
                    }
                    position++;
                }
            }
            return (paragraphs.Count == 0) ? null : paragraphs[paragraphs.Count - 1];
        }
        /// <summary>
        /// Returns the character-property objects a formatting setter must change, after
        /// GetChangeInfo has split runs so that only the range is affected. When nothing in the
        /// text matches, it falls back to the last run or end-run properties, creating a first
        /// paragraph if the text is empty.
        /// </summary>
        List<DrawingTextCharacterProperties> GetRunsForChange() {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            // Passing false makes an empty range split toward the preceding run, so formatting
            // applies at that insertion point.
            List<ChangeInfo> changeInfo = GetChangeInfo(false);
            List<DrawingTextCharacterProperties> result = new List<DrawingTextCharacterProperties>();
            if (changeInfo.Count == 0) {
                if (paragraphs.Count == 0) {
                    // An empty shape gets a paragraph so there is an object to hold the requested
                    // formatting.
                    DrawingTextParagraph newParagraph = new DrawingTextParagraph(DocumentModel);
                    newParagraph.ApplyParagraphProperties = true;
                    newParagraph.ApplyEndRunProperties = true;
                    paragraphs.Add(newParagraph);
                    result.Add(newParagraph.EndRunProperties);
                }
                else {
                    DrawingTextParagraph paragraph = paragraphs[paragraphs.Count - 1];
                    result.Add((paragraph.Runs.Count == 0) ? paragraph.EndRunProperties : paragraph.Runs[paragraph.Runs.Count - 1].RunProperties);
                }
            }
            else {
                foreach (ChangeInfo item in changeInfo) {
                    if (item.RunIndices.Count == 0) {
                        // No runs means only the paragraph's break is in range, so its end-run
                        // properties are changed.
                        result.Add(paragraphs[item.ParagraphIndex].EndRunProperties);
                    }
                    else {
                        foreach (int index in item.RunIndices) {
                            result.Add(paragraphs[item.ParagraphIndex].Runs[index].RunProperties);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Splits runs so that start and End fall on run edges, then lists, per paragraph, the
        /// indices of runs that lie inside the range. A paragraph whose break is in range is listed
        /// even when none of its runs are, with empty RunIndices. This mutates the model, so
        /// callers must use the indices before any other edit changes the run lists. Empty ranges
        /// go through GetChangeInfoForEmptyRange.
        /// </summary>
        List<ChangeInfo> GetChangeInfo(bool addBefore) {
            if (Count == 0) {
                return GetChangeInfoForEmptyRange(addBefore);
            }
            List<ChangeInfo> changeInfo = new List<ChangeInfo>();
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            int position = 0;
            for (int i = 0; i < paragraphs.Count; i++) {
                for (int j = 0; j < paragraphs[i].Runs.Count; j++) {
                    // Empty runs have no inner point to split at but are still considered for
                    // inclusion below.
                    if (!string.IsNullOrEmpty(paragraphs[i].Runs[j].Text)) {
                        // Split only when start is strictly inside the run, so the run before the
                        // range ends exactly at start.
                        if (position < start && start < position + paragraphs[i].Runs[j].Text.Length) {
                            paragraphs[i].SplitRun(j, start - position);
                        }
                        // Split where End lies within or at the end of this run, so later runs
                        // fall outside the range.
                        if (position <= End && !(End > position + paragraphs[i].Runs[j].Text.Length)) {
                            paragraphs[i].SplitRun(j, End - position);
                        }
                    }
                    if (start <= position) {
                        // Runs are grouped by paragraph; a new ChangeInfo is added only when the
                        // paragraph index changes.
                        if (changeInfo.Count == 0 || changeInfo[changeInfo.Count - 1].ParagraphIndex != i) {
                            changeInfo.Add(new ChangeInfo(i));
                        }
                        changeInfo[changeInfo.Count - 1].RunIndices.Add(j);
                    }
                    position += paragraphs[i].Runs[j].Text.Length;
                    // Having reached End, stop unless the next run is empty, so empty runs sitting
                    // right at the end are still included.
                    if (position >= End && j != paragraphs[i].Runs.Count - 1 && !string.IsNullOrEmpty(paragraphs[i].Runs[j + 1].Text)) {
                        break;
                    }
                }
                if (position >= End)
                    break;
                // The break after a non-final paragraph is in range when it starts at or after
                // start.
                if (i != paragraphs.Count - 1) {
                    if (start <= position) {
                        if (changeInfo.Count == 0 || changeInfo[changeInfo.Count - 1].ParagraphIndex != i) {
                            changeInfo.Add(new ChangeInfo(i));
                        }
                    }
                    // Counts the break, and stops if it was the last position of the range.
                    position++;
                    if (position >= End)
                        break;
                }
            }
            return changeInfo;
        }
        /// <summary>
        /// For an insertion point, splits a run at start to make an empty run there and returns
        /// that run, or the paragraph whose break is at start with no runs, or an empty list when
        /// start is past the text. When start lies on the edge between two runs, addBefore decides
        /// which one is split: with true the run ending at start is skipped and the run that begins
        /// at start is split, otherwise the run ending at start is split.
        /// </summary>
        List<ChangeInfo> GetChangeInfoForEmptyRange(bool addBefore) {
            List<ChangeInfo> changeInfo = new List<ChangeInfo>();
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            int position = 0;
            for (int i = 0; i < paragraphs.Count; i++) {
                for (int j = 0; j < paragraphs[i].Runs.Count; j++) {
                    int nextPosition = position + paragraphs[i].Runs[j].Text.Length;
                    // Uses the field end, which equals start here because the range is empty.
                    if (position <= start && ((addBefore && end < nextPosition) || (!addBefore && !(end > nextPosition)))) {
                        paragraphs[i].SplitRun(j, start - position);
                    }
                    // The first empty run found at start is the insertion slot.
                    if (position == start && paragraphs[i].Runs[j].Text.Length == 0) {
                        changeInfo.Add(new ChangeInfo(i));
                        changeInfo[changeInfo.Count - 1].RunIndices.Add(j);
                        return changeInfo;
                    }
                    position += paragraphs[i].Runs[j].Text.Length;
                }
                if (i != paragraphs.Count - 1) {
                    // An insertion point on a break is reported as that paragraph without runs.
                    if (position == start) {
                        changeInfo.Add(new ChangeInfo(i));
                        return changeInfo;
                    }
                    position++;
                }
            }
            return changeInfo;
        }
        /// <summary>
        /// Guards public members against use after the underlying shape text is gone, throwing
        /// InvalidOperationException with a localized message.
        /// </summary>
        internal void CheckValid() {
            if (!NativeShapeText.IsValid)
                throw new InvalidOperationException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseDeletedObject));
        }

        public ShapeFill Fill {
            get {
                CheckValid();
                return shapeTextFill ?? (shapeTextFill = new NativeShapeTextFill(this));
            }
        }
        public ShapeOutline Outline {
            get {
                CheckValid();
                return shapeTextOutline ?? (shapeTextOutline = new NativeShapeTextOutline(this));
            }
        }
        /// <summary>
        /// Builds the text from the clipped runs, writing each paragraph break inside the range as
        /// '\n'; for "ab" then "cd" and [1,5) the result is "b\ncd".
        /// </summary>
        public string Text {
            get {
                CheckValid();
                StringBuilder result = new StringBuilder();
                CollectInfoFromRuns((run, position) => {
                    // Clips the run to the range: the first kept character is start - position (at
                    // least 0), the last is End - position - 1 (at most the run's last index).
                    int startPosition = Math.Max(0, start - position);
                    int endPosition = Math.Min(run.Text.Length - 1, End - position - 1);
                    result.Append(run.Text.Substring(startPosition, endPosition - startPosition + 1));
                }, (paragraph, position) => result.Append('\n'));
                return result.ToString();
            }
            set {
                CheckValid();
                // Replaces the range contents and moves End to cover the new text.
                SetText(value, false);
            }
        }
        public int Start {
            get {
                CheckValid();
                return this.start;
            }
            private set {
                if (this.start == value)
                    return;
                // Same undoable pattern as End; the setter is private and only AddBefore shifts
                // it.
                ActionIntHistoryItem item = new ActionIntHistoryItem(DocumentModel, this.start, value, s => start = s);
                DocumentModel.History.Add(item);
                item.Execute();
            }
        }
        /// <summary>
        /// The range itself implements ShapeTextFont, so font settings apply to this range.
        /// </summary>
        public ShapeTextFont Font {
            get {
                CheckValid();
                return this;
            }
        }
        /// <summary>
        /// True when any run or applied paragraph end mark in range differs in font from the first
        /// one seen; paragraph end marks take part only when their ApplyEndRunProperties is set.
        /// </summary>
        public bool IsMixedFont {
            get {
                CheckValid();
                bool result = false;
                DrawingTextCharacterProperties etalon = null;
                CollectInfoFromRuns((run, position) => {
                    if (etalon == null) {
                        etalon = run.RunProperties;
                        return;
                    }
                    // Once true, result stays true; the walk still continues to the end.
                    result |= !IsSameFont(etalon, run.RunProperties);
                }, (paragraph, position) => {
                    if (!paragraph.ApplyEndRunProperties)
                        return;
                    if (etalon == null) {
                        etalon = paragraph.EndRunProperties;
                        return;
                    }
                    result |= !IsSameFont(etalon, paragraph.EndRunProperties);
                });
                return result;
            }
        }
        public ShapeTextParagraphFormat ParagraphFormat {
            get {
                CheckValid();
                return paragraphFormat ?? (paragraphFormat = new NativeShapeTextParagraphFormat(this));
            }
        }
        /// <summary>
        /// Same pattern as IsMixedFont, comparing only the Fill of runs and applied end marks with
        /// Equals.
        /// </summary>
        public bool IsMixedFill {
            get {
                CheckValid();
                bool result = false;
                IDrawingFill etalon = null;
                CollectInfoFromRuns((run, position) => {
                    if (etalon == null) {
                        etalon = run.RunProperties.Fill;
                        return;
                    }
                    result |= !etalon.Equals(run.RunProperties.Fill);
                }, (paragraph, position) => {
                    if (!paragraph.ApplyEndRunProperties)
                        return;
                    if (etalon == null) {
                        etalon = paragraph.EndRunProperties.Fill;
                        return;
                    }
                    result |= !etalon.Equals(paragraph.EndRunProperties.Fill);
                });
                return result;
            }
        }
        /// <summary>
        /// Same pattern as IsMixedFont, comparing only the Outline of runs and applied end marks
        /// with Equals.
        /// </summary>
        public bool IsMixedOutline {
            get {
                CheckValid();
                bool result = false;
                Outline etalon = null;
                CollectInfoFromRuns((run, position) => {
                    if (etalon == null) {
                        etalon = run.RunProperties.Outline;
                        return;
                    }
                    result |= !etalon.Equals(run.RunProperties.Outline);
                }, (paragraph, position) => {
                    if (!paragraph.ApplyEndRunProperties)
                        return;
                    if (etalon == null) {
                        etalon = paragraph.EndRunProperties.Outline;
                        return;
                    }
                    result |= !etalon.Equals(paragraph.EndRunProperties.Outline);
                });
                return result;
            }
        }
        /// <summary>
        /// Compares the paragraph properties of every paragraph overlapping the range with the
        /// first one's via IsSameParagraph.
        /// </summary>
        public bool IsMixedParagraph {
            get {
                CheckValid();
                bool result = false;
                DrawingTextParagraphProperties etalon = null;
                CollectInfoFromParagraphs((paragraph) => {
                    if (etalon == null) {
                        etalon = paragraph.ParagraphProperties;
                        return;
                    }
                    result |= !IsSameParagraph(etalon, paragraph.ParagraphProperties);
                });
                return result;
            }
        }
        /// <summary>
        /// Deletes by setting the text to empty, which leaves an empty range at start.
        /// </summary>
        public void Delete() {
            Text = "";
        }
        /// <summary>
        /// Inserts at an empty range at End, splitting toward the preceding run so the new text
        /// takes the formatting in front of it. This range is not changed; the returned range
        /// covers the inserted text.
        /// </summary>
        public ShapeTextRange AddAfter(string text) {
            DocumentModel.BeginUpdate();

            // Characters is cast to this class because SetText is not part of the public range
            // interface.
            NativeShapeTextRange result = (NativeShapeTextRange)NativeShapeText.Characters(End, 0);
            result.SetText(text, false);

            DocumentModel.EndUpdate();
            return result;
        }
        /// <summary>
        /// Inserts at an empty range at Start, splitting toward the following run, then shifts this
        /// range so it still covers its original characters.
        /// </summary>
        public ShapeTextRange AddBefore(string text) {
            DocumentModel.BeginUpdate();

            NativeShapeTextRange result = (NativeShapeTextRange)NativeShapeText.Characters(Start, 0);
            result.SetText(text, true);
            // Text counts each inserted break as one character, matching the offsets, so "x\ny"
            // shifts by 3.
            int count = result.Text.Length;
            Start += count;
            End += count;

            DocumentModel.EndUpdate();
            return result;
        }
        /// <summary>
        /// Returns one range per run piece inside the range plus one single-character range per
        /// paragraph break. For "abc" then "de" and [1,5): (1,2) for "bc", (3,1) for the break,
        /// (4,1) for "d".
        /// </summary>
        public ShapeTextRange[] GetRuns() {
            CheckValid();
            List<ShapeTextRange> result = new List<ShapeTextRange>();
            CollectInfoFromRuns((run, position) => {
                int startPos = Math.Max(0, start - position);
                int endPos = Math.Min(run.Text.Length - 1, End - position - 1);
                // endPos - startPos + 1 is the length of the clipped piece.
                result.Add(NativeShapeText.Characters(position + startPos, endPos - startPos + 1));
            }, (paragraph, position) => result.Add(NativeShapeText.Characters(position, 1)));

            return result.ToArray();
        }
        /// <summary>
        /// Splits the range into per-paragraph ranges, each ending just after its paragraph break
        /// when that break is in range. For "ab" then "cd" and [1,5) the result is [1,3) and [3,5).
        /// </summary>
        public ShapeTextRange[] GetParagraphs() {
            CheckValid();
            List<ShapeTextRange> result = new List<ShapeTextRange>();
            // paragraphLeft is -1 while no paragraph piece has been opened yet.
            int paragraphLeft = -1, paragraphRight = 0;
            CollectInfoFromRuns((run, position) => {
                int left = Math.Max(0, start - position) + position;
                // right is an exclusive end, clipped both to the run and to End.
                int right = Math.Min(run.Text.Length, End - position) + position;
                paragraphRight = right;
                if (paragraphLeft == -1)
                    paragraphLeft = left;
            }, (paragraph, position) => {
                if (paragraphLeft == -1)
                    paragraphLeft = position;
                // The closed paragraph range includes its break character.
                paragraphRight = position + 1;
                result.Add(new NativeShapeTextRange(NativeShapeText, paragraphLeft, paragraphRight));
                paragraphLeft = -1;
            });
            // The last paragraph piece has no break in range, so it is closed here.
            if (paragraphLeft != -1)
                result.Add(new NativeShapeTextRange(NativeShapeText, paragraphLeft, paragraphRight));

            return result.ToArray();
        }

        /// <summary>
        /// Auto means the first properties are missing or marked default.
        /// </summary>
        bool ShapeTextFont.Auto {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                return firstProperties == null || firstProperties.IsDefault;
            }
        }
        string ShapeTextFont.Name {
            get {
                CheckValid();
                // Resolves the typeface from the first properties together with the shape style,
                // so style-provided fonts are reported as well.
                return DrawingTextCharacterPropertiesHelper.GetFontTypeFace(GetFirstProperties(), ((NativeShape)NativeShapeText.Shape).ModelShape.ShapeStyle);
            }
            set {
                CheckValid();
                // Sets only the Latin typeface of each run in range.
                ForEveryRunForChange((c) => c.Latin.Typeface = value);
            }
        }
        double ShapeTextFont.Size {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // Falls back to 11 points when no explicit size is set; stored sizes are in
                // hundredths of a point, so 1050 reads as 10.5.
                return (firstProperties == null || !firstProperties.Options.HasFontSize) ? 11 : ConvertModelPointsToPoints(firstProperties.FontSize);
            }
            set {
                CheckValid();
                int modelPoints = ConvertPointsToModelPoints(value);
                ForEveryRunForChange((c) => c.FontSize = modelPoints);
            }
        }
        bool ShapeTextFont.Bold {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // An unset bold flag reads as false, not as inherited.
                return firstProperties != null && firstProperties.Options.HasBold && firstProperties.Bold;
            }
            set {
                CheckValid();
                ForEveryRunForChange((c) => c.Bold = value);
            }
        }
        bool ShapeTextFont.Italic {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                return firstProperties != null && firstProperties.Options.HasItalic && firstProperties.Italic;
            }
            set {
                CheckValid();
                ForEveryRunForChange((c) => c.Italic = value);
            }
        }
        ScriptType ShapeTextFont.Script {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // The baseline is converted to a script type by the same helper the XLS import
                // uses.
                return (firstProperties == null || !firstProperties.Options.HasBaseline) ? ScriptType.Default : (ScriptType)XlsCharacterPropertiesHelper.ConvertBaselineToModelScriptType(firstProperties.Baseline);

            }
            set {
                CheckValid();
                // The reverse conversion turns the API script value into a baseline value for the
                // model.
                int modelValue = XlsCharacterPropertiesHelper.ConvertModelScriptTypeToBaseline(value);
                ForEveryRunForChange((c) => c.Baseline = modelValue);
            }
        }
        ShapeTextUnderlineType ShapeTextFont.UnderlineType {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // The cast maps enum members by their underlying numeric values.
                return (firstProperties == null || !firstProperties.Options.HasUnderline) ? ShapeTextUnderlineType.None : (ShapeTextUnderlineType)firstProperties.Underline;
            }
            set {
                CheckValid();
                // The cast maps enum members by their underlying numeric values.
                DrawingTextUnderlineType modelValue = (DrawingTextUnderlineType)value;
                ForEveryRunForChange((c) => c.Underline = modelValue);
            }
        }
        ShapeTextStrikeType ShapeTextFont.StrikeType {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // The cast maps enum members by their underlying numeric values.
                return (firstProperties == null || !firstProperties.Options.HasStrikethrough) ? ShapeTextStrikeType.None : (ShapeTextStrikeType)firstProperties.Strikethrough;
            }
            set {
                CheckValid();
                DrawingTextStrikeType modelValue = (DrawingTextStrikeType)value;
                ForEveryRunForChange((c) => c.Strikethrough = modelValue);
            }
        }
        ShapeTextCapsType ShapeTextFont.CapsType {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // The cast maps enum members by their underlying numeric values.
                return (firstProperties == null || !firstProperties.Options.HasCaps) ? ShapeTextCapsType.None : (ShapeTextCapsType)firstProperties.Caps;
            }
            set {
                CheckValid();
                DrawingTextCapsType modelValue = (DrawingTextCapsType)value;
                ForEveryRunForChange((c) => c.Caps = modelValue);
            }
        }
        Color ShapeTextFont.Color {
            get {
                CheckValid();
                DrawingTextCharacterProperties firstProperties = GetFirstProperties();
                // Without a run fill the color comes from the shape style's font color, or white
                // if that is empty; gradient or other fills also read as white.
                if (firstProperties == null || firstProperties.Fill.FillType == DrawingFillType.None) {
                    NativeShape nativeShape = (NativeShape)NativeShapeText.Shape;
                    return (nativeShape.ModelShape.ShapeStyle.FontColor.IsEmpty) ? DXColor.White : nativeShape.ModelShape.ShapeStyle.FontColor.FinalColor;
                }
                else if (firstProperties.Fill.FillType == DrawingFillType.Solid)
                    return ((DrawingSolidFill)firstProperties.Fill).Color.FinalColor;
                else
                    return DXColor.White;
            }
            set {
                CheckValid();
                ForEveryRunForChange((c) => SetTextColor(c, value));
            }
        }
        /// <summary>
        /// Writes the RGB color into an existing solid fill, or replaces any other fill with a new
        /// solid fill of that color; null properties are ignored.
        /// </summary>
        void SetTextColor(DrawingTextCharacterProperties properties, Color value) {
            if (properties == null)
                return;
            DrawingSolidFill drawingSolidFill = properties.Fill as DrawingSolidFill;
            if (drawingSolidFill != null)
                drawingSolidFill.Color.OriginalColor.SetColorFromRGB(value);
            else {
                DrawingSolidFill newDrawingSolidFill = new DrawingSolidFill(DocumentModel);
                newDrawingSolidFill.Color.OriginalColor.SetColorFromRGB(value);
                properties.Fill = newDrawingSolidFill;
            }
        }
        /// <summary>
        /// Resets every run in range to its style-defined formatting.
        /// </summary>
        void ShapeTextFont.SetAuto() {
            CheckValid();
            ForEveryRunForChange((c) => c.ResetToStyle());
        }
        /// <summary>
        /// Two property sets match when Latin and Fill are equal and, for each optional attribute,
        /// both leave it unset or both set it to the same value. A value set on one side only
        /// counts as different, even if it equals the default.
        /// </summary>
        bool IsSameFont(DrawingTextCharacterProperties a, DrawingTextCharacterProperties b) {
            bool res = false;
            if (Object.Equals(a.Latin, b.Latin) && Object.Equals(a.Fill, b.Fill))
                if ((!a.Options.HasFontSize && !b.Options.HasFontSize) || (a.Options.HasFontSize && b.Options.HasFontSize && a.FontSize == b.FontSize))
                    if ((!a.Options.HasBold && !b.Options.HasBold) || (a.Options.HasBold && b.Options.HasBold && a.Bold == b.Bold))
                        if ((!a.Options.HasItalic && !b.Options.HasItalic) || (a.Options.HasItalic && b.Options.HasItalic && a.Italic == b.Italic))
                            if ((!a.Options.HasBaseline && !b.Options.HasBaseline) || (a.Options.HasBaseline && b.Options.HasBaseline && a.Baseline == b.Baseline))
                                if ((!a.Options.HasUnderline && !b.Options.HasUnderline) || (a.Options.HasUnderline && b.Options.HasUnderline && a.Underline == b.Underline))
                                    if ((!a.Options.HasStrikethrough && !b.Options.HasStrikethrough) || (a.Options.HasStrikethrough && b.Options.HasStrikethrough && a.Strikethrough == b.Strikethrough))
                                        res = ((!a.Options.HasCaps && !b.Options.HasCaps) || (a.Options.HasCaps && b.Options.HasCaps && a.Caps == b.Caps));
            return res;
        }
        /// <summary>
        /// Optional attributes follow the same both-unset-or-both-equal rule as IsSameFont; margins
        /// and spacings are compared directly.
        /// </summary>
        bool IsSameParagraph(DrawingTextParagraphProperties a, DrawingTextParagraphProperties b) {
            return
                ((!a.Options.HasTextAlignment && !b.Options.HasTextAlignment) || (a.Options.HasTextAlignment && b.Options.HasTextAlignment && a.TextAlignment == b.TextAlignment)) &&
                ((!a.Options.HasIndent && !b.Options.HasIndent) || (a.Options.HasIndent && b.Options.HasIndent && a.Indent == b.Indent)) &&
                ((!a.Options.HasTextIndentLevel && !b.Options.HasTextIndentLevel) || (a.Options.HasTextIndentLevel && b.Options.HasTextIndentLevel && a.TextIndentLevel == b.TextIndentLevel)) &&
                ((!a.Options.HasRightToLeft && !b.Options.HasRightToLeft) || (a.Options.HasRightToLeft && b.Options.HasRightToLeft && a.RightToLeft == b.RightToLeft)) &&
                (a.Margin.Left == b.Margin.Left && a.Margin.Right == b.Margin.Right &&
                a.Spacings.SpaceBefore.Type == b.Spacings.SpaceBefore.Type && a.Spacings.SpaceBefore.Value == b.Spacings.SpaceBefore.Value &&
                a.Spacings.SpaceAfter.Type == b.Spacings.SpaceAfter.Type && a.Spacings.SpaceAfter.Value == b.Spacings.SpaceAfter.Value &&
                a.Spacings.Line.Type == b.Spacings.Line.Type) && a.Spacings.Line.Value == b.Spacings.Line.Value;
        }

        /// <summary>
        /// Replaces the range with value inside one update batch: split and collect the affected
        /// runs, delete all of them except the first, which stays as the slot for the new text,
        /// then pick where to insert and whose formatting to copy, and hand off to UpdateText.
        /// addBefore only matters for empty ranges.
        /// </summary>
        void SetText(string value, bool addBefore) {
            TextProperties modelShapeText = NativeShapeText.ModelShapeText;
            DrawingTextParagraphCollection paragraphs = modelShapeText.Paragraphs;
            DocumentModel.BeginUpdate();
            try {
                // A linked text field is replaced by plain text, so all paragraphs are dropped and
                // the range collapses to [0,0) first.
                ClearTextLink(modelShapeText);
                List<ChangeInfo> forChange = GetChangeInfo(addBefore);
                // A range that starts on a break and runs into the next paragraph gets an empty
                // run at the end of the first paragraph, so the text goes where the break was.
                if (forChange.Count > 1 && forChange[0].RunIndices.Count == 0) {
                    DrawingTextParagraph firstParagraph = paragraphs[forChange[0].ParagraphIndex];
                    DrawingTextRun slotRun = new DrawingTextRun(DocumentModel);
                    slotRun.RunProperties.CopyFrom(firstParagraph.EndRunProperties);
                    forChange[0].RunIndices.Add(firstParagraph.Runs.Count);
                    firstParagraph.Runs.Add(slotRun);
                }
                // After this, the first affected run, if any, is the only one left of the old
                // range, and the paragraphs touched by the range are merged into the first.
                RemoveChangedRuns(forChange);
                int paragraphIndex, runIndex;
                DrawingTextCharacterProperties etalonRun;
                // Nothing matched, so the text is appended at the end of the last paragraph, or
                // into a new paragraph when the text is empty.
                if (forChange.Count == 0) {
                    if (paragraphs.Count == 0) {
                        DrawingTextParagraph paragraph = new DrawingTextParagraph(DocumentModel);
                        paragraph.ApplyParagraphProperties = true;
                        paragraph.ApplyEndRunProperties = true;
                        paragraphs.Add(paragraph);
                        etalonRun = paragraph.EndRunProperties;
                        paragraphIndex = runIndex = 0;
                    }
                    else {
                        paragraphIndex = paragraphs.Count - 1;
                        runIndex = paragraphs[paragraphIndex].Runs.Count;
                        // New text takes the last run's formatting, or the end mark's if the
                        // paragraph has no runs.
                        etalonRun = (runIndex == 0) ? paragraphs[paragraphIndex].EndRunProperties : paragraphs[paragraphIndex].Runs[runIndex - 1].RunProperties;
                    }
                }
                else {
                    paragraphIndex = forChange[0].ParagraphIndex;
                    if (forChange[0].RunIndices.Count == 0) {
                        // The range starts on a break: insertion goes after the paragraph's last
                        // run.
                        runIndex = paragraphs[paragraphIndex].Runs.Count;
                        // Unless inserting before, the following paragraph is joined onto this one
                        // and an empty run is added as the slot, so the break at start is replaced
                        // by the new text.
                        if (!addBefore && paragraphIndex != paragraphs.Count - 1) {
                            DrawingTextRun newRun = new DrawingTextRun(DocumentModel);
                            paragraphs[paragraphIndex].Runs.Add(newRun);
                            MoveRunsFromPreviousParagraph(paragraphIndex);
                        }
                        etalonRun = paragraphs[paragraphIndex].EndRunProperties;
                    }
                    else {
                        // The kept slot run sets both the insertion point and the formatting to
                        // copy.
                        runIndex = forChange[0].RunIndices[0];
                        etalonRun = paragraphs[forChange[0].ParagraphIndex].Runs[forChange[0].RunIndices[0]].RunProperties;
                    }
                }
                UpdateText(value, paragraphIndex, runIndex, etalonRun);
            }
            finally {
                DocumentModel.EndUpdate();
            }
        }

        private void ClearTextLink(TextProperties modelShapeText) {
            if (modelShapeText.HasTextLinkField()) {
                modelShapeText.Paragraphs.Clear();
                Start = 0;
                End = 0;
            }
        }

        /// <summary>
        /// Writes value starting at paragraph pI, run rI, with rI pointing at the slot run or past
        /// the last run. Lines split on CRLF, CR or LF; each extra line gets a new paragraph, and
        /// runs after the slot move to the last one. Then End is set from the written length. New
        /// runs copy etalonRun's formatting; a reused slot keeps its own.
        /// </summary>
        void UpdateText(string value, int pI, int rI, DrawingTextCharacterProperties etalonRun) {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            string[] valueParagraphs = value.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            if (valueParagraphs.Length > 1) {
                // Afterwards paragraph pI holds only the runs before rI, so the first line is
                // appended at its end.
                SplitParagraph(valueParagraphs.Length, pI, rI);
                rI = paragraphs[pI].Runs.Count;
            }
            for (int i = 0; i < valueParagraphs.Length; i++) {
                string valueParagraph = valueParagraphs[i];
                if (string.IsNullOrEmpty(valueParagraph)) {
                    // An empty last line means the slot run would stay empty, so it is removed;
                    // empty earlier lines just leave their paragraph without new runs.
                    if (i == valueParagraphs.Length - 1 && rI < paragraphs[pI].Runs.Count) {
                        paragraphs[pI].Runs.RemoveAt(rI);
                    }
                }
                else {
                    // Paragraphs that receive text stop using their end-run properties.
                    paragraphs[pI].ApplyEndRunProperties = false;
                    DrawingTextRun run;
                    if (rI >= paragraphs[pI].Runs.Count) {
                        run = new DrawingTextRun(DocumentModel, valueParagraph);
                        if (etalonRun != null)
                            run.RunProperties.CopyFrom(etalonRun);
                        paragraphs[pI].Runs.Add(run);
                    }
                    else {
                        run = paragraphs[pI].Runs[rI] as DrawingTextRun;
                    }
                    if (run == null) {
                        // A slot that is not a DrawingTextRun cannot take text, so the method
                        // stops without updating End.
                        return;
                    }
                    run.Text = valueParagraph;
                }
                pI++;
                rI = 0;
            }
            // Each line counts its characters plus one for each break after it, so "ab\r\ncd"
            // gives 2 + 1 + 2 = 5 and End = start + 5.
            int length = 0;
            for (int i = 0; i < valueParagraphs.Length; i++) {
                length += valueParagraphs[i].Length;
                if (i != valueParagraphs.Length - 1) {
                    length++;
                }
            }
            End = start + length;
        }
        /// <summary>
        /// Inserts newEmptyParagraphsCount - 1 paragraphs after paragraphIndex, copying its
        /// paragraph properties, and moves the runs from runIndex on into the last inserted
        /// paragraph. UpdateText calls it only with a count above 1, so at least one paragraph is
        /// created before runs are moved.
        /// </summary>
        void SplitParagraph(int newEmptyParagraphsCount, int paragraphIndex, int runIndex) {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            DrawingTextParagraph paragraph = null;
            for (int i = 0; i < newEmptyParagraphsCount - 1; i++) {
                paragraph = new DrawingTextParagraph(DocumentModel);
                paragraph.ParagraphProperties.CopyFrom(paragraphs[paragraphIndex].ParagraphProperties);
                paragraph.ApplyParagraphProperties = true;
                paragraph.ApplyEndRunProperties = true;
                // Inserting at paragraphIndex + i + 1 keeps the new paragraphs in order right
                // after the source.
                paragraphs.Insert(paragraphIndex + i + 1, paragraph);
            }
            for (int i = runIndex; i < paragraphs[paragraphIndex].Runs.Count; i++) {
                paragraph.Runs.Add(paragraphs[paragraphIndex].Runs[i]);
            }
            // Removing from the end keeps lower indices valid while the moved runs are taken out
            // of the source.
            for (int i = paragraphs[paragraphIndex].Runs.Count - 1; i >= runIndex; i--) {
                paragraphs[paragraphIndex].Runs.RemoveAt(i);
            }
        }
        /// <summary>
        /// Deletes every run listed in forChange except the first run of the first entry, walking
        /// backwards so earlier indices stay valid, and drops later paragraphs left without runs.
        /// When more than one paragraph was touched, the paragraph now following the first is
        /// joined onto it.
        /// </summary>
        void RemoveChangedRuns(List<ChangeInfo> forChange) {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            for (int i = forChange.Count - 1; i >= 0; i--) {
                for (int j = forChange[i].RunIndices.Count - 1; j >= 0; j--) {
                    // The first affected run is kept as the slot that SetText fills with the new
                    // text.
                    if (i == 0 && j == 0)
                        continue;
                    paragraphs[forChange[i].ParagraphIndex].Runs.RemoveAt(forChange[i].RunIndices[j]);
                }
                if (paragraphs[forChange[i].ParagraphIndex].Runs.Count == 0 && i != 0) {
                    this.NativeShapeText.ModelShapeText.Paragraphs.RemoveAt(forChange[i].ParagraphIndex);
                }
            }
            if (forChange.Count > 1 && paragraphs.Count > 1) {
                MoveRunsFromPreviousParagraph(forChange[0].ParagraphIndex);
            }
        }
        /// <summary>
        /// Appends all runs of the paragraph after paragraphIndex to it, then removes that
        /// following paragraph, which joins the two at the break between them. The caller must
        /// ensure a paragraph follows.
        /// </summary>
        void MoveRunsFromPreviousParagraph(int paragraphIndex) {
            DrawingTextParagraphCollection paragraphs = NativeShapeText.ModelShapeText.Paragraphs;
            DrawingTextParagraph paragraph = paragraphs[paragraphIndex];
            DrawingTextParagraph nextParagraph = paragraphs[paragraphIndex + 1];
            for (int i = 0; i < nextParagraph.Runs.Count; i++) {
                paragraph.Runs.Add(nextParagraph.Runs[i]);
            }
            for (int i = nextParagraph.Runs.Count - 1; i >= 0; i--) {
                nextParagraph.Runs.RemoveAt(i);
            }
            paragraphs.RemoveAt(paragraphIndex + 1);
        }
        /// <summary>
        /// Converts points to hundredths of a point, rounding a fraction of 0.5 or more up: 10.125
        /// gives 1012.5, then 1013. For negative input the fraction is negative, so the value is
        /// truncated toward zero.
        /// </summary>
        public static int ConvertPointsToModelPoints(double value) {
            double h = value * 100;
            return (h - (int)h >= 0.5) ? (int)h + 1 : (int)h;
        }
        /// <summary>
        /// Inverse scale: 1050 becomes 10.5 points.
        /// </summary>
        public static float ConvertModelPointsToPoints(int value) {
            return value / 100f;
        }
        /// <summary>
        /// Applies action to each property object returned by GetRunsForChange inside one update
        /// batch; this splits runs at the range edges first.
        /// </summary>
        internal void ForEveryRunForChange(Action<DrawingTextCharacterProperties> action) {
            DocumentModel.BeginUpdate();
            foreach (DrawingTextCharacterProperties properties in GetRunsForChange()) {
                action(properties);
            }
            DocumentModel.EndUpdate();
        }
        /// <summary>
        /// Applies action to each paragraph overlapping the range inside one update batch.
        /// </summary>
        internal void ForEveryParagraphForChange(Action<DrawingTextParagraph> action) {
            DocumentModel.BeginUpdate();
            CollectInfoFromParagraphs(action);
            DocumentModel.EndUpdate();
        }
        /// <summary>
        /// One paragraph touched by a change: its index and the indices of its affected runs in
        /// ascending order; no run indices means only its break or end is affected.
        /// </summary>
        class ChangeInfo {
            public ChangeInfo(int paragraphIndex) {
                ParagraphIndex = paragraphIndex;
                RunIndices = new List<int>();
            }

            public int ParagraphIndex { get; }
            public List<int> RunIndices { get; }
        }
    }
}
