/*
 * Works out what one key press does to an editor's text and caret without touching the editor. The
 * constructor takes a snapshot of the text, selection and max length, and PrevText and
 * PrevSelectionLength keep those starting values. ProcessChar then applies a typed character or a
 * backspace to Text and SelectionStart. A search prefix start, an auto-search suppression flag and
 * a one-shot prepare callback hold extra state for auto-search or auto-suggest handling.
 */
using System;
using CYMENEX.Utils;

using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Controls {
	public class KeyPressHelper {
		string text, prevText;
		int selectionStart, selectionLength, maxLength;
		int prevSelectionLength;
		char _char;
		public const char backSpaceChar = '\b';
		int? searchPrefixStart;
		bool? suppressAutoSearchCharProcessingCore;
		internal Action<string> PrepareAutoSearchOrAutoSuggestAction;
		public KeyPressHelper(string text, int maxLength)
			: this(text, text?.Length ?? 0, 0, maxLength) {
		}
		/// <summary>
		/// The text is normalized first. If the normalized text is shorter than selectionStart plus
		/// selectionLength and the selection ran to the end of the raw text, the length is cut back
		/// to the new end. Example: start 1 and length 2 over a 3-character raw text that
		/// normalizes to 2 characters gives length 1. CharValue starts as the raw text's last
		/// character, or '\0' when the text is null or empty.
		/// </summary>
		public KeyPressHelper(string text, int selectionStart, int selectionLength, int maxLength) {
			this.text = RepositoryItem.Normalize(text ?? string.Empty);
			this.selectionStart = selectionStart;
			this.selectionLength = selectionLength;
			if(this.text.Length < selectionStart + selectionLength)
				if(selectionLength == ((text ?? string.Empty).Length - selectionStart))
					this.selectionLength = (this.text.Length - selectionStart);
			this.maxLength = maxLength;
			this._char = !string.IsNullOrEmpty(text) ? text[text.Length - 1] : '\0';
			prevText = this.text;
			prevSelectionLength = this.selectionLength;
		}
		public char CharValue { get { return _char; } }
		public bool IsNullInputAction {
			get {
				return _char == backSpaceChar && string.IsNullOrEmpty(prevText);
			}
		}
		public void ProcessChar(char charCode) {
			_char = charCode;
			string text2 = text;
			// A backspace with no selection moves the caret back one position, or two when that
			// would split a surrogate pair, and deletes that many characters. A backspace with a
			// selection deletes the selection. A backspace at position 0 with nothing selected
			// changes nothing.
			if(charCode == backSpaceChar) {
				int spaceLength = 1;
				if(SelectionLength == 0) {
					if(selectionStart == 0) return;
					selectionStart = Math.Max(0, SelectionStart - 1);
					if(selectionStart > 0 && selectionStart < text.Length)
						if(Char.IsLowSurrogate(text[selectionStart]) && Char.IsHighSurrogate(text[selectionStart - 1])) {
							--selectionStart;
							spaceLength = 2;
						}
				}
				// The removal count is clamped between 0 and the characters left after
				// SelectionStart, so it never runs past the end.
				if(SelectionStart <= text.Length)
					text2 = text.Remove(SelectionStart, Math.Max(0, Math.Min(text.Length - SelectionStart, Math.Max(spaceLength, SelectionLength))));
			}
			else if(maxLength <= 0 || (text.Length - SelectionLength) < maxLength) {
				// A typed character replaces the selection and the caret moves one past it.
				// Insertion happens only when maxLength is 0 or less, or when the text without the
				// selection is under the limit. Example: with maxLength 5, "abcde" with 2
				// characters selected leaves 3, so the character is inserted.
				text2 = ((text.Length >= SelectionStart ? text.Substring(0, SelectionStart) : text)) + charCode.ToString();
				int afterLength = Math.Max(0, text.Length - (SelectionStart + SelectionLength));
				text2 += text.Substring(SelectionStart + SelectionLength, afterLength);
				selectionStart++;
			}
			text = text2;
		}
		public string Text { get { return text; } }
		public string PrevText { get { return prevText; } }
		public string SearchText {
			get {
				// A prefix start set by EnsureSearchText trims the text from that position. A
				// start equal to the length gives an empty string. A start that is unset or past
				// the end gives the whole text.
				int index = searchPrefixStart ?? -1;
				if(index >= 0) {
					if(index < Text.Length)
						return Text.Substring(index);
					if(index == Text.Length)
						return string.Empty;
				}
				return Text;
			}
		}
		internal void EnsureSearchText(int start) {
			searchPrefixStart = start;
		}
		internal void SuppressAutoSearchCharProcessing() {
			suppressAutoSearchCharProcessingCore = true;
		}
		public bool IsAutoSearchCharProcessingSuppressed { get { return suppressAutoSearchCharProcessingCore ?? false; } }
		public bool IsAllTextSelected { get { return SelectionStart == 0 && SelectionLength == Text.Length; } }
		public int PrevSelectionLength { get { return prevSelectionLength; } }
		public int SelectionStart { get { return selectionStart; } }
		public int SelectionLength { get { return selectionLength; } }
		/// <summary>
		/// After a backspace that followed a selection, the start is moved back one, but never
		/// below 0. Any other key, or a backspace with no earlier selection, keeps SelectionStart.
		/// </summary>
		public int GetCorrectedAutoSearchSelectionStart(string currentText, char pressedChar) {
			if(pressedChar != KeyPressHelper.backSpaceChar)
				return SelectionStart;
			if(PrevSelectionLength > 0)
				return Math.Max(0, SelectionStart - 1);
			return SelectionStart;
		}
		/// <summary>
		/// The callback runs at most once, because it is cleared right after being invoked.
		/// </summary>
		public void PrepareAutoSearchOrAutoSuggest() {
			if(PrepareAutoSearchOrAutoSuggestAction != null)
				PrepareAutoSearchOrAutoSuggestAction(Text);
			PrepareAutoSearchOrAutoSuggestAction = null;
		}
	}
}
