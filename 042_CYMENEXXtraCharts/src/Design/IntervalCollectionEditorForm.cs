/*
 * Editor form that edits a ComboBoxItemCollection of ChartIntervalItem entries through the base
 * collection editor. It copies the collection into an array for the list and shows each entry by
 * its Caption. Add, remove and swap call the base version first and then apply the same change to
 * the collection.
 */
using CYMENEX.XtraCharts;
namespace CYMENEX.XtraCharts.Design {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraCharts.Native;
	public class IntervalCollectionEditorForm : CollectionEditorForm {
		readonly ComboBoxItemCollection collection;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected override object[] CollectionToArray {
			get {
				object[] array = new object[this.collection.Count];
				this.collection.CopyTo(array, 0);
				return array;
			}
		}
		IntervalCollectionEditorForm() {
			InitializeComponent();
		}
		public IntervalCollectionEditorForm(ComboBoxItemCollection collection) : this() {
			this.collection = collection;
		}
		protected override void Swap(int index1, int index2) {
			base.Swap(index1, index2);
			// Swaps through a temporary and the indexer; for example, swapping indexes 0 and 2 of
			// [a, b, c] gives [c, b, a].
			object value = collection[index1];
			collection[index1] = collection[index2];
			collection[index2] = value;
		}
		protected override object[] AddItems() {
			base.AddItems();
			// Every new entry starts as a one-day interval: caption "1 day", unit Day, multiplier
			// 1.
			CYMENEX.XtraCharts.ChartIntervalItem item = new CYMENEX.XtraCharts.ChartIntervalItem();
			item.Caption = "1 day";
			item.MeasureUnit = DateTimeMeasureUnit.Day;
			item.MeasureUnitMultiplier = 1;
			collection.Add(item);
			return new object[] { item };
		}
		protected override void RemoveItem(object item) {
			base.RemoveItem(item);
			collection.Remove(item);
		}
		protected override string GetItemDisplayText(int index) {
			// The cast expects every entry to be a ChartIntervalItem, as AddItems creates.
			return ((CYMENEX.XtraCharts.ChartIntervalItem)collection[index]).Caption;
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(IntervalCollectionEditorForm));
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
			this.SuspendLayout();
			//
			//btnUp
			//
			this.btnUp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.ImageOptions.Image")));
			this.btnUp.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnUp.ImageOptions.ImageIndex")));
			this.btnUp.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			//
			//btnDown
			//
			this.btnDown.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.ImageOptions.Image")));
			this.btnDown.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnDown.ImageOptions.ImageIndex")));
			this.btnDown.ImageOptions.Location = CYMENEX.XtraEditors.ImageLocation.MiddleCenter;
			//
			//IntervalCollectionEditorForm
			//
			resources.ApplyResources(this, "$this");
			this.Name = "IntervalCollectionEditorForm";
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
