/*
 * Base event data for an autocomplete expression editor. It carries the view, the context and the
 * expression text. Flipping the caption switch while a column source is set rebuilds the context's
 * column list from that source, then calls an overridable category hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data;
using CYMENEX.Data.Controls.ExpressionEditor;

namespace CYMENEX.XtraEditors.ExpressionEditor {
    public abstract class AutoCompleteExpressionEditorEventArgs : EventArgs {
        /// <summary>
        /// Starts true, so rebuilt columns are named by caption unless this is set false.
        /// </summary>
        private bool convertExpressionStringToCaption = true;

        public IExpressionEditorView ExpressionEditorView { get; set; }
        public ExpressionEditorContext ExpressionEditorContext { get; set; }
        public string ExpressionString { get; set; }
        public virtual bool ConvertExpressionStringToCaption {
            get { return convertExpressionStringToCaption; }
            set {
                // An unchanged value returns here, so no rebuild happens.
                if(convertExpressionStringToCaption == value)
                    return;
                convertExpressionStringToCaption = value;
                // With no column source, only the flag is stored and the existing columns are
                // kept.
                if (Context == null)
                    return;
                List<ColumnInfo> columns = ExpressionEditorContext.Columns;
                // For a source column with caption "Unit Price" and field name "UnitPrice", Name
                // becomes "Unit Price" when true and "UnitPrice" when false.
                IEnumerable<ColumnInfo> list = Context.Columns.Select(c => new ColumnInfo { Name = convertExpressionStringToCaption ? c.Caption : c.FieldName, Type = c.FieldType });
                columns.Clear();
                columns.AddRange(list);
                UpdateColumnCategory();
            }
        }
        protected IDataColumnInfo Context;
        protected virtual void UpdateColumnCategory() { }
    }
}
