/*
 * Supplies the look-and-feel painters for the two spreadsheet views, normal view and page-break
 * preview. Each concrete painter acts as a small factory for its style's sub-painters: page
 * selection, headers, frozen-panes separator, comments and group items. Two abstract bases give
 * default colors from system colors, chosen by whether the host control is enabled. Only the skin
 * painters replace those colors with colors taken from the current LookAndFeel skin and pass
 * LookAndFeel on to their sub-painters. Within each style, the normal-view and preview painters
 * build the same sub-painters and differ only in the view type they accept.
 */
namespace CYMENEX.SyvoRia.Drawing {
	using System.Drawing;

	#region NormalViewPainter
	/// <summary>
	/// Base for normal-view painters; its default colors switch on Control.Enabled, so they are
	/// read again on each call rather than fixed at construction.
	/// </summary>
	public abstract class NormalViewPainter : SpreadsheetViewPainter {
		protected NormalViewPainter(NormalView view) : base(view) { }
		/// <summary>
		/// Returns Color.Empty, the unset color value; among the painters here only the two skin
		/// painters return an actual gridline color.
		/// </summary>
		protected internal override Color GetDefaultGridlineColor() { return Color.Empty; }
		/// <summary>
		/// Enabled controls draw text in WindowText, and disabled ones in GrayText, so cell text
		/// dims with the control.
		/// </summary>
		protected internal override Color GetDefaultForeColor() { return Control.Enabled ? SystemColors.WindowText : SystemColors.GrayText; }
		/// <summary>
		/// Enabled controls use the window background and disabled ones the control face; with
		/// Enabled false the pair is GrayText text on a SystemColors.Control background.
		/// </summary>
		protected internal override Color GetDefaultBackColor() { return Control.Enabled ? SystemColors.Window : SystemColors.Control; }
	}
	#endregion
	#region PageBreakPreviewPainter
	/// <summary>
	/// Same color defaults as NormalViewPainter, but the constructor takes a PageBreakPreview, so
	/// each style's preview painter can only be built for that view.
	/// </summary>
	public abstract class PageBreakPreviewPainter : SpreadsheetViewPainter {
		protected PageBreakPreviewPainter(PageBreakPreview view) : base(view) { }
		protected internal override Color GetDefaultGridlineColor() { return Color.Empty; }
		protected internal override Color GetDefaultForeColor() { return Control.Enabled ? SystemColors.WindowText : SystemColors.GrayText; }
		protected internal override Color GetDefaultBackColor() { return Control.Enabled ? SystemColors.Window : SystemColors.Control; }
	}
	#endregion
	#region Flat
	#region NormalViewFlatPainter
	/// <summary>
	/// Flat style for normal view; all five sub-painters are the flat variants.
	/// </summary>
	public class NormalViewFlatPainter : NormalViewPainter {
		public NormalViewFlatPainter(NormalView view) : base(view) { }
		/// <summary>
		/// The selection painter is built over the graphics cache passed by the caller, not over
		/// the control, so each call yields a painter tied to that cache.
		/// </summary>
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionFlatPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			// Initialize is called before the painter is returned, so callers receive a header
			// painter that is ready to use.
			SpreadsheetHeaderFlatPainter result = new SpreadsheetHeaderFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			// Like the header painter, the separator painter is initialized here before it is
			// handed out.
			FrozenPanesSeparatorFlatPainter result = new FrozenPanesSeparatorFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			// Comment and group-items painters are returned straight from their constructors,
			// without an Initialize call.
			return new SpreadsheetCommentFlatPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsFlatPainter(Control);
		}
	}
	#endregion
	#region PageBreakPreviewFlatPainter
	/// <summary>
	/// Flat style for page-break preview, building the same flat sub-painters as
	/// NormalViewFlatPainter.
	/// </summary>
	public class PageBreakPreviewFlatPainter : PageBreakPreviewPainter {
		public PageBreakPreviewFlatPainter(PageBreakPreview view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionFlatPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			// The same initialize-before-return order as the other header painters applies here.
			SpreadsheetHeaderFlatPainter result = new SpreadsheetHeaderFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorFlatPainter result = new FrozenPanesSeparatorFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentFlatPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsFlatPainter(Control);
		}
	}
	#endregion
	#endregion
	#region UltraFlat
	#region NormalViewUltraFlatPainter
	/// <summary>
	/// UltraFlat style for normal view; each sub-painter is the UltraFlat variant, with the same
	/// Initialize calls on header and separator painters.
	/// </summary>
	public class NormalViewUltraFlatPainter : NormalViewPainter {
		public NormalViewUltraFlatPainter(NormalView view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			// Built over the caller's graphics cache, as in the other styles.
			return new PageSpreadsheetSelectionUltraFlatPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderUltraFlatPainter result = new SpreadsheetHeaderUltraFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorUltraFlatPainter result = new FrozenPanesSeparatorUltraFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentUltraFlatPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsUltraFlatPainter(Control);
		}
	}
	#endregion
	#region PageBreakPreviewUltraFlatPainter
	/// <summary>
	/// UltraFlat style for page-break preview, mirroring NormalViewUltraFlatPainter.
	/// </summary>
	public class PageBreakPreviewUltraFlatPainter : PageBreakPreviewPainter {
		public PageBreakPreviewUltraFlatPainter(PageBreakPreview view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionUltraFlatPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderUltraFlatPainter result = new SpreadsheetHeaderUltraFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorUltraFlatPainter result = new FrozenPanesSeparatorUltraFlatPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentUltraFlatPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsUltraFlatPainter(Control);
		}
	}
	#endregion
	#endregion
	#region Style3D
	#region NormalViewStyle3DPainter
	/// <summary>
	/// Style3D style for normal view; colors come from the base, and the sub-painters are the
	/// Style3D variants.
	/// </summary>
	public class NormalViewStyle3DPainter : NormalViewPainter {
		public NormalViewStyle3DPainter(NormalView view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			// The Style3D selection painter takes only the cache, with no further setup.
			return new PageSpreadsheetSelectionStyle3DPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderStyle3DPainter result = new SpreadsheetHeaderStyle3DPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorStyle3DPainter result = new FrozenPanesSeparatorStyle3DPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentStyle3DPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsStyle3DPainter(Control);
		}
	}
	#endregion
	#region PageBreakPreviewStyle3DPainter
	/// <summary>
	/// Style3D style for page-break preview, mirroring NormalViewStyle3DPainter.
	/// </summary>
	public class PageBreakPreviewStyle3DPainter : PageBreakPreviewPainter {
		public PageBreakPreviewStyle3DPainter(PageBreakPreview view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionStyle3DPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderStyle3DPainter result = new SpreadsheetHeaderStyle3DPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorStyle3DPainter result = new FrozenPanesSeparatorStyle3DPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentStyle3DPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsStyle3DPainter(Control);
		}
	}
	#endregion
	#endregion
	#region Office2003
	#region NormalViewOffice2003Painter
	/// <summary>
	/// Office2003 style for normal view, using the Office2003 variant of each sub-painter.
	/// </summary>
	public class NormalViewOffice2003Painter : NormalViewPainter {
		public NormalViewOffice2003Painter(NormalView view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionOffice2003Painter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			// The Office2003 header painter is initialized before use, like the header painters of
			// the other styles.
			SpreadsheetHeaderOffice2003Painter result = new SpreadsheetHeaderOffice2003Painter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorOffice2003Painter result = new FrozenPanesSeparatorOffice2003Painter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentOffice2003Painter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsOffice2003Painter(Control);
		}
	}
	#endregion
	#region PageBreakPreviewOffice2003Painter
	/// <summary>
	/// Office2003 style for page-break preview, mirroring NormalViewOffice2003Painter.
	/// </summary>
	public class PageBreakPreviewOffice2003Painter : PageBreakPreviewPainter {
		public PageBreakPreviewOffice2003Painter(PageBreakPreview view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionOffice2003Painter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderOffice2003Painter result = new SpreadsheetHeaderOffice2003Painter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorOffice2003Painter result = new FrozenPanesSeparatorOffice2003Painter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentOffice2003Painter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsOffice2003Painter(Control);
		}
	}
	#endregion
	#endregion
	#region WindowsXP
	#region NormalViewWindowsXPPainter
	/// <summary>
	/// WindowsXP style for normal view, using the WindowsXP variant of each sub-painter.
	/// </summary>
	public class NormalViewWindowsXPPainter : NormalViewPainter {
		public NormalViewWindowsXPPainter(NormalView view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionWindowsXPPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderWindowsXPPainter result = new SpreadsheetHeaderWindowsXPPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			// The WindowsXP separator painter is initialized before it is returned.
			FrozenPanesSeparatorWindowsXPPainter result = new FrozenPanesSeparatorWindowsXPPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentWindowsXPPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsWindowsXPPainter(Control);
		}
	}
	#endregion
	#region PageBreakPreviewWindowsXPPainter
	/// <summary>
	/// WindowsXP style for page-break preview, mirroring NormalViewWindowsXPPainter.
	/// </summary>
	public class PageBreakPreviewWindowsXPPainter : PageBreakPreviewPainter {
		public PageBreakPreviewWindowsXPPainter(PageBreakPreview view) : base(view) { }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			return new PageSpreadsheetSelectionWindowsXPPainter(cache);
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderWindowsXPPainter result = new SpreadsheetHeaderWindowsXPPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorWindowsXPPainter result = new FrozenPanesSeparatorWindowsXPPainter(Control);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentWindowsXPPainter(Control);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsWindowsXPPainter(Control);
		}
	}
	#endregion
	#endregion
	#region Skin
	#region NormalViewSkinPainter
	/// <summary>
	/// Skin style for normal view; it is the only normal-view painter here that overrides the three
	/// default colors, and every sub-painter it creates also receives LookAndFeel.
	/// </summary>
	public class NormalViewSkinPainter : NormalViewPainter {
		public NormalViewSkinPainter(NormalView view) : base(view) { }
		/// <summary>
		/// Uses the back color of the grid skin's grid-line element as the default gridline color.
		/// </summary>
		protected internal override Color GetDefaultGridlineColor() { return CYMENEX.Skins.GridSkins.GetSkin(LookAndFeel)[CYMENEX.Skins.GridSkins.SkinGridLine].Color.GetBackColor(); }
		/// <summary>
		/// When enabled, WindowText is looked up through the grid skin that owns the grid-line
		/// element, so the skin can remap it; when disabled, the common skin's DisabledText color
		/// is used.
		/// </summary>
		protected internal override Color GetDefaultForeColor() { return Control.Enabled ? CYMENEX.Skins.GridSkins.GetSkin(LookAndFeel)[CYMENEX.Skins.GridSkins.SkinGridLine].Color.Owner.GetSystemColor(SystemColors.WindowText) : CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).Colors[CYMENEX.Skins.CommonColors.DisabledText]; }
		/// <summary>
		/// Follows the same pattern as the fore color: the skin-mapped Window color when enabled,
		/// the common skin's DisabledControl color when disabled.
		/// </summary>
		protected internal override Color GetDefaultBackColor() { return Control.Enabled ? CYMENEX.Skins.GridSkins.GetSkin(LookAndFeel)[CYMENEX.Skins.GridSkins.SkinGridLine].Color.Owner.GetSystemColor(SystemColors.Window) : CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).Colors[CYMENEX.Skins.CommonColors.DisabledControl]; }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			// Unlike the other styles, the skin selection painter also needs the document's layout
			// unit converter and the view's zoom factor, both read when the painter is created.
			PageSpreadsheetSelectionSkinPainter result = new PageSpreadsheetSelectionSkinPainter(cache, LookAndFeel);
			result.Initialize(DocumentModel.LayoutUnitConverter, View.ZoomFactor);
			return result;
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			// The header painter receives LookAndFeel so it can draw from the skin, and it is
			// initialized before return.
			SpreadsheetHeaderSkinPainter result = new SpreadsheetHeaderSkinPainter(Control, LookAndFeel);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorSkinPainter result = new FrozenPanesSeparatorSkinPainter(Control, LookAndFeel);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			// The comment and group-items painters take LookAndFeel but, like the other styles,
			// get no Initialize call.
			return new SpreadsheetCommentSkinPainter(Control, LookAndFeel);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsSkinPainter(Control, LookAndFeel);
		}
	}
	#endregion
	#region PageBreakPreviewSkinPainter
	/// <summary>
	/// Skin style for page-break preview; its color overrides and sub-painters match
	/// NormalViewSkinPainter.
	/// </summary>
	public class PageBreakPreviewSkinPainter : PageBreakPreviewPainter {
		public PageBreakPreviewSkinPainter(PageBreakPreview view) : base(view) { }
		protected internal override Color GetDefaultGridlineColor() { return CYMENEX.Skins.GridSkins.GetSkin(LookAndFeel)[CYMENEX.Skins.GridSkins.SkinGridLine].Color.GetBackColor(); }
		protected internal override Color GetDefaultForeColor() { return Control.Enabled ? CYMENEX.Skins.GridSkins.GetSkin(LookAndFeel)[CYMENEX.Skins.GridSkins.SkinGridLine].Color.Owner.GetSystemColor(SystemColors.WindowText) : CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).Colors[CYMENEX.Skins.CommonColors.DisabledText]; }
		protected internal override Color GetDefaultBackColor() { return Control.Enabled ? CYMENEX.Skins.GridSkins.GetSkin(LookAndFeel)[CYMENEX.Skins.GridSkins.SkinGridLine].Color.Owner.GetSystemColor(SystemColors.Window) : CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).Colors[CYMENEX.Skins.CommonColors.DisabledControl]; }
		protected internal override PageSpreadsheetSelectionPainter CreatePageSelectionPainter(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			// The selection painter is built for the preview with the same unit converter and zoom
			// setup as the normal-view skin painter.
			PageSpreadsheetSelectionSkinPainter result = new PageSpreadsheetSelectionSkinPainter(cache, LookAndFeel);
			result.Initialize(DocumentModel.LayoutUnitConverter, View.ZoomFactor);
			return result;
		}
		protected internal override SpreadsheetHeaderPainter CreateHeaderPainter() {
			SpreadsheetHeaderSkinPainter result = new SpreadsheetHeaderSkinPainter(Control, LookAndFeel);
			result.Initialize();
			return result;
		}
		protected internal override FrozenPanesSeparatorPainter CreateFrozenPanesSeparatorPainter() {
			FrozenPanesSeparatorSkinPainter result = new FrozenPanesSeparatorSkinPainter(Control, LookAndFeel);
			result.Initialize();
			return result;
		}
		protected internal override SpreadsheetCommentPainter CreateCommentPainter() {
			return new SpreadsheetCommentSkinPainter(Control, LookAndFeel);
		}
		protected internal override SpreadsheetGroupItemsPainter CreateGroupPainter() {
			return new SpreadsheetGroupItemsSkinPainter(Control, LookAndFeel);
		}
	}
	#endregion
	#endregion
}
