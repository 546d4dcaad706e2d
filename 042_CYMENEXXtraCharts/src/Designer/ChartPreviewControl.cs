/*
 * Hosts the chart preview in the designer and catches the Delete key, raising HotKeyPressed
 * instead of passing the key on. Layout and text are applied from localized resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CYMENEX.XtraEditors;
using CYMENEX.XtraCharts;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
	[ToolboxItem(false)]
	public class ChartPreviewControl : XtraUserControl {
		IContainer components;
		#region Events
		internal event HotKeyPressedEventHandler HotKeyPressed;
		#endregion
		public ChartPreviewControl() {
			InitializeComponent();
		}
		#region ProcessCmdKey
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if(keyData == Keys.Delete) {
				if(HotKeyPressed != null) {
					HotKeyPressed(this, new HotKeyPressedEventArgs(keyData));
				}
				// Returning true marks Delete as handled even when no handler is attached, so
				// neither child controls nor the parent form receive it.
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(ChartPreviewControl));
			this.SuspendLayout();
			this.Name = "ChartPreviewControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
