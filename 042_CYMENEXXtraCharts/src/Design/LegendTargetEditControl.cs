/*
 * Drop-down control, opened through an IWindowsFormsEditorService, for picking which legend a
 * chart element targets. The list holds one LegendTargetItem per chart legend, preceded by a null
 * entry that stands for the chart's default Legend. ActualLegend maps that null back to
 * chart.Legend. A left click arms closing, so the next selection change records the legend and
 * closes the drop-down. The New button adds a generated legend, selects it and closes at once.
 */
using CYMENEX.XtraCharts;
namespace CYMENEX.XtraCharts.Design {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using CYMENEX.XtraCharts.Native;
	using CYMENEX.XtraEditors;
	using System.Windows.Forms.Design;
	using CYMENEX.Utils.Localization;
	using System.Windows.Forms.Design.Behavior;
	[ToolboxItem(false)]
	public class LegendTargetEditControl : XtraUserControl {
		readonly IWindowsFormsEditorService edSvc;
		readonly Chart chart;
		Legend currentLegend;
		/// <summary>
		/// Set by a left click, so only a mouse-driven selection closes the drop-down; other
		/// selection changes just update currentLegend.
		/// </summary>
		bool shouldClose;
		readonly bool loading;
		System.ComponentModel.IContainer components;
		CYMENEX.XtraEditors.ListBoxControl lbLegends;
		CYMENEX.XtraEditors.SimpleButton btnNewLegend;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Legend ActualLegend { 
			get {
				if(currentLegend == null)
					return chart.Legend;
				else
					return currentLegend;
			}
		}
		LegendTargetEditControl() { 
			InitializeComponent();
		}
		public LegendTargetEditControl(IWindowsFormsEditorService edSvc, Chart chart, Legend currentLegend) : this() {
			this.edSvc = edSvc;
			this.chart = chart;
			this.currentLegend = currentLegend;
			// Suppresses the SelectedIndexChanged handler while the list is filled and the first
			// selection is set, so setup neither overwrites currentLegend nor closes the
			// drop-down.
			loading = true;
			try {
				List<Legend> legends = new List<Legend> { null };
				legends.AddRange(chart.Legends);
				foreach(Legend legend in legends)
					lbLegends.Items.Add(new LegendTargetItem(legend, chart));
				// A new wrapper selects the matching entry because Equals compares the wrapped
				// legend; a null currentLegend selects the default entry.
				lbLegends.SelectedItem = new LegendTargetItem(currentLegend, chart);
			}
			finally {
				loading = false;
			}
		}
		void lbLegends_MouseClick(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Left)
				shouldClose = true;
		}
		void lbLegends_SelectedIndexChanged(object sender, EventArgs e) {
			if(!loading) {
				currentLegend = ((LegendTargetItem)lbLegends.SelectedValue).Legend;
				if(shouldClose) {
					edSvc.CloseDropDown();
				}
			}
		}
		private void btnNewLegend_Click(object sender, EventArgs e) {
			Legend newLegend = new Legend(chart.Legends.GenerateName());
			CommonUtils.AddWithoutChanged(chart.Legends, newLegend);
			currentLegend = newLegend;
			edSvc.CloseDropDown();
		}
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		class LegendTargetItem {
			readonly Legend legend;
			readonly Chart chart;
			public Legend Legend { 
				get {
					return legend;
				}
			}
			public LegendTargetItem(Legend legend, Chart chart) {
				this.legend = legend;
				this.chart = chart;
			}
			public override string ToString() {
				if(legend == null)
					return chart.Legend.Name;
				else
					return legend.Name;
			}
			/// <summary>
			/// Two items are equal when they wrap the same legend reference, including when both
			/// wrap null.
			/// </summary>
			public override bool Equals(object obj) {
				LegendTargetItem item = obj as LegendTargetItem;
				if(item == null)
					return false;
				return item.legend == legend;
			}
			public override int GetHashCode() {
				return base.GetHashCode();
			}
		}
		#region Component Designer generated code
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(LegendTargetEditControl));
			this.lbLegends = new CYMENEX.XtraEditors.ListBoxControl();
			this.btnNewLegend = new CYMENEX.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.lbLegends)).BeginInit();
			this.SuspendLayout();
			//
			//lbLegends
			//
			this.lbLegends.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.lbLegends, "lbLegends");
			this.lbLegends.HotTrackItems = true;
			this.lbLegends.Name = "lbLegends";
			this.lbLegends.SelectedIndexChanged += new System.EventHandler(this.lbLegends_SelectedIndexChanged);
			this.lbLegends.MouseClick += new MouseEventHandler(this.lbLegends_MouseClick);
			//
			//btnNewLegend
			//
			resources.ApplyResources(this.btnNewLegend, "btnNewLegend");
			this.btnNewLegend.Name = "btnNewLegend";
			this.btnNewLegend.Click += new System.EventHandler(this.btnNewLegend_Click);
			//
			//LegendTargetEditControl
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;//Do not set it to EnablePreventFocusChange,it`ll hide showed DropDown after thrown an exception.
			this.Controls.Add(this.lbLegends);
			this.Controls.Add(this.btnNewLegend);
			this.Name = "LegendTargetEditControl";
			((System.ComponentModel.ISupportInitialize)(this.lbLegends)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
