/*
 * Lays out, hit-tests and sets up drawing for one resource tab header that holds a buttons panel.
 * The content layout calculator measures text and buttons into a
 * SchedulerHeaderTabPreliminaryLayoutResult. CalcLayout then narrows the tab to that measured
 * width before the base layout runs. The calculator's own CalcLayout places the text and the
 * buttons panel inside the content bounds. Options supply the fixed height and image settings
 * copied into the preliminary result, while IsFirst picks the skin element and IsSelected feeds
 * the image index.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Native;

#region XtraScheduler.SchedulerHeaderTab
namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerHeaderTab
	public class SchedulerHeaderTab : SchedulerButtonsHeader {
		SchedulerResourceHeaderOptions options;
		public SchedulerHeaderTab(BaseHeaderAppearance appearance, SchedulerResourceHeaderOptions options, SchedulerViewBase view) : base(appearance, view) {
			this.options = options;
		}
		SchedulerResourceHeaderOptions Options { get { return options; } }
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.ResourceHeader; } }
		internal bool IsFirst { get; set; }
		internal bool IsSelected { get; set; }
		/// <summary>
		/// Returns nextHitInfo untouched when the base finds no hit on this header. Otherwise a
		/// point over a panel button becomes a ResourceHeaderButton hit chained to the header's own
		/// hit info.
		/// </summary>
		public override SchedulerHitInfo CalculateHitInfo(Point pt, SchedulerHitInfo nextHitInfo) {
			SchedulerHitInfo baseHitInfo = base.CalculateHitInfo(pt, nextHitInfo);
			if (baseHitInfo == nextHitInfo)
				return nextHitInfo;
			BaseButtonInfo info = ButtonsPanel.ViewInfo.CalcHitInfo(pt);
			if (info != null)
				return new SchedulerHitInfo((SelectableIntervalViewInfo)(info.Button as SchedulerButton).ButtonInfo, SchedulerHitTest.ResourceHeaderButton, baseHitInfo); 
			return baseHitInfo;
		}
		/// <summary>
		/// Both arguments are checked first, so a null cache or result throws before Bounds
		/// changes.
		/// </summary>
		public override void CalcLayout(GraphicsCache cache, SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
			if (cache == null)
				Exceptions.ThrowArgumentException("cache", cache);
			if (preliminaryResult == null)
				Exceptions.ThrowArgumentException("preliminaryResult", preliminaryResult);
			// The cast assumes the result came from CreatePreliminaryLayoutResultObject below; any
			// other result type throws an InvalidCastException.
			SchedulerHeaderTabPreliminaryLayoutResult result = (SchedulerHeaderTabPreliminaryLayoutResult)preliminaryResult;
			SchedulerHeaderPainter painter = result.Painter;
			Point location = Bounds.Location;
			// Buttons 20 + text 60 + borders 2 + 2 + separator 1 + paddings 4 + 4 give 93.
			int minimumWidth = result.ButtonsSize.Width + result.TextSize.Width + GetLeftBorderWidth(painter) + GetRightBorderWidth(painter) + 
				GetFullSeparatorWidth(painter) + result.ContentLeftPadding + result.ContentRightPadding;
			// The tab only shrinks to its content and never grows: with Bounds.Width 80 the 93
			// above becomes 80.
			minimumWidth = Math.Min(minimumWidth, Bounds.Width);
			// The rectangle goes through the painter's coordinate converter, so the width is
			// applied along the converter's orientation rather than always horizontally.
			Bounds = painter.CoordConverter.Transform(Bounds, new Rectangle(location, new Size(minimumWidth, Bounds.Height)));
			base.CalcLayout(cache, result);
		}
		internal Color GetForeColor() {
			return Appearance.HeaderCaption.ForeColor;
		}
		protected internal override SchedulerHeaderPreliminaryLayoutResult CreatePreliminaryLayoutResultObject() {
			return new SchedulerHeaderTabPreliminaryLayoutResult();
		}
		protected override void InitializeHeaderImage() {
		}
		public override void AssignAppearance(BaseHeaderAppearance appearance) {
			Appearance = appearance;
		}
		/// <summary>
		/// Gives the chrome-only width: borders, separator and paddings, without text or buttons.
		/// CalcDesiredWidth adds those two on top.
		/// </summary>
		internal int CalcMinimumWidth(GraphicsCache cache, SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
			if (cache == null)
				Exceptions.ThrowArgumentException("cache", cache);
			if (preliminaryResult == null)
				Exceptions.ThrowArgumentException("preliminaryResult", preliminaryResult);
			SchedulerHeaderPainter painter = preliminaryResult.Painter;
			return GetLeftBorderWidth(painter) + GetRightBorderWidth(painter) + GetFullSeparatorWidth(painter) + 
				preliminaryResult.ContentLeftPadding + preliminaryResult.ContentRightPadding;
		}
		/// <summary>
		/// Adds the same terms CalcLayout adds, but without clamping to Bounds.Width.
		/// </summary>
		internal int CalcDesiredWidth(GraphicsCache cache, SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
			if (cache == null)
				Exceptions.ThrowArgumentException("cache", cache);
			if (preliminaryResult == null)
				Exceptions.ThrowArgumentException("preliminaryResult", preliminaryResult);
			SchedulerHeaderTabPreliminaryLayoutResult result = (SchedulerHeaderTabPreliminaryLayoutResult)preliminaryResult;
			SchedulerHeaderPainter painter = result.Painter;
			return result.ButtonsSize.Width + result.TextSize.Width + GetLeftBorderWidth(painter) + GetRightBorderWidth(painter) + 
				GetFullSeparatorWidth(painter) + result.ContentLeftPadding + result.ContentRightPadding;
		}
		/// <summary>
		/// The tab-specific calculator that positions the buttons panel is used only when there is
		/// no Image; a tab with an image falls back to the base calculator.
		/// </summary>
		protected internal override SchedulerHeaderContentLayoutCalculator CreateContentLayoutCalculator(SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
			if (Image == null)
				return new SchedulerHeaderTabContentLayoutCalculator(this, preliminaryResult);
			else
				return base.CreateContentLayoutCalculator(preliminaryResult);
		}
		protected internal override string CalcActualSkinElementName(bool hideSelection) {
			if (IsFirst)
				return SchedulerSkins.SkinTabHeaderFirst;
			else
				return SchedulerSkins.SkinTabHeader;
		}
		protected internal override void CalculateIntermediateParameters(SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
			base.CalculateIntermediateParameters(preliminaryResult);
			preliminaryResult.FixedHeaderHeight = Options.Height;
			preliminaryResult.FixedImageSize = Options.ImageSize;
			preliminaryResult.ImageAlign = Options.ImageAlign;
			preliminaryResult.ImageSizeMode = Options.ImageSizeMode;
			preliminaryResult.RotateCaption = Options.RotateCaption;
		}
		/// <summary>
		/// Cache is set only while the custom draw event runs, and the finally block clears it even
		/// when a handler throws. The event is raised only when a provider is given.
		/// </summary>
		protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
			this.Cache = cache;
			try {
				SchedulerControl control = customDrawProvider as SchedulerControl;
				CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(this, Bounds, defaultDrawDelegate, null, Appearance?.HeaderCaption, control?.LookAndFeel, control?.HtmlImages);
				if (customDrawProvider != null)
					customDrawProvider.RaiseCustomDrawTabHeader(e);
				return e.Handled;
			}
			finally {
				this.Cache = null;
			}
		}
		protected override void CalculateHeaderAppearances(SchedulerHeaderPainter painter) {
			SetAppearanceParameters(painter, Appearance.HeaderCaption, SchedulerSkins.SkinTabHeader);
		}
		protected override SchedulerHeader CreateCloneInstance() {
			return new SchedulerHeaderTab(Appearance, Options, View);
		}
		/// <summary>
		/// Selected wins over hot-tracked: 2 for selected, 1 for hot-tracked, 0 otherwise.
		/// </summary>
		protected internal virtual int CalculateImageIndex() {
			if (IsSelected)
				return 2;
			if (HotTrackedInternal)
				return 1;
			return 0;
		}
		protected internal override bool AllowHotTrack { get { return true; } }
	}
	#endregion

	#region SchedulerHeaderTabContentLayoutCalculator
	public class SchedulerHeaderTabContentLayoutCalculator : SchedulerHeaderContentLayoutCalculator {
		public SchedulerHeaderTabContentLayoutCalculator(SchedulerHeader header, SchedulerHeaderPreliminaryLayoutResult preliminaryResult)
			: base(header, preliminaryResult) {
			TabPainter = (ISchedulerHeaderTabPainter)PreliminaryResult.Painter;
		}
		SchedulerCoordConverter CoordConverter { get { return PreliminaryResult.Painter.CoordConverter; } }
		ISchedulerHeaderTabPainter TabPainter { get; }
		SchedulerHeaderTabPreliminaryLayoutResult TabPreliminaryResult { get { return (SchedulerHeaderTabPreliminaryLayoutResult)PreliminaryResult; } }
		SchedulerHeaderTab TabHeader { get { return (SchedulerHeaderTab)Header; } }
		/// <summary>
		/// Text width is what is left after the buttons' minimum width. Example: content width 100
		/// and buttons 20 leave 80. With offset 4 and interval 3, the text is measured at width 87,
		/// and an ideal width of 50 yields min(84, 49) = 49.
		/// </summary>
		public override void CalcPreliminaryLayout(GraphicsCache cache) {
			int availableOutputTextWidth = CalculatePreliminaryContentWidth(TabPreliminaryResult);
			SchedulerHeaderTab TabHeader = Header as SchedulerHeaderTab;
			Size buttonsMinSize = TabHeader.ButtonsPanel.ViewInfo.CalcMinSize(cache);
			SchedulerTabHeaderButtonSkinPainter btnTabHeaderPainter = TabHeader.GetPanelPainter().GetButtonPainter() as SchedulerTabHeaderButtonSkinPainter;
			CloseResourceSchedulerButton closeButton = TabHeader.ButtonsPanel.Buttons.FindFirst(b => b is CloseResourceSchedulerButton) as CloseResourceSchedulerButton;
			// The horizontal offset applies only when the button painter is a tab skin painter and
			// a close button exists; otherwise it is 0.
			int buttonHorzOffset = btnTabHeaderPainter != null && closeButton != null ? btnTabHeaderPainter.GetButtonHorizontalOffset(closeButton) : 0;
			// The text-to-button gap is 0 when there are no buttons or no tab skin painter.
			int buttonTextInterval = !buttonsMinSize.IsEmpty ? btnTabHeaderPainter?.GetTextButtonDistance() ?? 0 : 0;
			availableOutputTextWidth -= buttonsMinSize.Width;
			// A FixedHeaderHeight of 0 means the height follows the measured text. The header is
			// then at least as tall as the buttons.
			if (TabPreliminaryResult.FixedHeaderHeight == 0) {
				Size idealTextSize = CalculateUnclippedOutputTextSize(cache, new Size(availableOutputTextWidth + buttonHorzOffset + buttonTextInterval, int.MaxValue));
				int requiredContentHeight = idealTextSize.Height;
				int minimalHeaderHeight = CalculateHeaderHeight(requiredContentHeight, PreliminaryResult.Painter, TabPreliminaryResult);
				TabPreliminaryResult.TextSize = new Size(Math.Min(availableOutputTextWidth + buttonHorzOffset, idealTextSize.Width - buttonHorzOffset + buttonTextInterval), requiredContentHeight);
				TabPreliminaryResult.Size = new Size(Header.Bounds.Width, Math.Max(buttonsMinSize.Height, minimalHeaderHeight));
			} else {
				TabPreliminaryResult.Size = new Size(Header.Bounds.Width, TabPreliminaryResult.FixedHeaderHeight);
				TabPreliminaryResult.TextSize = new Size(availableOutputTextWidth, CalculateAvailableContentHeight(TabPreliminaryResult.FixedHeaderHeight, TabPreliminaryResult.Painter, PreliminaryResult));
			}
			TabPreliminaryResult.ButtonsSize = buttonsMinSize;
		}
		/// <summary>
		/// Must run after CalcPreliminaryLayout, because it reads ButtonsSize from the preliminary
		/// result.
		/// </summary>
		public override void CalcLayout(GraphicsCache cache) {
			Rectangle bounds = Header.ContentBounds;
			Rectangle textBounds = bounds;
			// Buttons taller than the content get a band centred on it. Example: content Y 10,
			// height 16, buttons 20 give Y 8 and height 20.
			if (TabPreliminaryResult.ButtonsSize.Height > bounds.Height) {
				int y = textBounds.Y - (TabPreliminaryResult.ButtonsSize.Height - textBounds.Height) / 2;
				textBounds.Y = y;
				textBounds.Height = TabPreliminaryResult.ButtonsSize.Height;
			}
			SchedulerHeaderTab TabHeader = Header as SchedulerHeaderTab;
			SchedulerTabHeaderButtonSkinPainter btnTabHeaderPainter = TabHeader.GetPanelPainter().GetButtonPainter() as SchedulerTabHeaderButtonSkinPainter;
			CloseResourceSchedulerButton closeButton = TabHeader.ButtonsPanel.Buttons.FindFirst(b => b is CloseResourceSchedulerButton) as CloseResourceSchedulerButton;
			int buttonHorzOffset = btnTabHeaderPainter != null && closeButton != null ? btnTabHeaderPainter.GetButtonHorizontalOffset(closeButton) : 0;
			int buttonTextInterval = !TabPreliminaryResult.ButtonsSize.IsEmpty ? btnTabHeaderPainter?.GetTextButtonDistance() ?? 0 : 0;
			textBounds.X += buttonHorzOffset;
			textBounds = CoordConverter.Transform(bounds, textBounds);
			// This call already computes the panel once inside the band. The panel is then marked
			// dirty and computed again in the returned, converted bounds.
			Rectangle buttonsPanelBounds = CalculateButtonsPanelBounds(cache, textBounds);
			TabHeader.ButtonsPanel.ViewInfo.SetDirty();
			TabHeader.ButtonsPanel.ViewInfo.Calc(cache, buttonsPanelBounds);
			// Text and image share the content bounds minus the panel width, adjusted by offset
			// and gap. Example: panel 24, offset 4, gap 3 cuts 23 from the right.
			bounds = CoordConverter.Transform(bounds, RectUtils.CutFromRight(bounds, TabHeader.ButtonsPanel.ViewInfo.Bounds.Width - buttonHorzOffset + buttonTextInterval));
			Header.TextBounds = bounds;
			Header.ImageBounds = bounds;
			UpdateToolTipVisibility(cache);
		}
		Rectangle CalculateButtonsPanelBounds(GraphicsCache cache, Rectangle bounds) {
			SchedulerHeaderTab TabHeader = Header as SchedulerHeaderTab;
			TabHeader.ButtonsPanel.ViewInfo.SetDirty();
			TabHeader.ButtonsPanel.ViewInfo.Calc(cache, bounds);
			return CoordConverter.Transform(bounds, TabHeader.ButtonsPanel.ViewInfo.Bounds);
		}
	}
	#endregion

}
#endregion
