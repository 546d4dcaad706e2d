/*
 * Editor form for a constant-line collection that fills in the base editor's hooks: list text is
 * each element's Name, adding creates a line named by the collection at the owning axis's default
 * value, and removals and swaps run in the base editor before being applied to the collection.
 */
using System.ComponentModel;
using CYMENEX.Charts.Native;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Design {
    using CYMENEX.Utils.Localization;
    using CYMENEX.Charts.Native;


    public class ConstantLineCollectionEditorForm : CollectionEditorForm {
        readonly ConstantLineCollection collection;
        protected override object[] CollectionToArray { get { return collection.ToArray(); } }
        protected override bool SelectableItems { get { return true; } }

        /// <summary>
        /// Private, so it runs only through the public constructor's this() call, which builds the
        /// form before the collection field is assigned.
        /// </summary>
        ConstantLineCollectionEditorForm() {
            InitializeComponent();
        }
        public ConstantLineCollectionEditorForm(ConstantLineCollection collection)
            : this() {
            this.collection = collection;
        }
        void InitializeComponent() {
            var resources = XtraLocalizer.CreateComponentResourceManager(typeof(ConstantLineCollectionEditorForm));
            ((ISupportInitialize)(fListBox)).BeginInit();
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            Name = "ConstantLineCollectionEditorForm";
            ((ISupportInitialize)(fListBox)).EndInit();
            ResumeLayout(false);
        }
        protected override string GetItemDisplayText(int index) {
            return ((ChartElementNamed)collection[index]).Name;
        }
        protected override object[] AddItems() {
            base.AddItems();
            // The collection's owner must implement IAxisData; otherwise the as cast yields null
            // and the next line throws.
            var owner = ((IOwnedElement)collection).Owner as IAxisData;
            var constantLine = new ConstantLine(collection.GenerateName(), owner.AxisScaleTypeMap.DefaultAxisValue);
            collection.Add(constantLine);
            return new object[] { constantLine };
        }
        protected override void RemoveItem(object item) {
            base.RemoveItem(item);
            collection.Remove((ConstantLine)item);
        }
        /// <summary>
        /// The same indices reach both the base editor and the collection, so their orders stay
        /// aligned.
        /// </summary>
        protected override void Swap(int index1, int index2) {
            base.Swap(index1, index2);
            collection.Swap(index1, index2);
        }
    }
}
