/*
 * Lets the user edit a ChartCalculatedFieldCollection through the CollectionEditorForm base. Each
 * add, remove and swap override calls the base version first and then makes the same change to the
 * collection. Items are listed by their DisplayName and cannot be selected. The public constructor
 * chains to the private one, so InitializeComponent runs before the collection field is set.
 */
namespace CYMENEX.XtraCharts.Design {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CYMENEX.XtraLayout;
    using CYMENEX.XtraCharts;

    public class CalculatedFieldCollectionEditorForm : CollectionEditorForm {
        private readonly ChartCalculatedFieldCollection collection;

        protected override bool SelectableItems {
            get { return false; }
        }
        protected override object[] CollectionToArray {
            get {
                object[] array = collection.ToArray();
                return array;
            }
        }

        private CalculatedFieldCollectionEditorForm() {
            InitializeComponent();
        }

        public CalculatedFieldCollectionEditorForm(ChartCalculatedFieldCollection collection) : this() {
            this.collection = collection;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(CalculatedFieldCollectionEditorForm));
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
            this.SuspendLayout();
            #region this
            resources.ApplyResources(this, "$this");
            this.Name = "CalculatedFieldCollectionEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
            this.ResumeLayout(false);
            #endregion
        }
        #endregion
        /// <summary>
        /// Reads by position, so the list and the collection must stay in the same order, which
        /// Swap keeps by reordering both.
        /// </summary>
        protected override string GetItemDisplayText(int index) {
            return collection[index].DisplayName;
        }
        /// <summary>
        /// The new field is built with default values, added to the collection, and returned as the
        /// only new item.
        /// </summary>
        protected override object[] AddItems() {
            base.AddItems();
            ChartCalculatedField item = new ChartCalculatedField();
            collection.Add(item);
            return new object[] { item };
        }
        protected override void RemoveItem(object item) {
            base.RemoveItem(item);
            // The cast assumes the removed item came from this collection.
            collection.Remove((ChartCalculatedField)item);
        }
        protected override void Swap(int index1, int index2) {
            base.Swap(index1, index2);
            collection.Swap(index1, index2);
        }
    }
}
