/*
 * Base for syntax highlighters, which produce colored text captures per line. StartUpdate cancels
 * any run in progress and passes the text to the abstract Process, either on a background task or
 * inline. It then stores the result as Highlight and refreshes folding. On the async path, Updated
 * is raised on the UI scheduler, right away after the first run and through a 10 ms restartable
 * timer after that. AddCapture splits a character range over document lines into per-line
 * captures, cached in HighlightResult.Captures. Separately, SetErrors maps global error ranges
 * onto line-local spans that HighlightErrors paints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    public class Capture {
        /// <summary>
        /// LineLength, StartIndex and Length are fixed at creation. Text, Position, colors and Tag
        /// are set afterwards by AddCapture.
        /// </summary>
        public Capture(int line, int lineLength, int index, int length) {
            LineIndex = line;
            LineLength = lineLength;
            StartIndex = index;
            Length = length;
        }
        public string Text { get; set; }
        public int LineIndex { get; }
        public int LineLength { get; }
        public int StartIndex { get; }
        public int Position { get; set; }
        public int Length { get; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public object Tag { get; set; }
    }

    public class Line {
        public string Text { get; set; }
        public int StartIndex { get; set; }
    }
    public class CaptureLine {
        public CaptureLine(string text, int lineIndex, int startIndex) {
            this.Text = text;
            this.LineIndex = lineIndex;
            this.StartIndex = startIndex;
            this.Captures = new List<Capture>();
        }
        public string Text { get; }
        public int LineIndex { get; }
        public int StartIndex { get; }
        public List<Capture> Captures { get; }
    }
    public class HighlightTaskInput {
        public HighlightTaskInput(string inputText) : this(inputText, default(CancellationToken)) {
        }
        public HighlightTaskInput(string inputText, CancellationToken token) {
            this.InputText = inputText;
            this.Token = token;
        }
        public string InputText { get; }
        public CancellationToken Token { get; }
    }
    public class HighlightResult {
        public List<Line> Lines { get; set; }
        public Dictionary<int, CaptureLine> Captures { get; set; } = new Dictionary<int, CaptureLine>();
        public Capture LastCapture { get; set; }

        /// <summary>
        /// Treats no lines, or a single line of empty text, as empty. Any result with two or more
        /// lines counts as non-empty, even if every line is blank.
        /// </summary>
        public bool IsEmpty {
            get {
                if(Lines == null || Lines.Count == 0) {
                    return true;
                }
                if(Lines.Count == 1) {
                    return String.IsNullOrEmpty(Lines[0].Text);
                }
                return false;
            }
        }
    }
    public class HighlightElement {
        public int LineIndex { get; set; }
        public int ColumnIndex { get; set; }
        public string Text { get; set; }
        public int Length { get; set; }
        public HighlightElement Open { get; set; }
        public HighlightElement Close { get; set; }
        public HighlightElement Parent { get; set; }
        public List<HighlightElement> Children { get; } = new List<HighlightElement>();
    }

    public abstract class SyntaxHighlighterBase : IDisposable {
        public Task HighlightTask { get; protected set; }

        public HighlightResult Highlight { get; protected set; }
        public HighlightResult HighlightPrev { get; protected set; }
        public bool IsAsync { get; set; } = true;
        bool firstHighlight;

        public event EventHandler Updated;
        protected SyntaxEdit OwnerEdit { get; }

        System.Windows.Forms.Timer delayTimer;
        CancellationTokenSource cts;

        public SyntaxHighlighterBase(SyntaxEdit owner) {
            OwnerEdit = owner;
            delayTimer = new System.Windows.Forms.Timer();
            delayTimer.Tick += DelayTimer_Tick;
            // A short delay, so results that arrive close together raise only one Updated.
            delayTimer.Interval = 10;
            firstHighlight = true;
        }

        /// <summary>
        /// Takes an object so it can serve as the state-taking delegate of Task.Factory.StartNew.
        /// StartUpdate passes a HighlightTaskInput.
        /// </summary>
        public abstract HighlightResult Process(object input);
        protected bool IsCancelled(CancellationToken token) {
            return token.IsCancellationRequested;
        }
        protected Color GetSkinColor(string name, Color defaultColor) {
            // Falls back to defaultColor when the current skin has no background element, and
            // otherwise when the element lacks the named color.
            SkinElement info = OwnerEdit.EditController.ElementsLookAndFeel.GetBackgroundSkinElement(OwnerEdit.LookAndFeel);
            if(info == null) {
                return defaultColor;
            }
            return info.Properties.GetColor(name, defaultColor);
        }
        private void DelayTimer_Tick(object sender, EventArgs e) {

            delayTimer.Stop();
            Updated?.Invoke(this, EventArgs.Empty);
        }

        public abstract void UpdateColors(UserLookAndFeel laf);

        public void StartUpdate(string text, TaskScheduler uiScheduler) {
            // Keeps the last finished result in HighlightPrev, so one stays available while
            // Highlight is null during the new run.
            if(Highlight != null) {
                HighlightPrev = Highlight;
            }
            Highlight = null;
            HighlightTask = null;

            // Folding markers are reset before highlighting and rebuilt by FoldingManager.Update
            // once a result arrives.
            OwnerEdit.FoldingManager.Reset();

            if(cts != null) {
                // Cancelling the previous source stops its continuation from running, because the
                // continuation is registered with that token. The pending timer is also stopped,
                // so a stale Updated is not raised.
                cts.Cancel();
                cts.Dispose();
                delayTimer.Stop();
            }
            cts = new CancellationTokenSource();

            HighlightTaskInput input = new HighlightTaskInput(text, cts.Token);

            if(IsAsync) {
                // Process runs on the default scheduler. AfterProcess is continued onto
                // uiScheduler so that the result and folding are applied on the UI thread.
                HighlightTask = Task
                    .Factory
                    .StartNew<HighlightResult>(Process, input, cts.Token)
                    .ContinueWith(AfterProcess, cts.Token, TaskContinuationOptions.None, uiScheduler);
            } else {
                // The synchronous path applies the result directly and does not go through the
                // timer or raise Updated.
                AfterProcess(Process(input));
            }
        }
        void AfterProcess(Task<HighlightResult> task) {
            // Ignores results that arrive after the editor is disposed, or from runs that faulted,
            // were cancelled or returned null.
            if(OwnerEdit.Disposing || OwnerEdit.IsDisposed) {
                return;
            }
            if(task.Status != TaskStatus.RanToCompletion) {
                return;
            }
            if(task.Result == null) {
                return;
            }
            AfterProcess(task.Result);

            // The first result raises Updated at once. Later ones restart the timer, so a burst of
            // edits yields one Updated 10 ms after the last result.
            if(firstHighlight) {
                firstHighlight = false;
                DelayTimer_Tick(this, EventArgs.Empty);
            } else {
                delayTimer.Stop();
                delayTimer.Start();
            }
        }
        void AfterProcess(HighlightResult highlight) {
            Highlight = highlight;
            OwnerEdit.FoldingManager.Update();
        }
        public virtual void Dispose() {
            delayTimer?.Dispose();
            cts?.Dispose();
        }
        protected virtual Capture CreateCapture(HighlightResult result, int line, int lineLength, int index, int length, Color foreColor, Color backColor) {
            return new Capture(line, lineLength, index, length) {
                ForeColor = foreColor,
                BackColor = backColor
            };
        }
        protected Capture AddCapture(
            HighlightResult result,
            string text,
            int index,
            int length,
            Color foreColor,
            Color backColor,
            object tag = null) {

            // Finds the lines holding the first and last character of the range. For a zero
            // length, Math.Max keeps the last position at 0 or above.
            CaptureLine firstLine = GetCaptureLineFromPosition(result, index);
            CaptureLine lastLine = GetCaptureLineFromPosition(result, Math.Max(0, index + length - 1));

            CaptureLine current = GetCaptureLineFromPosition(result, index);
            int startIndex = index - current.StartIndex;
            // The first segment is clipped at the end of its line. With lines "ab" (start 0) and
            // "cd" (start 4), index 1 and length 5 give startIndex 1 and length 1, text "b".
            Capture capture = CreateCapture(result, current.LineIndex, current.Text.Length, startIndex, Math.Min(length, current.Text.Length - startIndex), foreColor, backColor);
            capture.Tag = tag;
            capture.Position = index;
            int lenth = Math.Min(length, current.Text.Length - startIndex);
            capture.Text = text.Substring(index, lenth);
            result.LastCapture = capture;
            current.Captures.Add(capture);

            // Every line strictly between the first and last gets a capture covering its full
            // text.
            for(int i = firstLine.LineIndex + 1; i < lastLine.LineIndex; i++) {
                current = GetCaptureLineFromIndex(result, i);
                lenth = current.Text.Length;
                capture = CreateCapture(result, current.LineIndex, current.Text.Length, 0, lenth, foreColor, backColor);
                capture.Tag = tag;
                capture.Position = current.StartIndex;
                capture.Text = text.Substring(current.StartIndex, lenth);
                result.LastCapture = capture;
                current.Captures.Add(capture);
            }
            if(lastLine.LineIndex > firstLine.LineIndex) {
                current = lastLine;
                // The last segment runs from the line start to the range end. In the example, 1 +
                // 5 - 4 = 2 gives "cd".
                lenth = index + length - current.StartIndex;
                capture = CreateCapture(result, current.LineIndex, current.Text.Length, 0, lenth, foreColor, backColor);
                capture.Tag = tag;
                capture.Position = current.StartIndex;
                capture.Text = text.Substring(current.StartIndex, lenth);
                result.LastCapture = capture;
                current.Captures.Add(capture);
            }
            // Returns the capture for the last segment, which AddCapture also stores in
            // result.LastCapture.
            return result.LastCapture;
        }

        protected CaptureLine GetCaptureLineFromPosition(HighlightResult result, int index) {
            int firstLineIndex = Utils.StringHelper.LineFromPos(result.Lines, index);
            return GetCaptureLineFromIndex(result, firstLineIndex);
        }
        CaptureLine GetCaptureLineFromIndex(HighlightResult result, int lineIndex) {
            CaptureLine captureLine;
            // CaptureLines are created lazily and cached by line index, so captures added later
            // for the same line collect in one list.
            if(result.Captures.TryGetValue(lineIndex, out captureLine)) {
                return captureLine;
            }
            Line line = result.Lines[lineIndex];
            captureLine = new CaptureLine(line.Text, lineIndex, line.StartIndex);
            result.Captures.Add(lineIndex, captureLine);
            return captureLine;
        }


        protected internal virtual HighlightTaskInput CreateLineHighlightUpdateInput(TextEditCustomHighlightTextEventArgs e) {
            return new HighlightTaskInput(e.Text);
        }

        protected bool StartWith(string text, int index, string v) {
            // Returns false when v would run past the end of text. An empty v matches at any index
            // up to text.Length.
            if(index + v.Length > text.Length) {
                return false;
            }
            for(int i = 0; i < v.Length; i++) {
                if(text[index + i] != v[i]) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Linear scan from index. When v is not found, it returns text.Length (or index if that is
        /// already past the end), not -1.
        /// </summary>
        protected int Find(string text, int index, string v) {
            while(index < text.Length) {
                if(StartWith(text, index, v)) {
                    return index;
                }
                index++;
            }
            return index;
        }

        #region Errors
        internal Dictionary<int, List<SyntaxErrorInfo>> Errors { get; set; }
        public bool EnsureRowContainsError(int row) {
            if(Errors == null) {
                return false;
            }
            return Errors.ContainsKey(row);
        }
        public void SetErrors(IEnumerable<DxHtmlException> errors) {
            // A null set clears all errors. Otherwise the dictionary is reused and emptied before
            // filling.
            if(errors == null) {
                Errors = null;
                return;
            }
            if(Errors == null) {
                Errors = new Dictionary<int, List<SyntaxErrorInfo>>();
            }
            Errors.Clear();

            foreach(DxHtmlException error in errors) {
                GetLocalIndexByGlobalCharIndex(error.Index, out int startIndex, out int startRowIndex, out int startLineLength);
                GetLocalIndexByGlobalCharIndex(error.Index + error.Length, out int endIndex, out int endRowIndex, out _);

                // An error spanning rows is split: the first row runs from its start to the line
                // end, middle rows are whole lines, and the last row runs from column 0 to the end
                // column.
                if(startRowIndex != endRowIndex) {
                    AddErrorCore(startRowIndex, new SyntaxErrorInfo(startIndex, startLineLength - startIndex, error.Message));
                    for(int i = startRowIndex + 1; i < endRowIndex; i++) {
                        AddErrorCore(i, new SyntaxErrorInfo(0, OwnerEdit.EditController.Document.Lines[i].Length, error.Message));
                    }
                    AddErrorCore(endRowIndex, new SyntaxErrorInfo(0, endIndex, error.Message));
                } else {
                    AddErrorCore(startRowIndex, new SyntaxErrorInfo(startIndex, endIndex - startIndex, error.Message));
                }
            }
            // Once the errors are stored, the owner refreshes its annotations and navigation
            // highlight from them.
            OwnerEdit.UpdateErrorAnnotations();
            OwnerEdit.UpdateNavigationHighlight();
        }
        void AddErrorCore(int lineIndex, SyntaxErrorInfo exception) {
            // Empty spans are dropped, for example an error that ends exactly at the start of its
            // last row.
            if(exception.Length <= 0) {
                return;
            }
            List<SyntaxErrorInfo> exceptions;
            if(!Errors.TryGetValue(lineIndex, out exceptions)) {
                exceptions = new List<SyntaxErrorInfo>();
                Errors.Add(lineIndex, exceptions);
            }
            exceptions.Add(exception);
        }
        void GetLocalIndexByGlobalCharIndex(int globalIndex, out int charIndex, out int lineIndex, out int lineLength) {
            List<CYMENEX.XtraEditors.TextEditController.InputHandler.DocumentLine> lines = OwnerEdit.EditController.Document.Lines;
            int count = lines.Count;
            int currentIndex = 0;
            lineLength = 0;
            int delta = System.Environment.NewLine.Length;
            for(int i = 0; i < count; i++) {
                CYMENEX.XtraEditors.TextEditController.InputHandler.DocumentLine line = lines[i];
                lineLength = line.Length;
                if(currentIndex + lineLength + delta > globalIndex) {
                    lineIndex = i;
                    charIndex = globalIndex - currentIndex;
                    return;
                }
                currentIndex += lineLength + delta;
            }
            // Offsets beyond the last line map to the last line. With no lines at all, lineIndex
            // becomes -1.
            lineIndex = count - 1;
            charIndex = currentIndex - delta;
        }

        public void HighlightErrors(TextEditCustomHighlightTextEventArgs e) {
            if(Errors == null) {
                return;
            }
            List<SyntaxErrorInfo> errors;
            if(Errors.TryGetValue(e.LineIndex, out errors)) {
                for(int i = 0; i < errors.Count; i++) {
                    SyntaxErrorInfo error = errors[i];
                    // Each stored span on this line is painted with the error text painter.
                    e.HighlightRange(error.CharIndex, error.Length, block => {
                        block.Painter = HtmlErrorTextPainter.Default;
                    });
                }
            }
        }
        #endregion

        public virtual void HighlightCollapsedLine(TextEditCustomHighlightTextEventArgs e) {
            // Only collapsed fold lines are recolored, using the indicator painter's
            // collapsed-line color.
            if(!OwnerEdit.FoldingManager.IsCollapsed(e.LineIndex)) {
                return;
            }
            OwnerEdit.EditController.IndicatorPainter.HighlightCollapsedLine(e);
        }

        /// <summary>
        /// Empty hooks that derived highlighters can override to style the caret and hot-tracked
        /// positions.
        /// </summary>
        internal virtual void HighlightCursor(TextEditCustomHighlightTextEventArgs e, CYMENEX.XtraEditors.TextEditController.Caret.CaretState caretState) {
        }
        internal virtual void HighlightHotTrack(TextEditCustomHighlightTextEventArgs e, int hotTrackPosition) {
        }
    }
}
