/*
 * Builds a header that owns a buttons panel and answers that panel's IButtonsPanelOwner queries.
 * The panel is created in the constructor after View is set. Its right-to-left flag comes from the
 * view's control, and is false when the view or control is null. Painting and invalidation go
 * through the view info and both stop when it is missing or disposed. Invalidation redraws only
 * the panel's bounds.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.Text;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraEditors.ButtonsPanelControl;
using CYMENEX.XtraScheduler.Buttons.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class SchedulerButtonsHeader : SchedulerHeader, IButtonsPanelOwner {
		public SchedulerButtonsHeader(BaseHeaderAppearance appearance, SchedulerViewBase view)
			: base(appearance) {
			View = view;
			ButtonsPanel = CreateButtonsPanel();
		}
		public IButtonsPanel ButtonsPanel { get; }
		protected internal SchedulerViewBase View { get; }
		protected SchedulerViewInfoBase ViewInfo { get { return ((SchedulerViewBase)View).ViewInfo; } }
		#region IButtonsPanelOwner Members
		/// <summary>
		/// Fixed owner answers: no images and no button appearance, always enabled, HTML drawing
		/// and glyph skinning allowed, and never selected.
		/// </summary>
		object IButtonsPanelOwner.ButtonBackgroundImages { get { return null; } }
		ButtonsPanelControlAppearance IButtonsPanelOwner.AppearanceButton { get { return null; } }
		bool IButtonsPanelOwner.Enabled { get { return true; } }
		bool IButtonsPanelOwner.AllowHtmlDraw { get { return true; } }
		bool IButtonsPanelOwner.AllowGlyphSkinning { get { return true; } }
		object IButtonsPanelOwner.Images { get { return null; } }
		bool IButtonsPanelOwner.IsSelected { get { return false; } }
		/// <summary>
		/// Called from the constructor, so an override runs before a derived class's constructor
		/// body.
		/// </summary>
		protected internal virtual BaseButtonsPanel CreateButtonsPanel() {
			return new SchedulerBaseButtonsPanelWithState((IButtonsPanelOwner)this, View?.Control?.IsRightToLeft ?? false);
		}
		protected internal virtual XtraEditors.ButtonPanel.BaseButtonsPanelPainter GetPanelPainter() {
			if (ViewInfo?.IsDisposed ?? true)
				return null;
			return ViewInfo.Painter.HeaderTabButtonsPanelPainter;
		}
		CYMENEX.Utils.Drawing.ObjectPainter IButtonsPanelOwner.GetPainter() {
			return GetPanelPainter();
		}
		void IButtonsPanelOwner.Invalidate() {
			if (ViewInfo?.IsDisposed ?? true)
				return;
			if (ButtonsPanel != null && ButtonsPanel.ViewInfo != null)
				ViewInfo.View.Invalidate(ButtonsPanel.ViewInfo.Bounds);
		}
		#endregion
		protected override bool CalcCanHighlightToday(SchedulerViewBase view) {
			return false;
		}
	}
}
