/*
 * Drives the format cells dialog for a conditional formatting rule on top of the shared format
 * cells view model. Font, fill and border setters, fill-type changes and number sample changes
 * raise IsClearEnabled, so the Clear action follows each edit on the current tab. Border sides are
 * edited with a pen made of LineStyle and Color: toggling a side either copies the pen onto it or
 * resets it to None. The IsNoBorder and IsOutline flags are set for a moment to force that choice
 * on all four sides. Clear resets only the settings of the current tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Export.Xl;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class ConditionalFormattingFormatCellsViewModel : FormatCellsViewModelBase {
		bool isUpdated;
		int currentTabPageIndex;
		/// <summary>
		/// Starts on the Font tab and listens to the number format view model, so edits made there
		/// also refresh IsClearEnabled.
		/// </summary>
		public ConditionalFormattingFormatCellsViewModel(ConditionalFormattingFormatCellsModel model) : base(model) {
			this.currentTabPageIndex = (int)InitialTabPage;
			this.NumberFormatViewModel.PropertyChanged += NumberFormatViewModel_PropertyChanged;
		}
		/// <summary>
		/// The cast throws InvalidCastException if SourceFormat holds any other format type.
		/// </summary>
		public new MergedDifferentialFormat Format { get { return (MergedDifferentialFormat)SourceFormat; } }
		public override FormatCellsFormInitialTabPage InitialTabPage { get { return FormatCellsFormInitialTabPage.Font; } }
		public string FontDescription { get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.ConditionFormattingFormatCellsForm_FontDescription); } }
		public override SelectedRangeTypeForBorderPreview RangeType { get { return SelectedRangeTypeForBorderPreview.Cell; } }
		public int CurrentTabPageIndex {
			get { return this.currentTabPageIndex; }
			set {
				if (this.currentTabPageIndex == value)
					return;
				// A negative index falls back to the Font tab. IsClearEnabled is raised as well
				// because its answer is computed per tab.
				this.currentTabPageIndex = value < 0 ? (int)InitialTabPage : value;
				OnPropertyChanged("CurrentTabPageIndex");
				OnPropertyChanged("IsClearEnabled");
			}
		}
		FormatCellsFormInitialTabPage CurrentTabPage { get { return (FormatCellsFormInitialTabPage)this.currentTabPageIndex; } }
		public bool IsUpdated { get { return this.isUpdated; } set { this.isUpdated = value; } }
		public bool IsClearEnabled { get { return GetIsClearEnabled(); } }
		#region Fill
		public override Color? FillBackColor {
			get { return base.FillBackColor; }
			set {
				base.FillBackColor = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override Color? FillForeColor {
			get { return base.FillForeColor; }
			set {
				base.FillForeColor = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override XlPatternType? PatternType {
			get { return base.PatternType; }
			set {
				base.PatternType = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override ModelFillType? FillType {
			get { return base.FillType; }
			set {
				base.FillType = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		#endregion
		#region Font
		public override string FontStyle {
			get {
				return base.FontStyle;
			}
			set {
				base.FontStyle = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override bool? StrikeThrough {
			get {
				return base.StrikeThrough;
			}
			set {
				base.StrikeThrough = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override string Underline {
			get {
				return base.Underline;
			}
			set {
				base.Underline = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override Color? ColorFont {
			get {
				return base.ColorFont;
			}
			set {
				base.ColorFont = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		#endregion  Font
		#region Border
		public override Color Color {
			get { return base.Color; }
			set {
				base.Color = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		public override XlBorderLineStyle LineStyle {
			get { return base.LineStyle; }
			set {
				base.LineStyle = value;
				OnPropertyChanged("IsClearEnabled");
			}
		}
		/// <summary>
		/// The assigned value only decides whether to act; SetApplyBorder picks the direction by
		/// comparing the pen with the side. For example, with the left side Thin black and the pen
		/// Thin black, assigning false resets the side to None. An unset side always goes through
		/// SetApplyBorder.
		/// </summary>
		public override bool ApplyLeftBorder {
			get { return BorderApplied(LeftLineStyle); }
			set {
				if (!LeftLineStyle.HasValue || ApplyLeftBorder != value)
					ApplyLeftBorderCore();
			}
		}
		/// <summary>
		/// Shared by the setter and SetOutlineBorders, which calls it directly to skip the setter's
		/// check.
		/// </summary>
		private void ApplyLeftBorderCore() {
			SetApplyBorder("ApplyLeftBorder", LeftLineStyle, LeftColor, SetBorderLeftLineStyle, SetBorderLeftColor);
		}
		public override bool ApplyRightBorder {
			get { return BorderApplied(RightLineStyle); }
			set {
				if (!RightLineStyle.HasValue || ApplyRightBorder != value)
					ApplyRightBorderCore();
			}
		}
		private void ApplyRightBorderCore() {
			SetApplyBorder("ApplyRightBorder", RightLineStyle, RightColor, SetBorderRightLineStyle, SetBorderRightColor);
		}
		public override bool ApplyTopBorder {
			get { return BorderApplied(TopLineStyle); }
			set {
				if (!TopLineStyle.HasValue || ApplyTopBorder != value)
					ApplyTopBorderCore();
			}
		}
		private void ApplyTopBorderCore() {
			SetApplyBorder("ApplyTopBorder", TopLineStyle, TopColor, SetBorderTopLineStyle, SetBorderTopColor);
		}
		public override bool ApplyBottomBorder {
			get { return BorderApplied(BottomLineStyle); }
			set {
				if (!BottomLineStyle.HasValue || ApplyBottomBorder != value)
					ApplyBottomBorderCore();
			}
		}
		private void ApplyBottomBorderCore() {
			SetApplyBorder("ApplyBottomBorder", BottomLineStyle, BottomColor, SetBorderBottomLineStyle, SetBorderBottomColor);
		}
		#endregion  Border
		/// <summary>
		/// Takes the pen from the first applied side in the order left, top, bottom, right, or else
		/// Thin with the skin fore color. Value cannot fail, because each Apply getter requires
		/// HasValue.
		/// </summary>
		protected override void InitializeBorderStyle() {
			if (ApplyLeftBorder)
				SetActiveBorder(LeftLineStyle.Value, LeftColor);
			else if (ApplyTopBorder)
				SetActiveBorder(TopLineStyle.Value, TopColor);
			else if (ApplyBottomBorder)
				SetActiveBorder(BottomLineStyle.Value, BottomColor);
			else if (ApplyRightBorder)
				SetActiveBorder(RightLineStyle.Value, RightColor);
			else
				SetActiveBorder(XlBorderLineStyle.Thin, SkinForeColor);
		}
		/// <summary>
		/// Only NumberSampleText is relayed; other number property changes do not refresh
		/// IsClearEnabled.
		/// </summary>
		void NumberFormatViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "NumberSampleText")
				OnPropertyChanged("IsClearEnabled");
		}
		/// <summary>
		/// The Border case also counts a pen moved away from Thin and the skin fore color, the
		/// values ClearBorders restores, so Clear stays enabled until the pen is reset too.
		/// </summary>
		bool GetIsClearEnabled() {
			switch (CurrentTabPage) {
				case FormatCellsFormInitialTabPage.Number:
					return NumberFormatViewModel.NumberCategory != FormatNumberCategory.None;
				case FormatCellsFormInitialTabPage.Font:
					return !Format.IsFontDefault;
				case FormatCellsFormInitialTabPage.Border:
					return !Format.IsBorderDefault || LineStyle != XlBorderLineStyle.Thin || Color != SkinForeColor;
				case FormatCellsFormInitialTabPage.Fill:
					return !Format.IsFillDefault;
				default:
					return false;
			}
		}
		/// <summary>
		/// A null style means the side is unset and None means no line; both count as not applied.
		/// </summary>
		bool BorderApplied(XlBorderLineStyle? style) {
			return style.HasValue && style.Value != XlBorderLineStyle.None;
		}
		/// <summary>
		/// Sets the side to the pen when they differ, or whenever IsOutline is set. Otherwise, and
		/// also under IsNoBorder or a None pen, it resets the side to None with an empty color. The
		/// two checks are complementary, so one branch runs on every call.
		/// </summary>
		void SetApplyBorder(string propertyApplyName, XlBorderLineStyle? style, Color color, Action<XlBorderLineStyle?> setBorderLineStyle, Action<Color> setBorderColor) {
			if (CheckSetBorder(style, color)) {
				setBorderLineStyle(LineStyle);
				setBorderColor(Color);
			} else if (CheckResetBorder(style, color)) {
				setBorderLineStyle(XlBorderLineStyle.None);
				setBorderColor(DXColor.Empty);
			}
			OnPropertyChanged(propertyApplyName);
			OnPropertyChanged("IsClearEnabled");
		}
		bool CheckSetBorder(XlBorderLineStyle? style, Color color) {
			return !IsNoBorder && LineStyle != XlBorderLineStyle.None && (IsOutline || LineStyle != style || Color != color);
		}
		bool CheckResetBorder(XlBorderLineStyle? style, Color color) {
			return IsNoBorder || LineStyle == XlBorderLineStyle.None || (LineStyle == style && Color == color);
		}
		/// <summary>
		/// IsNoBorder makes every side reset, including unset sides and sides that differ from the
		/// pen, which the setters alone would overwrite with the pen. The flag is cleared
		/// afterwards so later toggles behave normally.
		/// </summary>
		public void SetNoBorders() {
			IsNoBorder = true;
			ApplyLeftBorder = false;
			ApplyRightBorder = false;
			ApplyTopBorder = false;
			ApplyBottomBorder = false;
			IsNoBorder = false;
		}
		/// <summary>
		/// IsOutline forces every side to take the pen, even a side already equal to it that a
		/// plain toggle would switch off. The Core methods are called directly because the setters
		/// skip sides that are already applied.
		/// </summary>
		public void SetOutlineBorders() {
			IsOutline = true;
			ApplyLeftBorderCore();
			ApplyRightBorderCore();
			ApplyTopBorderCore();
			ApplyBottomBorderCore();
			IsOutline = false;
		}
		protected override void ChangeFillTypeToPattern() {
			base.ChangeFillTypeToPattern();
			OnPropertyChanged("IsClearEnabled");
		}
		protected override void ChangeFillTypeToGradient() {
			base.ChangeFillTypeToGradient();
			OnPropertyChanged("IsClearEnabled");
		}
		/// <summary>
		/// Tabs other than Number, Font, Border and Fill leave everything unchanged.
		/// </summary>
		public void Clear() {
			switch (CurrentTabPage) {
				case FormatCellsFormInitialTabPage.Number:
					NumberFormatViewModel.NumberCategory = FormatNumberCategory.None;
					break;
				case FormatCellsFormInitialTabPage.Font:
					ClearFont();
					break;
				case FormatCellsFormInitialTabPage.Border:
					ClearBorders();
					break;
				case FormatCellsFormInitialTabPage.Fill:
					ClearFill();
					break;
			}
		}
		/// <summary>
		/// Each setter raises IsClearEnabled, so the button updates after each of the four resets.
		/// </summary>
		void ClearFont() {
			Underline = null;
			FontStyle = null;
			ColorFont = null;
			StrikeThrough = null;
		}
		/// <summary>
		/// Side styles and colors are written directly and not through the Apply setters, so their
		/// notifications are raised by hand below.
		/// </summary>
		void ClearBorders() {
			IsOutline = false;
			LeftLineStyle = null;
			RightLineStyle = null;
			TopLineStyle = null;
			BottomLineStyle = null;
			LeftColor = Color.Empty;
			RightColor = Color.Empty;
			TopColor = Color.Empty;
			BottomColor = Color.Empty;
			LineStyle = XlBorderLineStyle.Thin;
			Color = SkinForeColor;
			OnPropertyChanged("ApplyLeftBorder");
			OnPropertyChanged("ApplyRightBorder");
			OnPropertyChanged("ApplyTopBorder");
			OnPropertyChanged("ApplyBottomBorder");
			OnPropertyChanged("IsClearEnabled");
		}
		/// <summary>
		/// Writes through Fill and not through the overridden setters, so the matching
		/// notifications are raised here; the ChangeFillTypeToPattern override raises
		/// IsClearEnabled.
		/// </summary>
		void ClearFill() {
			Fill.ForeColor = DXColor.Empty;
			Fill.BackColor = DXColor.Empty;
			Fill.PatternType = XlPatternType.None;

			ChangeFillTypeToPattern();
			OnPropertyChanged("FillForeColor");
			OnPropertyChanged("FillBackColor");
			OnPropertyChanged("PatternType");
		}
	}
}
