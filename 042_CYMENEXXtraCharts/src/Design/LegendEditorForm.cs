/*
 * Editor form that binds the base collection editor to a chart's LegendCollection, with list
 * entries selectable. New legends get a name from the collection's generator. Remove and swap run
 * the base step first and then make the same change to the collection.
 */
using CYMENEX.XtraCharts;
namespace CYMENEX.XtraCharts.Design {
	using System.Windows.Forms;
	using CYMENEX.XtraCharts.Native;
	public class LegendEditorForm : CollectionEditorForm {
		readonly LegendCollection collection;
		System.ComponentModel.IContainer components;
		protected override bool SelectableItems { get { return true; } }
		protected override object[] CollectionToArray {
			get {
				object[] array = collection.ToArray();
				return array;
			}
		}
		LegendEditorForm() {
			InitializeComponent();
		}
		public LegendEditorForm(LegendCollection collection) : this() {
			this.collection = collection;
		}
		protected override string GetItemDisplayText(int index) {
			// Looks up by list position, so the collection must follow every reorder of the list,
			// which Swap keeps.
			return collection[index].Name;
		}
		protected override object[] AddItems() {
			base.AddItems();
			Legend newLegend = new Legend(collection.GenerateName());
			collection.Add(newLegend);
			return new object[] { newLegend };
		}
		protected override void RemoveItem(object item) {
			base.RemoveItem(item);
			collection.Remove((Legend)item);
		}
		protected override void Swap(int index1, int index2) {
			base.Swap(index1, index2);
			collection.Swap(index1, index2);
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
			this.SuspendLayout();
			//
			//LegendEditorForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 350);
			this.Name = "LegendEditorForm";
			this.Text = "Legend Collection Editor";
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
