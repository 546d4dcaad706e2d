/*
 * Provides a collection editor dialog for a ScaleBreakCollection. Each override calls the base
 * editor first and then makes the same swap, add or remove on the collection, so the shown list
 * and the collection change together. New breaks take names from the collection's GenerateName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraCharts;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Design {
    public class ScaleBreakCollectionEditorForm : CollectionEditorForm {
        private readonly ScaleBreakCollection collection;
        
        protected override object[] CollectionToArray { get { return collection.ToArray(); } }
        
        private ScaleBreakCollectionEditorForm() {
            InitializeComponent();
        }
        /// <summary>
        /// The collection must be passed here, because the private constructor only builds the
        /// form's controls.
        /// </summary>
        public ScaleBreakCollectionEditorForm(ScaleBreakCollection collection) : this() {
            this.collection = collection;
        }

        protected override void Swap(int index1, int index2) {
            base.Swap(index1, index2);
            collection.Swap(index1, index2);
        }
        protected override object[] AddItems() {
            base.AddItems();
            ScaleBreak item = new ScaleBreak(collection.GenerateName());
            collection.Add(item);
            // The base result is ignored, and the single new break is reported as the only added
            // item.
            return new object[] { item };
        }
        protected override void RemoveItem(object item) {
            base.RemoveItem(item);
            collection.Remove((ScaleBreak)item);
        }
        protected override string GetItemDisplayText(int index) {
            // Reads the name by index from the collection, so it relies on Swap keeping the
            // collection's order matched to the list's order.
            return ((ScaleBreak)collection[index]).Name;
        }
        #region IDisposable implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ScaleBreakCollectionEditorForm));
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ScaleBreakCollectionEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ScaleBreakCollectionEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
