/*
 * Base progress bar editor that is not a tab stop by default and starts with an edit value of
 * zero. When the Skin look-and-feel style is active, it reports a transparent back color and
 * allows background painting. Its height is fixed at 18 for sizing, and its caption is hidden.
 * Whether it can take focus follows Properties.AllowFocused.
 */
using CYMENEX.LookAndFeel;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.Data.Validation;
using CYMENEX.Drawing;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Accessibility;
namespace CYMENEX.XtraEditors {
	public class ProgressBarBaseControl : BaseEdit {
		public ProgressBarBaseControl() {
			this.TabStop = false;
			// The current and previous edit values both start at zero, so they match before any
			// value is set.
			this.fOldEditValue = this.fEditValue = 0;
			base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			base.SetStyle(ControlStyles.UseTextForAccessibility, WindowsFormsSettings.GetUseTextForAccessibility());
		}
		protected override bool AllowPaintBackground {
			get {
				// Background painting is also allowed whenever the Skin style is active, whatever
				// the base returns.
				return base.AllowPaintBackground || LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin;
			}
		}
		protected bool IsTransparentControl { get { return LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin; } }
		[Description("Gets or sets the control’s background color.")]
		public override Color BackColor {
			get {
				if(!IsTransparentControl)
					return base.BackColor;
				// The setter still stores the color in the base, so it shows again once the style
				// is no longer Skin.
				return Color.Transparent;
			}
			set { base.BackColor = value; }
		}
		protected internal virtual void UpdatePercent() {
			ProgressBarBaseViewInfo info = this.ViewInfo as ProgressBarBaseViewInfo;
			// Without a progress view info there is nothing to recompute.
			if(info == null) return;
			info.UpdateProgressInfo(info.ProgressInfo);
		}
		protected override Size CalcSizeableMaxSize() {
			return new Size(0, 18);
		}
		protected override bool SizeableIsCaptionVisible { get { return false; } }
		protected internal override bool PaintErrorIconBackground(Graphics g, Rectangle bounds) {
			// Base painting is clipped to bounds, and the finally block restores the earlier clip
			// even if painting throws.
			RectangleF clip = g.ClipBounds;
			g.SetClip(bounds);
			bool rendered = false;
			try {
				rendered = base.PaintErrorIconBackground(g, bounds);
			} finally {
				g.SetClip(clip);
			}
			return rendered;
		}
		Size defSize = Size.Empty;
		protected override Size DefaultSize {
			get {
				// Scaled on first read and then cached in defSize.
				if(defSize == Size.Empty) defSize = ScaleSize(new Size(100, 18));
				return defSize;
			}
		}
		[DXCategory("Behavior")]
		[DefaultValue(false)]
		[Description("Gets or sets whether this control can be focused using the TAB key.")]
		public bool TabStop {
			get { return base.TabStop; }
			set {
				base.TabStop = value;
			}
		}
		protected internal void OnAllowFocusedChanged() {
			// Call this after AllowFocused changes so both styles stay in step with it.
			base.SetStyle(ControlStyles.Selectable, this.Properties.AllowFocused);
			base.SetStyle(ControlStyles.UserMouse, this.Properties.AllowFocused);
		}
		protected override void OnEditorKeyDown(KeyEventArgs e) {
			base.OnEditorKeyDown(e);
			// With EnterMoveNextControl set, Enter moves focus like Tab and is marked handled.
			if(e.KeyData == Keys.Enter && this.EnterMoveNextControl) {
				ProcessDialogKey(Keys.Tab);
				e.Handled = true;
			}
		}
	}
}
