using System;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Provides data for the <see cref="RepositoryItemTextEdit.CustomTextLineHeight" /> event.
    /// </summary>
    public class TextEditCustomTextLineHeightEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextEditCustomTextLineHeightEventArgs"/> class with the specified text line height.
        /// </summary>
        /// <param name="height">An integer value that specifies the text line height.</param>
        public TextEditCustomTextLineHeightEventArgs(int height)
        {
            // The initial value is whatever the caller measured; a handler may overwrite it, and
            // the new value is the one read back.
            Height = height;
        }
        /// <summary>
        /// Gets or sets the text line height.
        /// </summary>
        public int Height { get; set; }
    }
}
