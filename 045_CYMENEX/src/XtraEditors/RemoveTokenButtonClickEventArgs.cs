using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Represents arguments of the <see cref="TokenEdit.RemoveTokenButtonClick"/> event.
    /// </summary>
    public class RemoveTokenButtonClickEventArgs : CancelEventArgs
    {
        private readonly Lazy<object> rowObject;

        /// <summary>
        /// token must not be null, since its Value is read before this body runs. RowObject is the
        /// token itself, and Cancel starts false.
        /// </summary>
        public RemoveTokenButtonClickEventArgs(TokenEditToken token, int index) : this(token.Value, token.Description, index)
        {
            rowObject = new Lazy<object>(()=>token);
            Cancel = false;
        }

        /// <summary>
        /// getRowFunc runs lazily, once at most, only when RowObject is read. Cancel starts true
        /// here.
        /// </summary>
        public RemoveTokenButtonClickEventArgs(object value, string text, int index, Func<int, object> getRowFunc) : this(value, text, index)
        {
            rowObject = new Lazy<object>(()=> getRowFunc.Invoke(index));
            Cancel = true;
        }

        /// <summary>
        /// rowObject stays unset here; both public constructors assign it.
        /// </summary>
        private RemoveTokenButtonClickEventArgs(object value, string text, int index)
        {
            Value = value;
            Text = text;
            RowIndex = index;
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
        /// Removed token rows index
        /// </summary>
        public int RowIndex { get; private set; }

        /// <summary>
        /// Removed token rows bindinglist item
        /// </summary>
        public object RowObject
        {
            get { return rowObject.Value; }
        }
    }
}
