/*
 * Base event data that exposes a value editor for a clause node's property.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Filtering
{
    public class ValueEditorEventArgs : BaseNodeEventArgs
    {
        /// <summary>
        /// This is protected so that a subclass can fill it in later. ShowValueEditorEventArgs
        /// overrides Editor to set it lazily on first read.
        /// </summary>
        protected BaseEdit activeEditor;

        /// <summary>
        /// Unlike the other node event args, this accepts a null node and passes a null name and
        /// type.
        /// </summary>
        public ValueEditorEventArgs(ClauseNode node, BaseEdit editor) : base(node?.Property?.Name, node?.Property?.Type)
            => activeEditor = editor;

        public ValueEditorEventArgs(string propertyName, System.Type propertyType, BaseEdit editor) : base(propertyName, propertyType)
            => activeEditor = editor;

        public virtual BaseEdit Editor => activeEditor;
    }
}
