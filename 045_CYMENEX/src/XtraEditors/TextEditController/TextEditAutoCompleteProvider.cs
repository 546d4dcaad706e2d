/*
 * Collects autocomplete candidates for a text editor and shows them in a popup menu. Update is the
 * entry point after typing: it picks candidates by the owner's AutoCompleteSource through
 * GetStrings, either from COM enumerators created lazily by CLSID or from the custom string
 * collection. It can then append the first match into the document and fill the popup. In
 * SuggestSingleWord mode it instead tracks the word at the caret in EditingWordIndex and
 * EditingWordEndIndex, which ProcessAutoCompleteValue uses to replace that word and which
 * OnPopupClosed, HidePopupForm and OnCaretMoved reset or check. Key handlers route navigation keys
 * to the popup's list box while it is visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.TextEditController.InputHandler;
using CYMENEX.XtraEditors.TextEditController.Caret;

namespace CYMENEX.XtraEditors.TextEditController
{
    public class TextEditAutoCompleteProvider : IDisposable
    {
        /// <summary>
        /// Bit flags for IACList2.SetOptions; the code here passes only ACLO_NONE and
        /// ACLO_FILESYSDIRS.
        /// </summary>
        private const int ACLO_NONE = 0;
        private const int ACLO_CURRENTDIR = 1;
        private const int ACLO_MYCOMPUTER = 2;
        private const int ACLO_DESKTOP = 4;
        private const int ACLO_FAVORITES = 8;
        private const int ACLO_FILESYSONLY = 0x10;
        private const int ACLO_FILESYSDIRS = 0x20;

        public TextEditAutoCompleteProvider(TextEditController controller)
        {
            this.Controller = controller;
        }

        private TextEditController Controller { get; set; }

        private TextEditAdvancedModeOptions Options
        {
            get { return Controller.Owner.Options; }
        }

        /// <summary>
        /// Returns a buffer with count filled entries at the front and null in the remaining slots,
        /// so callers read only the first count items. Empty text gives null with count 0, and the
        /// custom source can also return null. Any source value not listed falls to a file-system
        /// pass with no options.
        /// </summary>
        public string[] GetStrings(string text, out int count)
        {
            if (text.Length == 0)
            {
                count = 0;
                return null;
            }
            switch (Options.AutoCompleteSource)
            {
                case AutoCompleteSource.FileSystemDirectories:
                    return GetFileSystemAutoCompleteStrings(text, ACLO_FILESYSDIRS, out count);
                case AutoCompleteSource.HistoryList:
                    return GetHistoryAutoCompleteStrings(text, out count);
                case AutoCompleteSource.RecentlyUsedList:
                    return GetMRUAutoCompleteStrings(text, out count);
                case AutoCompleteSource.AllUrl:
                    return GetAllUrlAutoCompleteStrings(text, out count);
                case AutoCompleteSource.AllSystemSources:
                    return GetAllSourcesAutoCompleteStrings(text, out count);
                case AutoCompleteSource.CustomSource:
                    return GetCustomAutoCompleteStrings(text, out count);
                default:
                    return GetFileSystemAutoCompleteStrings(text, ACLO_NONE, out count);
            }
        }

        /// <summary>
        /// Recent entries come first, then history matches are appended, continuing from the count
        /// the recent pass left.
        /// </summary>
        string[] GetAllUrlAutoCompleteStrings(string text, out int count)
        {
            var result = GetMRUAutoCompleteStrings(text, out count);
            GetHistoryAutoCompleteStringsCore(result, text, ref count);
            return result;
        }

        /// <summary>
        /// File-system matches are appended after the recent and history matches in the same
        /// buffer.
        /// </summary>
        string[] GetAllSourcesAutoCompleteStrings(string text, out int count)
        {
            var result = GetAllUrlAutoCompleteStrings(text, out count);
            GetFileSystemAutoCompleteStringsCore(result, text, ACLO_NONE, ref count);
            return result;
        }


        string[] GetFileSystemAutoCompleteStrings(string text, int flags, out int count)
        {
            count = 0;
            var result = new string[MaxArraySize];
            GetFileSystemAutoCompleteStringsCore(result, text, flags, ref count);
            return result;
        }

        /// <summary>
        /// Only text with a backslash after its first character is expanded. The prefix up to and
        /// including the last such backslash goes to Expand, and enumerated items are then kept if
        /// they start with the whole text. E.g. "C:\Win" gives slashPos 2 and Expand("C:\"). With
        /// no backslash or a nonzero HRESULT, the buffer and count are left unchanged.
        /// </summary>
        void GetFileSystemAutoCompleteStringsCore(string[] strings, string text, int flags, ref int count)
        {
            object objectISF = ListISF;
            IEnumString enumString = (IEnumString)objectISF;
            IACList2 acList2 = (IACList2)objectISF;
            enumString.Reset();
            acList2.SetOptions(flags);
            int textLength = text.Length;
            int slashPos = -1;
            for (int i = 1; i < textLength; i++)
                if (text[i] == '\\')
                    slashPos = i;
            if (slashPos == -1)
            {
                return;
            }
            int hr = acList2.Expand(text.Substring(0, slashPos + 1));
            if (hr != 0)
            {
                return;
            }
            GetAutoCompleteStringsCore(strings, enumString, text, textLength, ref count);
        }


        /// <summary>
        /// Fills the buffer from the MRU enumerator first, then from the custom MRU object, all
        /// appended in order.
        /// </summary>
        string[] GetMRUAutoCompleteStrings(string text, out int count)
        {
            count = 0;
            IEnumString enumString = (IEnumString)MRU;
            enumString.Reset();
            int textLength = text.Length;
            var result = new string[MaxArraySize];
            GetAutoCompleteStringsCore(result, enumString, text, textLength, ref count);
            GetCustomMRUAutoCompleteStringsCore(result, text, ref count);
            return result;
        }

        /// <summary>
        /// The same COM object is initialized with the typed-paths key, enumerated, then
        /// re-initialized with the typed-URL key and reset. Matches from both keys therefore
        /// accumulate after any entries already in result.
        /// </summary>
        void GetCustomMRUAutoCompleteStringsCore(string[] result, string text, ref int count)
        {
            int textLength = text.Length;
            object o = CustomMRU;
            IACLCustomMRU cLCustomMRU = (IACLCustomMRU)o;
            IEnumString enumString = (IEnumString)o;
            enumString.Reset();
            cLCustomMRU.Initialize(ExplorerTypedPathsKey, 0);
            GetAutoCompleteStringsCore(result, enumString, text, textLength, ref count);
            cLCustomMRU.Initialize(InternetExplorerTypedUrlKey, 0);
            enumString.Reset();
            GetAutoCompleteStringsCore(result, enumString, text, textLength, ref count);
        }


        string[] GetHistoryAutoCompleteStrings(string text, out int count)
        {
            count = 0;
            var result = new string[MaxArraySize];
            GetHistoryAutoCompleteStringsCore(result, text, ref count);
            return result;
        }

        void GetHistoryAutoCompleteStringsCore(string[] result, string text, ref int count)
        {
            // Keeps the running count, so when this runs after the recent-entries pass, the
            // history matches are appended after those entries.
            int start = count;
            // A full buffer, or text with a backslash after its first character, skips history
            // entirely and leaves count as it was.
            if (count >= MaxArraySize) return;
            if (text.IndexOf('\\') > 0) return;
            IEnumString enumString = (IEnumString)History;
            enumString.Reset();
            int textLength = text.Length;
            GetAutoCompleteStringsCore(result, enumString, text, textLength, ref count);
            // A second pass matches history entries stored with a leading slash: "abc" is searched
            // as "/abc" with length 4. Each hit drops its first character, turns slashes into
            // backslashes and "%20" into spaces, so "/abc/x%20y" becomes "abc\x y".
            if ((textLength > 0) && (text[0] != '/'))
            {
                text = text.Insert(0, "/");
                enumString.Reset();
                int begin = count;
                GetAutoCompleteStringsCore(result, enumString, text, textLength + 1, ref count);
                for (int i = begin;  i < count; i++)
                {
                    string item = result[i];
                    result[i] = item.Substring(1).Replace('/', '\\').Replace("%20", " ");
                }
            }
            // Only the history part of the filled range is sorted; slots past count stay null.
            Array.Sort(result, start, count - start);
        }

        /// <summary>
        /// Pulls one string per Next call until Next stops returning 0. It keeps items at least
        /// textLength long that start with text, ignoring case under the current culture, and stops
        /// once count reaches MaxArraySize. textLength is passed separately so the history pass can
        /// use the slash-prefixed length.
        /// </summary>
        void GetAutoCompleteStringsCore(string[] result, IEnumString enumString, string text, int textLength, ref int count)
        {
            string[] buffer = new string[1];
            long fetched = 1;
            while (enumString.Next(1, buffer, ref fetched) == 0)
            {
                string item = buffer[0];
                if (item.Length >= textLength)
                    if (item.StartsWith(text, true, null))
                    {
                        result[count++] = item;
                        if (count == MaxArraySize)
                            break;
                    }
            }
        }

        /// <summary>
        /// Scans the owner's custom collection in order, skipping null or empty items, and returns
        /// up to MaxArraySize case-insensitive prefix matches. A missing or empty collection gives
        /// null with count 0. Empty text, as in word mode at a position with no word characters,
        /// matches every non-empty item.
        /// </summary>
        string[] GetCustomAutoCompleteStrings(string text, out int count)
        {
            count = 0;
            AutoCompleteStringCollection source = Controller.Owner.Options.GetAutoCompleteCustomSource();
            if (source == null) return null;
            int sourceCount = source.Count;
            if (sourceCount == 0) return null;
            string[] result = new string[MaxArraySize];
            int textLength = text.Length;
            for (int i = 0; i < sourceCount; i++)
            {
                string item = source[i];

                if (!string.IsNullOrEmpty(item) && item.Length >= textLength)
                    if (item.StartsWith(text, true, null))
                    {
                        result[count++] = item;
                        if (count == MaxArraySize)
                            break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Raises CustomizeAutoCompleteSource with the caret's line and char index, the line text
        /// and the word. A null CustomSource falls back to the custom collection. If the handler
        /// sets Handled, that array is returned unfiltered. Otherwise the first count items are
        /// filtered to case-insensitive prefix matches in a new array of length count, with the
        /// unused tail left null and count lowered to the number kept.
        /// </summary>
        public string[] GetWordCustomAutoCompleteStrings(string text, string lineText, out int count)
        {
            int lineIndex = Controller.Caret.State.LineIndex;
            int charIndex = Controller.Caret.State.CharIndex;

            TextEditCustomizeAutoCompleteSourceEventArgs e = new TextEditCustomizeAutoCompleteSourceEventArgs(lineIndex, charIndex, lineText, text);
            Controller.Owner.RaiseCustomizeAutoCompleteSource(e);

            string[] result = e.CustomSource;
            if (result == null)
                result = GetCustomAutoCompleteStrings(text, out count);
            else
                count = result.Length;
            if (e.Handled) return result;

            string[] filteredResult = new string[count];
            int j = 0;
            for (int i = 0; i < count; i++)
            {
                if (result[i].StartsWith(text, true, null))
                {
                    filteredResult[j] = result[i];
                    j++;
                }
            }
            count = j;
            return filteredResult;
        }



        /// <summary>
        /// Each COM object is created on first use and then reused, which is why every pass calls
        /// Reset before enumerating.
        /// </summary>
        object listISF;
        object ListISF
        {
            get
            {
                if (listISF == null)
                    listISF = GetComObjectInstance(CLSID_ACListISF);
                return listISF;
            }
        }
        object history;
        object History
        {
            get
            {
                if (history == null)
                    history = GetComObjectInstance(CLSID_ACLHistory);
                return history;
            }
        }
        object mru;
        object MRU
        {
            get
            {
                if (mru == null)
                    mru = GetComObjectInstance(CLSID_ACLMRU);
                return mru;
            }
        }
        object customMru;
        object CustomMRU
        {
            get
            {
                if (customMru == null)
                    customMru = GetComObjectInstance(CLSID_ACLCustomMRU);
                return customMru;
            }
        }

        /// <summary>
        /// Type.GetTypeFromCLSID returns a type even for an unregistered CLSID, so a missing class
        /// surfaces as an exception from CreateInstance.
        /// </summary>
        private object GetComObjectInstance(Guid guid)
        {
            return Activator.CreateInstance(Type.GetTypeFromCLSID(guid));
        }

        /// <summary>
        /// Does nothing when the source is None or the mode is DisableAll, and SuggestSingleWord
        /// goes to the word path. Otherwise candidates are gathered for the whole editor text.
        /// </summary>
        public void Update(bool allowAppend, int keyCode)
        {
            var autoCompleteMode = Options.AutoCompleteMode;
            if ((this.Options.AutoCompleteSource == AutoCompleteSource.None) ||  (autoCompleteMode == TextEditAutoCompleteMode.DisableAll))
                return;
            
            if (Options.AutoCompleteMode == TextEditAutoCompleteMode.SuggestSingleWord)
            {
                UpdateWordAutoComplete(keyCode);
                return;
            }

            int count;
            string text = Controller.Text;
            string[] strings = GetStrings(text, out count);
            
            // With allowAppend in Append or SuggestAppend mode, the first candidate replaces the
            // text and the added tail is selected. E.g. typed "C:\Wi" (5) with the match
            // "C:\Windows" (10) selects 5 characters from index 5.
            if (allowAppend && (count > 0) && (autoCompleteMode == TextEditAutoCompleteMode.Append ||
                autoCompleteMode == TextEditAutoCompleteMode.SuggestAppend))
            {
                string str = strings[0];
                int textLength = text.Length;
                // count > 0 means text is non-empty, because GetStrings returns count 0 for empty
                // text, so this index is in range. Text ending in a backslash or slash is left as
                // typed, and its matches still reach the popup.
                char lastChar = text[textLength - 1];
                if ((lastChar != '\\') && (lastChar != '/'))
                {
                    Controller.Document.SetText(str, true, true);
                    int newTextLength = str.Length;
                    Controller.Select(textLength, newTextLength - textLength, false);
                }
            }

            // Append mode only fills the text and never shows the popup; the other modes hide it
            // when nothing matched or show it anchored to the whole editor rectangle.
            if (autoCompleteMode == TextEditAutoCompleteMode.Append) return;
            if (count == 0)
            {
                HidePopupForm();
                return;
            }

            PopupForm.SetItems(strings, count);
            PopupForm.TextBounds = new Rectangle(Point.Empty,
                Controller.Owner.Instance.Size);
            ShowPopupForm();
        }

        /// <summary>
        /// Resetting EditingWordIndex ends word tracking even when the popup was never created.
        /// </summary>
        private void HidePopupForm()
        {
            if (popupForm != null)
                PopupForm.HidePopupForm();
            EditingWordIndex = -1;
        }

        protected internal void ShowPopupForm()
        {
            // The popup sizes its width to its items only in SuggestSingleWord mode.
            PopupForm.AutoWidth = Controller.Owner.Options.AutoCompleteMode == TextEditAutoCompleteMode.SuggestSingleWord;
            PopupForm.ShowPopupForm();
        }

        bool IsPopupFormVisible
        {
            get { return popupForm != null && popupForm.Visible; }
        }

        /// <summary>
        /// Set when the word popup has been shown and cleared by OnPopupClosed; until it is set,
        /// Backspace and Delete do not open the popup.
        /// </summary>
        bool IsFormWasShown { get; set; }

        /// <summary>
        /// Start and exclusive end offsets of the tracked word on the caret line, or -1 when no
        /// word is tracked.
        /// </summary>
        int EditingWordIndex = -1;
        int EditingWordEndIndex = -1;
        /// <summary>
        /// Any key other than a letter or digit (tested by casting keyCode to a char), Ctrl+Space,
        /// Backspace or Delete hides the popup.
        /// </summary>
        public void UpdateWordAutoComplete(int keyCode)
        {
            bool backSpacePressed = keyCode == (int)Keys.Back;
            bool deleteKeyPressed = keyCode == (int)Keys.Delete;
            if (!Char.IsLetterOrDigit((char)keyCode) &&
                keyCode != ControlSpaceKeyValue && !backSpacePressed && !deleteKeyPressed)
            {
                HidePopupForm();
                return;
            };

            if ((!this.IsFormWasShown) && (backSpacePressed | deleteKeyPressed)) return;

            var caretState = Controller.Caret.State;
            List<DocumentLine> lines = Controller.Document.Lines;
            int lineIndex = caretState.LineIndex;
            int charIndex = caretState.GetLeadingCharIndex();

            // When the popup is hidden, the tracked start is treated as stale and searched again
            // from the caret.
            if (!IsPopupFormVisible)
                EditingWordIndex = -1;

            if (EditingWordIndex == -1)
            {
                if ((lineIndex < 0) || (lineIndex >= lines.Count))
                    return;
                DocumentLine line0 = lines[lineIndex];
                if (charIndex > line0.Length) return;
                string lineText0 = line0.Text;
                // Walks left from the caret over letters, digits and hyphens to find the word
                // start. E.g. line "a foo-b" with the caret at 7 stops at 2, because the character
                // before index 2 is a space.
                for (; charIndex > 0; charIndex--)
                {
                    char c = lineText0[charIndex - 1];
                    if (!Char.IsLetterOrDigit(c) && (c != '-'))
                        break;
                }
                EditingWordIndex = charIndex;
            }
            else
                if (charIndex < EditingWordIndex)
                {
                    HidePopupForm();
                    return;
                }
            if (EditingWordIndex == -1) return;

            if ((lineIndex < 0) || (lineIndex >= lines.Count))
                return;
            DocumentLine line = lines[lineIndex];
            int lineLength = line.Length;
            string lineText = line.Text;
            // The end is found fresh on each call by scanning right from the start, so word
            // characters after the caret also count. In the example above the end is 7 and the
            // filter is "foo-b".
            for (charIndex = EditingWordIndex; charIndex < lineLength; charIndex++)
            {
                char c = lineText[charIndex];
                if (!Char.IsLetterOrDigit(c) && (c != '-'))
                    break;
            }
            EditingWordEndIndex = charIndex;
            string filterText = lineText.Substring(EditingWordIndex, EditingWordEndIndex - EditingWordIndex);
            int count;
            string[] strings = GetWordCustomAutoCompleteStrings(filterText, lineText, out count);


            if (count == 0)
            {
                HidePopupForm();

                return;
            }

            PopupForm.SetItems(strings, count);
            using (StringFormat stringFormat = new StringFormat())
            {
                Controller.ViewInfo.ConfigureStringFormat(stringFormat);
                // The popup is anchored at the pixel position of the word start on its line, with
                // zero width and the line's height.
                Point p = Controller.TextProvider.GetCPByChar(line, stringFormat,
                    EditingWordIndex, false);
                PopupForm.TextBounds = new Rectangle(p.X, p.Y, 0, line.Size.Height);
            }
            IsFormWasShown = true;
            ShowPopupForm();
        }

        public void OnPopupClosed()
        {
            IsFormWasShown = false;
            EditingWordIndex = -1;
        }


        /// <summary>
        /// With no tracked word, the value becomes the editor's EditValue, and on close the whole
        /// text is selected and scrolled into view. With a tracked word, only closing applies: the
        /// value is parsed into a temporary Document, the range from EditingWordIndex to
        /// EditingWordEndIndex on the caret line is replaced with it, and the caret is set to start
        /// + length - 1. E.g. a word at 2..7 replaced by "foobar" puts the caret at 7. Both
        /// branches end word tracking.
        /// </summary>
        public void ProcessAutoCompleteValue(object value, bool isPopupClosing)
        {
            if (EditingWordIndex == -1)
            {
                Controller.Owner.Instance.EditValue = value;
                if (isPopupClosing)
                {
                    Controller.Select(0, Controller.Owner.Instance.Text.Length, false);
                    Controller.ScrollToCaret();
                }
            }
            else
            {
                if (!isPopupClosing) return;
                Document doc = new Document(Controller);
                string valueStr = value.ToString();
                doc.SetText(valueStr, true, true);
                int lineIndex = Controller.Caret.State.LineIndex;
                Controller.Document.RemoveString(lineIndex, EditingWordIndex, lineIndex, EditingWordEndIndex, true);
                Controller.Document.Insert(lineIndex, EditingWordIndex, doc);
                Controller.Caret.State.SetCharIndex(EditingWordIndex + valueStr.Length - 1, true);
                Controller.OnDocumentTextChanged();
            }
            EditingWordIndex = -1;
        }


        EditorPopupMenu popupForm;
        /// <summary>
        /// Created on first use with the editor instance as owner; the provider disposes it in
        /// Dispose.
        /// </summary>
        internal EditorPopupMenu PopupForm
        {
            get
            {
                if (popupForm == null)
                    popupForm = new EditorPopupMenu(Controller.Owner.Instance);
                return popupForm;
            }
        }

        /// <summary>
        /// Only Up, Down, Page Up, Page Down, Enter and Escape count, and only while the popup
        /// exists and is visible.
        /// </summary>
        protected internal bool IsNeededKey(Keys keyCode)
        {
            if (this.popupForm is null || !popupForm.Visible)
                return false;
            
            return keyCode == Keys.Down || keyCode == Keys.Up || keyCode == Keys.Enter || keyCode == Keys.PageDown || keyCode == Keys.PageUp || keyCode == Keys.Escape;
        }

        int KeyInProcess
        {
            get;
            set;
        }


        /// <summary>
        /// KeyInProcess keeps the KeyValue of a key routed to the popup, so the following KeyPress
        /// with the same character value, such as Enter 13 or Escape 27, is reported as handled;
        /// otherwise it is -1.
        /// </summary>
        public virtual bool OnKeyDown(KeyEventArgs e)
        {
            if (!IsNeededKey(e.KeyCode))
            {
                KeyInProcess = -1;
                return false;
            }
            KeyInProcess = e.KeyValue;
            this.PopupForm.ListBox.ProcessKeyDown(e);
            return true;
        }
        /// <summary>
        /// Synthetic key code that Update receives for Ctrl+Space, accepted by the word path
        /// alongside letters, digits, Backspace and Delete.
        /// </summary>
        public readonly static int ControlSpaceKeyValue = (int)Keys.Control | (int)Keys.Space;

        /// <summary>
        /// Ctrl+Space forces an update without appending and is consumed. A plain space closes a
        /// visible word popup but is still typed. Tab closes any visible popup and is consumed.
        /// </summary>
        public bool OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                Keys modifierKeys = Control.ModifierKeys;
                if (modifierKeys == Keys.Control)
                {
                    Update(false, ControlSpaceKeyValue);
                    return true;
                }
                if ((modifierKeys == Keys.None) && IsPopupFormVisible && (Options.AutoCompleteMode == TextEditAutoCompleteMode.SuggestSingleWord))
                {
                    PopupForm.ClosePopup();
                    return false;
                }
            }
            if (e.KeyChar == '\t')
            {
                EditorPopupMenu popup = this.popupForm;
                if ((popup != null) && popup.Visible)
                {
                    popup.ClosePopup();
                    return true;
                }
            }
            return KeyInProcess == e.KeyChar;
        }

        protected internal void OnControlLostFocus()
        {
            // Closes immediately unless focus moved into the popup itself.
            if (!IsPopupFormVisible || PopupForm.ContainsFocus) return;
            PopupForm.ClosePopupCore(PopupCloseMode.Immediate);
        }

        protected internal void ClosePopupForm()
        {
            if (IsPopupFormVisible)
                PopupForm.ClosePopupCore(PopupCloseMode.Immediate);
        }

        public virtual bool OnKeyUp(KeyEventArgs e)
        {
            return IsNeededKey(e.KeyCode);
        }

        public void Dispose()
        {
            if (popupForm != null)
            {
                popupForm.Dispose();
                popupForm = null;
            }
        }

        #region Constants
        static readonly string InternetExplorerTypedUrlKey = @"Software\Microsoft\Internet Explorer\TypedURLs";
        static readonly string ExplorerTypedPathsKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\TypedPaths";
        /// <summary>
        /// Capacity of every result buffer; each pass stops adding once count reaches it.
        /// </summary>
        static readonly int MaxArraySize = 500;
        
        static readonly Guid CLSID_ACLHistory = new Guid(0x00bb2764, 0x6a77, 0x11d0, 0xa5, 0x35, 0x00, 0xc0, 0x4f, 0xd7, 0xd0, 0x62);
        static readonly Guid CLSID_ACListISF = new Guid(0x03C036F1, 0xA186, 0x11D0, 0x82, 0x4A, 0x00, 0xAA, 0x00, 0x5B, 0x43, 0x83);
        static readonly Guid CLSID_ACLMRU = new Guid(0x6756a641, 0xde71, 0x11d0, 0x83, 0x1b, 0x00, 0xaa, 0x00, 0x5b, 0x43, 0x83);
        static readonly Guid CLSID_ACLCustomMRU = new Guid(0x6935db93, 0x21e8, 0x4ccc, 0xbe, 0xb9, 0x9f, 0xe3, 0xc7, 0x7a, 0x29, 0x7a);
        static readonly Guid CLSID_ACLMulti = new Guid(0x00bb2765, 0x6a77, 0x11d0, 0xa5, 0x35, 0x00, 0xc0, 0x4f, 0xd7, 0xd0, 0x62);
        #endregion

        /// <summary>
        /// In word mode, moving the caret before the word start or more than one character past its
        /// end hides the popup. E.g. a word at 2..7 keeps the popup for caret indices 2 through 8.
        /// </summary>
        internal void OnCaretMoved(int newIndex)
        {
            if (Options.AutoCompleteMode != TextEditAutoCompleteMode.SuggestSingleWord)
                return;

            if (EditingWordIndex == -1 && EditingWordEndIndex == -1) return;
            if (newIndex < EditingWordIndex || newIndex > EditingWordEndIndex + 1)
            {
                HidePopupForm();
                return;
            }
        }
    }
}
