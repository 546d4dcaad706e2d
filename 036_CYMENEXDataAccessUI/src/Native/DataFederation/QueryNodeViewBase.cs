/*
 * Base WinForms user control for query node views that implements IQueryNodeView explicitly,
 * forwarding each member to a protected virtual counterpart so subclasses decide table adding and
 * removing. Subclasses must call InitializeCore before relying on the stored view model and query
 * builder UI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Native.DataFederation;
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.XtraPrinting.Native.WinControls;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    [ToolboxItem(false)]
    public class QueryNodeViewBase : XtraUserControl, IQueryNodeView {
        private System.ComponentModel.IContainer components = null;

        protected QueryNodeViewBase() {
            InitializeComponent();
        }

        protected IQueryNodeViewModel ViewModel { get; private set; }
        protected IQueryBuilderUI QueryBuilderUI { get; private set; }

        /// <summary>
        /// Both flags default to true while AddTable and RemoveTable throw NotSupportedException,
        /// so a subclass that keeps a flag true should override the matching method.
        /// </summary>
        protected virtual bool CanAddTable { get { return true; } }
        protected virtual bool CanRemoveTable { get { return true; } }

        /// <summary>
        /// The setters are private, so this is the only way to assign ViewModel and QueryBuilderUI;
        /// until it runs both stay null.
        /// </summary>
        protected void InitializeCore(IQueryNodeViewModel viewModel, IQueryBuilderUI queryBuilderUI) {
            ViewModel = viewModel;
            QueryBuilderUI = queryBuilderUI;
        }

        protected virtual void AddTable(Source source, string tableName)
        {            
            throw new NotSupportedException();
        }

        protected virtual void RemoveTable(Source source, string tableName)
        {
            throw new NotSupportedException();
        }

        #region IQueryNodeView Members

        bool IQueryNodeView.CanAddTable { get { return CanAddTable; } }

        void IQueryNodeView.AddTable(Source source, string tableName) {
            AddTable(source, tableName);
        }

        bool IQueryNodeView.CanRemoveTable { get { return CanRemoveTable; } }

        void IQueryNodeView.RemoveTable(Source source, string tableName) {
            RemoveTable(source, tableName);
        }

        #endregion

        /// <summary>
        /// The designer container is released only on explicit disposal, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // SelectNodeViewPart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SelectNodeViewPart";
            this.Size = new System.Drawing.Size(750, 490);
            this.ResumeLayout(false);
        }
    }
}
