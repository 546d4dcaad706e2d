/*
 * Editor form that binds the base collection editor to a CustomLegendItemCollection and mirrors
 * every add, remove and swap on it. Each override runs the base step first and then changes the
 * collection. New items take a name from the collection's generator.
 */
using CYMENEX.XtraCharts;
namespace CYMENEX.XtraCharts.Design {
	using System.Windows.Forms;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	public class CustomLegendItemCollectionEditorForm : CollectionEditorForm {
		readonly CustomLegendItemCollection collection;
		protected override bool SelectableItems { get { return false; } }
		protected override object[] CollectionToArray {
			get {
				object[] array = collection.ToArray();
				return array;
			}
		}
		CustomLegendItemCollectionEditorForm() {
			InitializeComponent();
		}
		public CustomLegendItemCollectionEditorForm(CustomLegendItemCollection collection) : this() {
			this.collection = collection;
		}
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(CustomLegendItemCollectionEditorForm));
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.Name = "CustomLegendItemCollectionEditorForm";
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
			this.ResumeLayout(false);
		}
		protected override string GetItemDisplayText(int index) {
			// Looks up by list position, so list order and collection order must stay the same.
			return collection[index].Name;
		}
		protected override object[] AddItems() {
			base.AddItems();
			var item = new CustomLegendItem(collection.GenerateName());
			collection.Add(item);
			return new object[] { item };
		}
		protected override void RemoveItem(object item) {
			base.RemoveItem(item);
			collection.Remove((CustomLegendItem)item);
		}
		protected override void Swap(int index1, int index2) {
			base.Swap(index1, index2);
			collection.Swap(index1, index2);
		}
	}
}
