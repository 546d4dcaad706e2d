/*
 * Wraps a PropertyGridControl so the chart designer can edit one selected object. The selection,
 * the service provider, and the custom-descriptor and cell-editor events are all forwarded
 * straight to the inner grid. The constructor makes a color picker the default editor for Color
 * properties. Callers can wrap batch changes in BeginUpdate and EndUpdate, then call
 * UpdateProperties to refresh the rows.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraVerticalGrid;
using CYMENEX.XtraVerticalGrid.Events;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Designer {
	[ToolboxItem(false)]
	public class ChartPropertyGridControl : XtraUserControl {
		IContainer components;
		PropertyGridControl propertyGrid;
		public event CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors {
			add { propertyGrid.CustomPropertyDescriptors += value; }
			remove { propertyGrid.CustomPropertyDescriptors -= value; }
		}
		public event GetCustomRowCellEditEventHandler CustomRecordCellEdit {
			add { propertyGrid.CustomRecordCellEdit += value; }
			remove { propertyGrid.CustomRecordCellEdit -= value; }
		}
		public object SelectedObject {
			get { return propertyGrid.SelectedObject; }
			set { propertyGrid.SelectedObject = value; }
		}
		public IServiceProvider ServiceProvider {
			get { return propertyGrid.ServiceProvider; }
			set { propertyGrid.ServiceProvider = value; }
		}
		public ChartPropertyGridControl() {
			InitializeComponent();
			RepositoryItemColorPickEdit colorEdit = new RepositoryItemColorPickEdit();
			// Color properties use this color picker only because UseDefaultEditorsCollection is
			// switched on next. Without that setting, this registration has no effect.
			propertyGrid.DefaultEditors.Add(typeof(Color), colorEdit);
			propertyGrid.OptionsBehavior.UseDefaultEditorsCollection = true;
		}
		public void UpdateProperties() {
			propertyGrid.UpdateRows();
		}
		public void BeginUpdate() {
			propertyGrid.BeginUpdate();
		}
		public void EndUpdate() {
			propertyGrid.EndUpdate();
		}
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ChartPropertyGridControl));
			this.propertyGrid = new PropertyGridControl();
			((ISupportInitialize)(this.propertyGrid)).BeginInit();
			this.SuspendLayout();
			this.propertyGrid.AutoGenerateRows = true;
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.propertyGrid.FindPanelVisible = true;
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.OptionsBehavior.ResizeRowHeaders = false;
			this.propertyGrid.OptionsFind.ShowClearButton = false;
			this.propertyGrid.OptionsFind.ShowCloseButton = false;
			this.propertyGrid.OptionsFind.ShowFindButton = false;
			this.propertyGrid.OptionsFind.Visibility = FindPanelVisibility.Always;
			this.Controls.Add(this.propertyGrid);
			this.Name = "ChartPropertyGridControl";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)(this.propertyGrid)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
