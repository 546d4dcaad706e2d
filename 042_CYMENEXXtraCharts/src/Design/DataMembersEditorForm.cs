/*
 * Editor form that binds the base collection editor to a DataMemberCollection and lists each
 * member by its data member type. Adding creates a member with an empty string and a type chosen
 * by GetNewDataMember. Removing runs the base step, then removes the member from the collection.
 */
using CYMENEX.XtraCharts;
namespace CYMENEX.XtraCharts.Design {
	using System;
	using System.Linq;
	using System.Windows.Forms;
	using CYMENEX.XtraCharts.Native;
	using System.ComponentModel;
	public class DataMembersEditorForm : CollectionEditorForm {
		readonly DataMemberCollection collection;
		protected override object[] CollectionToArray {
			get {
				object[] array = collection.ToArray();
				return array;
			}
		}
		protected override bool SelectableItems { get { return false; } }
		DataMembersEditorForm() {
			InitializeComponent();
		}
		public DataMembersEditorForm(DataMemberCollection collection) : this() {
			this.collection = collection;
		}
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(DataMembersEditorForm));
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).BeginInit();
			this.SuspendLayout();
			//
			//DataMembersEditorForm
			//
			this.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("DataMembersEditorForm.Appearance.ForeColor")));
			this.Appearance.Options.UseForeColor = true;
			resources.ApplyResources(this, "$this");
			this.Name = "DataMembersEditorForm";
			((System.ComponentModel.ISupportInitialize)(this.fListBox)).EndInit();
			this.ResumeLayout(false);
		}
		protected override string GetItemDisplayText(int index) {
			return collection.ElementAt(index).DataMemberType.ToString();
		}
		/// <summary>
		/// Walks the enum values in declaration order and returns the first type the collection
		/// lacks. Once every type is present it falls back to Argument.
		/// </summary>
		ChartDataMemberType GetNewDataMember() {
			foreach(ChartDataMemberType type in Enum.GetValues(typeof(ChartDataMemberType))) {
				if(!collection.Contains(type))
					return type;
			}
			return ChartDataMemberType.Argument;
		}
		protected override object[] AddItems() {
			base.AddItems();
			DataMember newMember = new DataMember(GetNewDataMember(), string.Empty);
			collection.Add(newMember);
			return new object[] { newMember };
		}
		protected override void RemoveItem(object item) {
			base.RemoveItem(item);
			collection.Remove((DataMember)item);
		}
	}
}
