/*
 * Paints a popup tool window's skinned background, then its borders, using a skin element chosen
 * from the look-and-feel. ToolWindowPainter picks the common group-panel element unless the window
 * asks for skin padding, in which case it keeps the base search-panel element.
 */
using CYMENEX.Skins;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Win {
	#region ToolWindowPainter
	public abstract class ToolWindowPainterBase {
		readonly ISupportLookAndFeel lookAndFeel;
		readonly BasePopupToolWindow owner;
		protected ToolWindowPainterBase(BasePopupToolWindow owner, ISupportLookAndFeel lookAndFeel) {
			this.owner = owner;
			this.lookAndFeel = lookAndFeel;
		}
		/// <summary>
		/// Wraps the paint Graphics in a GraphicsCache that is disposed when the drawing finishes.
		/// </summary>
		public virtual void Draw(PaintEventArgs e) {
			using(GraphicsCache cache = new GraphicsCache(e)) {
				Draw(cache);
			}
		}
		public virtual void Draw(GraphicsCache cache) {
			DrawBackground(cache);
			DrawBorders(cache);
		}
		protected virtual void DrawBackground(GraphicsCache cache) {
			SkinElementInfo b = new SkinElementInfo(GetBackgroundElement(), Bounds);
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, b);
		}
		protected virtual void DrawBorders(GraphicsCache cache) {
		}
		protected internal SkinElement GetBackgroundElement() {
			// Returns null when no look-and-feel or skin provider is available, so subclasses
			// never see a null provider.
			return SkinProvider == null ? null : GetBackgroundElementCore();
		}
		protected virtual SkinElement GetBackgroundElementCore() {
			return PdfViewerSkins.GetSkin(SkinProvider)[PdfViewerSkins.SearchPanel];
		}
		/// <summary>
		/// Covers the whole window from its own origin, in client coordinates.
		/// </summary>
		protected internal Rectangle Bounds { get { return new Rectangle(Point.Empty, ToolWindow.Size); } }
		protected ISkinProvider SkinProvider { get { return LookAndFeel?.LookAndFeel; } }
		protected ISupportLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		protected BasePopupToolWindow ToolWindow { get { return owner; } }
	}
	public class ToolWindowPainter : ToolWindowPainterBase {
		public ToolWindowPainter(BasePopupToolWindow toolWindow, ISupportLookAndFeel lookAndFeel) : base(toolWindow, lookAndFeel) {
		}
		protected override SkinElement GetBackgroundElementCore() {
			return ToolWindow.ShouldUseSkinPadding ? base.GetBackgroundElementCore() : CommonSkins.GetSkin(SkinProvider)[CommonSkins.SkinGroupPanel];
		}
	}
	#endregion
}
