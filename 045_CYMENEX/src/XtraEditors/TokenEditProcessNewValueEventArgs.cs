using System;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Represents arguments of the <see cref="TokenEdit.ProcessNewValue"/> event.
    /// </summary>
    public class TokenEditProcessNewValueEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenEditProcessNewValueEventArgs"/> class.
        /// </summary>
        /// <param name="text">The display text associated with the token.</param>
        /// <param name="value">The value associated with the token.</param>
        public TokenEditProcessNewValueEventArgs(string text, object value)
        {
            // Value and Text are stored as given, with no null check. Handled starts false until a
            // handler sets it.
            Value = value;
            Text = text;
        }

        /// <summary>
        /// Gets or sets the token <see cref="TokenEditToken.Value"/> property.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the token <see cref="TokenEditToken.Description"/> property.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets whether an event has been handled.
        /// </summary>
        public bool Handled { get; set; }
    }
}
