/*
 * Paints a split-container panel with the current skin's control color and draws a horizontal line
 * across its top using the owner's pen. The skin color is looked up on first paint and cached, and
 * a look-and-feel style change clears the cache so the next paint reads the new skin.
 */
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.SyvoRia.Internal {
	public class SpreadsheetSplitGroupPanel : SplitGroupPanel {
		/// <summary>
		/// Color.Empty marks the color as not yet resolved from the skin.
		/// </summary>
		Color panelBackColor = Color.Empty;
		public SpreadsheetSplitGroupPanel(SpreadsheetSplitContainerControl owner) : base(owner) { }
		Color PanelBackColor {
			get {
				if (panelBackColor == Color.Empty)
					panelBackColor = CommonSkins.GetSkin(this.LookAndFeel).Colors[CommonColors.Control];
				return panelBackColor;
			}
		}
		protected override void DrawPanel(GraphicsCache cache, GroupObjectInfoArgs info) {
			Rectangle r = info.Bounds;
			cache.FillRectangle(PanelBackColor, r);
			// The cast holds because the constructor accepts only a
			// SpreadsheetSplitContainerControl owner; the line is drawn at y 0, not at r.Y.
			cache.DrawLine(((SpreadsheetSplitContainerControl)Owner).LinePen, new Point(r.X, 0), new Point(r.Right, 0));
		}
		protected override void OnLookAndFeelStyleChangedCore(object sender) {
			base.OnLookAndFeelStyleChangedCore(sender);
			// Clearing after the base call makes PanelBackColor re-read the skin on the next
			// paint.
			panelBackColor = Color.Empty;
		}
	}
}
