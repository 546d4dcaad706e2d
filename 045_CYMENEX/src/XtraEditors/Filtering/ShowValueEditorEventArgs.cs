using System;

using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Filtering
{
    /// <summary>
    ///  Provides the ShowValueEditorEventArgs class for displaying the value editor.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ShowValueEditorEventArgs : ValueEditorEventArgs {
        ClauseNode node;
        OperandValue value;
        int elementIndex;
        RepositoryItem item;
        /// <summary>
        /// Null when the public constructor is used. Editor then returns the editor that was passed
        /// in.
        /// </summary>
        internal readonly Lazy<BaseEdit> editor;

        /// <summary>
        /// The node must not be null, because node.Property is read before any check.
        /// </summary>
        public ShowValueEditorEventArgs(BaseEdit editor, ClauseNode node, OperandValue value, int elementIndex) : base(node.Property?.Name, node.Property?.Type, editor) {
            this.node = node;
            this.value = value;
            this.elementIndex = elementIndex;
        }
        /// <summary>
        /// The editor starts null and is created by getActiveEditor on the first read of Editor.
        /// </summary>
        internal ShowValueEditorEventArgs(Func<BaseEdit> getActiveEditor, ClauseNode node, OperandValue value, int elementIndex)
            : this((BaseEdit)null, node, value, elementIndex) {
            this.editor = new Lazy<BaseEdit>(getActiveEditor);
        }
        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <value>The clause node.</value>
        public ClauseNode CurrentNode { get { return node; } }
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public OperandValue OperandValue { get { return value; } }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <value>The operation.</value>
        public ClauseType Operation { get { return CurrentNode.Operation; } }
        /// <summary>
        /// Gets the element index of the focused button element.
        /// </summary>
        public int FocusedElementIndex { get { return elementIndex; } }
        /// <summary>
        /// Gets or sets a custom repository item that should be used to display the value editor.
        /// </summary>
        /// <value>An object that is used to edit and display a value editor.</value>
        public RepositoryItem CustomRepositoryItem {
            // Null means no custom item was supplied.
            get { return item; }
            set { item = value; }
        }
        /// <summary>
        /// Gets the value editor.
        /// </summary>
        /// <value>The editor used to edit the value.</value>
        public override BaseEdit Editor {
            get {
                // The result is cached in activeEditor. If the factory returns null, Lazy keeps
                // that null and later reads return null too.
                if(activeEditor == null && editor != null)
                    activeEditor = editor.Value;
                return activeEditor;
            }
        }
    }
}
