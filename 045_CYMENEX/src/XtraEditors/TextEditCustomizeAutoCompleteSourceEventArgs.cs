using System;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Arguments for the <see cref="RepositoryItemTextEdit.CustomizeAutoCompleteSource" /> event.
    /// </summary>
    public class TextEditCustomizeAutoCompleteSourceEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new  instance of the <see cref="TextEditCustomizeAutoCompleteSourceEventArgs" /> class with the specified parameters.
        /// </summary>
        /// <param name="lineIndex">An integer value that specifies the zero-based index of the line containing a partially typed word.</param>
        /// <param name="charIndex">An integer value that specifies the character position of the partial word within the line.</param>
        /// <param name="lineText">A string value that specifies the text of the line containing the partially typed word.</param>
        /// <param name="editingWord">A string value that specifies the partially typed word that requires auto-completion.</param>
        public TextEditCustomizeAutoCompleteSourceEventArgs(int lineIndex, int charIndex, string lineText, string editingWord)
        {
            // Values are stored exactly as passed; the constructor checks neither range nor null,
            // so a handler should not assume the indexes fall inside LineText.
            LineIndex = lineIndex;
            CharIndex = charIndex;
            LineText = lineText;
            EditingWord = editingWord;
        }
        /// <summary>
        /// Gets a string value that specifies the partially typed word that requires auto-completion.
        /// </summary>
        public string EditingWord { get; private set; }
        /// <summary>
        /// Gets a string value that specifies the text of the line containing the partially typed word.
        /// </summary>
        public string LineText { get; private set; }
        /// <summary>
        /// Gets an integer value that specifies the character position of the partial word within the line.
        /// </summary>
        public int CharIndex { get; private set; }
        /// <summary>
        /// Gets an integer value that specifies the zero-based index of the line containing a partially typed word.
        /// </summary>
        public int LineIndex { get; private set; }
        /// <summary>
        /// Gets or sets a collection of words that represent available auto-completion suggestions. 
        /// </summary>

        public string[] CustomSource { get; set; }
        /// <summary>
        /// Gets or sets whether the  <see cref="RepositoryItemTextEdit.CustomizeAutoCompleteSource"/> event has been handled.
        /// </summary>
        public bool Handled { get; set; }
    }

}
