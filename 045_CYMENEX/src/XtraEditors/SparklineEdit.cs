/*
 * A sparkline editor control whose edit value is a numeric series. Data is a typed view over
 * EditValue. Every EditValue change is forwarded to a BindingListListener, which is built with
 * this control's SourceChanged and UpdateView methods. The minimum size is 40 by 20 before
 * ScaleSize is applied, and the maximum size is Size.Empty.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Props;
using CYMENEX.Drawing.Sparkline.Core;
using CYMENEX.XtraEditors.Sparkline;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Native;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.ToolboxIcons;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Registrator;
namespace CYMENEX.XtraEditors {
    #region SparklineEdit
    [DXToolboxItem(false), Description("Visualizes your data as a simple line, area, bar or win-loss chart."), ToolboxTabName("DX.24.1: Data & Analytics")]
	[SmartTagAction(typeof(SparklineActions), "Data", "Data", SmartTagActionType.OncePerVerb)]
    [Designer("CYMENEX.XtraEditors.Design.SparklineEditDesigner, CYMENEX.XtraEditors.Design", "System.ComponentModel.Design.IDesigner, System, Version=4.0.0.0, Culture=neutral")]
    [ToolboxBitmap(typeof(ToolboxIconsRootNS), "SparklineEdit.bmp")]
    public partial class SparklineEdit : BaseEdit {
		static Size defaultMinSize = new Size(40, 20);
		/// <summary>
		/// One listener per control, created in the constructor and reused for every edit value
		/// change.
		/// </summary>
		readonly BindingListListener listener;
		public SparklineEdit() {
			this.listener = new BindingListListener(SourceChanged, UpdateView);
		}
		[Browsable(false)]
		public override string EditorTypeName { get { return "SparklineEdit"; } }
		[DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), SmartTagSearchNestedProperties, Description("Provides access to the editor-specific properties of the SparklineEdit control.")]
        public new RepositoryItemSparklineEdit Properties { get { return base.Properties as RepositoryItemSparklineEdit; } }
		[DefaultValue(null), DXCategory("Data"), Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Gets or sets data provided for the SparklineEdit control.")]
		public double[] Data {
			// The as cast yields null when EditValue is null or holds anything other than a double
			// array, such as a list assigned through EditValue directly.
			get { return EditValue as double[]; }
			set { EditValue = value; }
		}
        protected override Size CalcSizeableMinSize() { return ScaleSize(defaultMinSize); }
		protected override Size CalcSizeableMaxSize() { return Size.Empty; }
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			// Passes the raw EditValue rather than Data, so a source that is not a double array
			// still reaches the listener.
			listener.SourceChanged(EditValue);
		}
    }
    #endregion SparklineEdit
}
