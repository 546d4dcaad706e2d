/*
 * Lets the user edit a LayoutDefinitionCollection through the CollectionEditorForm base. Each add,
 * remove and swap override calls the base version first and then makes the same change to the
 * collection. Items cannot be selected and are shown by type name and position. The public
 * constructor chains to the private one, so InitializeComponent runs before the collection field
 * is set.
 */
namespace CYMENEX.XtraCharts.Design {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;

    public class LayoutDefinitionCollectionEditorForm : CollectionEditorForm {
        private readonly LayoutDefinitionCollection collection;

        protected override bool SelectableItems {
            get { return false; }
        }
        protected override object[] CollectionToArray {
            get {
                object[] array = collection.ToArray();
                return array;
            }
        }

        private LayoutDefinitionCollectionEditorForm() {
            InitializeComponent();
        }

        public LayoutDefinitionCollectionEditorForm(LayoutDefinitionCollection collection) : this() {
            this.collection = collection;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(LayoutDefinitionCollectionEditorForm));
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
            this.SuspendLayout();
            #region this
            resources.ApplyResources(this, "$this");
            this.Name = "LayoutDefinitionCollectionEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
            this.ResumeLayout(false);
            #endregion
        }
        #endregion
        /// <summary>
        /// The text is the item's runtime type name plus its one-based position: a LayoutDefinition
        /// at index 2 shows "LayoutDefinition 3". The number comes from position, not from the
        /// item.
        /// </summary>
        protected override string GetItemDisplayText(int index) {
            return collection[index].GetType().Name + " " + (index + 1);
        }
        /// <summary>
        /// The new definition is built with default values, added to the collection, and returned
        /// as the only new item.
        /// </summary>
        protected override object[] AddItems() {
            base.AddItems();
            LayoutDefinition item = new LayoutDefinition();
            collection.Add(item);
            return new object[] { item };
        }
        protected override void RemoveItem(object item) {
            base.RemoveItem(item);
            collection.Remove((LayoutDefinition)item);
        }
        /// <summary>
        /// Both the list and the collection are reordered, so positions keep matching for
        /// GetItemDisplayText.
        /// </summary>
        protected override void Swap(int index1, int index2) {
            base.Swap(index1, index2);
            collection.Swap(index1, index2);
        }
    }
}
