/*
 * Solution tree that hands scrolling to a ScrollBarUtilsAPIHelper and sizes itself for DPI and
 * touch UI. The constructor creates the helper, copies the look-and-feel and skin window color to
 * it, sets the unscaled metrics in InitVariables, then scales them in ScaleTreeView. That order
 * matters because scaling multiplies whatever values are current. The helper is attached once a
 * parent exists and refreshed on resize and mouse wheel. Look-and-feel changes re-sync the helper
 * and the back color. The IDXTreeViewContainer members forward window messages and scrollbar
 * updates to the helper.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Utils.Drawing;
using System.Security.Permissions;
using CYMENEX.Skins;
using CYMENEX.Skins.XtraForm;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.Design {
	[ToolboxItem(false)]
	public class DXSolutionTreeViewScrollable : DXSolutionTreeView, IDXTreeViewContainer {
		/// <summary>
		/// Created in the constructor through the virtual CreateScrollHelper, so an override runs
		/// before any derived constructor body.
		/// </summary>
		protected ScrollBarUtilsAPIHelper ScrollHelper { get; private set; }
		public DXSolutionTreeViewScrollable()
		{
			this.ScrollHelper = this.CreateScrollHelper();
			this.ScrollHelper.LookAndFeel = this.LookAndFeel;
			this.BackColor = CommonSkins.GetSkin(this.LookAndFeel).GetSystemColor(SystemColors.Window);
			this.InitVariables();
            this.ScaleTreeView();
		}
		protected virtual ScrollBarUtilsAPIHelper CreateScrollHelper() {
			return new ScrollBarUtilsAPIHelper();
		}
		/// <summary>
		/// Unscaled base values. ItemHeight and Indent match their DefaultValue attributes.
		/// </summary>
		protected virtual void InitVariables() {
			this.ItemHeight = 20;
			this.Indent = 18;
			this.DefaultExpandCollapseButtonOffset = 0;
			this.DistanceBetweenCheckAndText = 3;
		}

		[DefaultValue(20)]
		public new int ItemHeight {
			get { return base.ItemHeight; }
			set { base.ItemHeight = value; }
		}
		[DefaultValue(18)]
		public new int Indent {
			get { return base.Indent; }
			set { base.Indent = value; }
		}
		/// <summary>
		/// The check box is a square with side ItemHeight, and node images use the same size.
		/// </summary>
		protected override Size DefaultNodeCheckSize {
			get { return new Size(ItemHeight, ItemHeight); }
		}
		protected override Size DefaultNodeImageSize {
			get { return DefaultNodeCheckSize; }
		}
		/// <summary>
		/// The check moves left and the text (below) moves right by the same distance. The gap
		/// therefore grows by twice DistanceBetweenCheckAndText, for example 3 gives 6 pixels at
		/// 100% DPI.
		/// </summary>
		protected override Rectangle CalcCheckBounds(GraphicsCache cache, TreeNode node) {
			Rectangle res = base.CalcCheckBounds(cache, node);
			res.X -= this.DistanceBetweenCheckAndText;
			return res;
		}
		protected override Rectangle CalcTextBounds(GraphicsCache cache, TreeNode node) {
			Rectangle res = base.CalcTextBounds(cache, node);
			res.X += this.DistanceBetweenCheckAndText;
			return res;
		}
		/// <summary>
		/// The helper can only attach once a parent exists. Doing it inside BeginUpdate/EndUpdate
		/// defers repainting until it is done.
		/// </summary>
		protected override void OnParentChanged(EventArgs e) {
			this.BeginUpdate();
			try {
				base.OnParentChanged(e);
				if(this.Parent != null) this.ScrollHelper.Init(this, this.Parent);
			} finally {
				this.EndUpdate();
			}
		}
		/// <summary>
		/// Overridden with an empty body, so the base handling does not run here.
		/// </summary>
		protected override void OnContainerChangingCore() {

		}
		/// <summary>
		/// Resizing and wheel scrolling change the visible range, so the helper's scrollbars are
		/// refreshed after the base handling.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);
			this.ScrollHelper.UpdateScrollBars();
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			this.ScrollHelper.UpdateScrollBars();
		}
		protected override void OnLookAndFeelStyleChanged(object sender, EventArgs e) {
			base.OnLookAndFeelStyleChanged(sender, e);
			this.ScrollHelper.LookAndFeel = this.LookAndFeel;
			this.BackColor = CommonSkins.GetSkin(this.LookAndFeel).GetSystemColor(SystemColors.Window);
		}


		void IDXTreeViewContainer.OnWndProc(ref Message msg) {
			this.ScrollHelper.WndProc(ref msg);
		}
		void IDXTreeViewContainer.UpdateScrollBars() {
			this.ScrollHelper.UpdateScrollBars();
		}

		/// <summary>
		/// Set in InitVariables and then scaled. Both CalcCheckBounds and CalcTextBounds read it.
		/// </summary>
		protected virtual int DistanceBetweenCheckAndText { get; set; }

        public static class DpiCalculator
        {
            public const Int32 DefaultTouchUIFactor = 2;
            /// <summary>
            /// In touch UI, the value is first multiplied by touchUIFactor and rounded, then
            /// multiplied by the DPI factor and rounded. Example: 20 in touch UI with factor 2 at
            /// DPI 1.5 gives 40 then 60. Math.Round rounds halves to even, so 3 at DPI 1.5 gives
            /// 4.5, which becomes 4.
            /// </summary>
            public static Int32 AdjustValue(Int32 value, bool isTouchUI, Single dpiScaleFactor, Double touchUIFactor = DefaultTouchUIFactor)
            {
                return (Int32)Math.Round((isTouchUI ? (Int32)Math.Round(value * touchUIFactor) : value) * dpiScaleFactor);
            }
            public static Size AdjustSize(Size size, bool isTouchUI, Single dpiScaleFactor, Double touchUIFactor = DefaultTouchUIFactor)
            {
                return new Size(AdjustValue(size.Width, isTouchUI, dpiScaleFactor, touchUIFactor), AdjustValue(size.Height, isTouchUI, dpiScaleFactor, touchUIFactor));
            }
        }

        /// <summary>
        /// Each call multiplies the current values, so calling it a second time would compound the
        /// scaling.
        /// </summary>
        protected virtual void ScaleTreeView()
        {
            // Touch UI is on when either the control's look-and-feel or the global setting enables
            // it. The scale factor comes from the look-and-feel only when its own touch UI is on.
            bool isTouchUI = this.LookAndFeel.GetTouchUI() || WindowsFormsSettings.TouchUIMode == CYMENEX.LookAndFeel.TouchUIMode.True;
            Single touchScaleFactor = this.LookAndFeel.GetTouchUI() ?
                this.LookAndFeel.GetTouchScaleFactor() : WindowsFormsSettings.TouchScaleFactor;
            // The offset is set to 4 before scaling so it is scaled like the others. Example:
            // factor 2 at DPI 1.0 gives 8.
            if (isTouchUI)
                DefaultExpandCollapseButtonOffset = 4;
            ItemHeight = DpiCalculator.AdjustValue(ItemHeight, isTouchUI, DpiProvider.Default.DpiScaleFactor, touchScaleFactor);
            Indent = DpiCalculator.AdjustValue(Indent, isTouchUI, DpiProvider.Default.DpiScaleFactor, touchScaleFactor);
            DefaultExpandCollapseButtonOffset = DpiCalculator.AdjustValue(DefaultExpandCollapseButtonOffset, isTouchUI, DpiProvider.Default.DpiScaleFactor, touchScaleFactor);
            DistanceBetweenCheckAndText = DpiCalculator.AdjustValue(DistanceBetweenCheckAndText, isTouchUI, DpiProvider.Default.DpiScaleFactor, touchScaleFactor);
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization because the value is
        /// computed in code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override int DefaultExpandCollapseButtonOffset {
			get { return base.DefaultExpandCollapseButtonOffset; }
			set { base.DefaultExpandCollapseButtonOffset = value; }
		}
	}
}
