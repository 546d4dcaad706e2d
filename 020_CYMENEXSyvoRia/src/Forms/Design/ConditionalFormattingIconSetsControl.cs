/*
 * A Windows Forms user control that edits an icon-set conditional formatting rule through a view
 * model passed to InitializeViewModel. That call binds every editor to a view-model property,
 * subscribes to view-model and button events, and copies the view model's custom flag into
 * IconsImageInfo. When the rule type changes, predefined thresholds, value types and icons are
 * written for 3, 4 or 5 icons, the labels are refreshed, the fourth and fifth rows are shown or
 * hidden, and the custom flag is cleared. Editing any icon slot sets the custom flag, and editing
 * a value or operator refreshes the description labels. Handlers that write many view-model
 * properties detach OnPropertyChanged while they write, so their own icon writes never mark the
 * set as custom.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Localization;
using CYMENEX.Office.Core.Drawing;
using CYMENEX.Spreadsheet.Core;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using TypeConverter = CYMENEX.Utils.TypeConverter;

namespace CYMENEX.SyvoRia.Forms.Design {
    [System.ComponentModel.DXToolboxItem(false)]
    public class ConditionalFormattingIconSetsControl : XtraUserControl {
        /// <summary>
        /// Assigned only by InitializeViewModel. Every handler and helper below dereferences it, so
        /// none of them may run before that call.
        /// </summary>
        private ConditionalFormattingRuleViewModelBase viewModel;
        private System.ComponentModel.IContainer components;
        private SpreadsheetLookUpEdit edtFormatStyle;
        private LabelControl lblFormatStyle;
        private LabelControl lblFormatAllCellsBasedOnValues;
        private SimpleButton btnReverseIconOrder;
        private LabelControl lblIconStyle;
        private CheckEdit chkShowIconOnly;
        private LabelControl lblDisplayEachIcon;
        private LabelControl lblIcon;
        private LabelControl lblValue;
        private LabelControl lblType;
        private LabelControl lblFifth;
        private LabelControl lblForth;
        private LabelControl lblThird;
        private LabelControl lblSecond;
        private LabelControl lblFirst;
        /// <summary>
        /// Value, operator and type editors exist only for the second through fifth thresholds. The
        /// first row has only an icon button and a description label.
        /// </summary>
        private TextEdit edtValueFifth;
        private TextEdit edtValueForth;
        private TextEdit edtValueThird;
        private TextEdit edtValueSecond;
        private SpreadsheetLookUpEdit edtValueTypeFifth;
        private SpreadsheetLookUpEdit edtValueTypeForth;
        private SpreadsheetLookUpEdit edtValueTypeThird;
        private SpreadsheetLookUpEdit edtValueTypeSecond;
        /// <summary>
        /// Filled from the IconSetType enum in SetBindings, minus the first enum item.
        /// </summary>
        private IconSetTypeImageComboBoxEdit edtIconSetsComboBox;
        private ConditionalFormattingIconSetsDropDownButton edtIconFifth;
        private ConditionalFormattingIconSetsDropDownButton edtIconForth;
        private ConditionalFormattingIconSetsDropDownButton edtIconThird;
        private ConditionalFormattingIconSetsDropDownButton edtIconSecond;
        private ConditionalFormattingIconSetsDropDownButton edtIconFirst;
        private SpreadsheetLookUpEdit edtValueFifthIsGreaterOrEqual;
        private SpreadsheetLookUpEdit edtValueForthIsGreaterOrEqual;
        private SpreadsheetLookUpEdit edtValueThirdIsGreaterOrEqual;
        private SpreadsheetLookUpEdit edtValueSecondIsGreaterOrEqual;
        private LayoutControlGroup Root;
        private LayoutControlItem lblFormatAllCellsBasedOnValuesLayoutControlItem;
        private LayoutControlItem lblDisplayEachIconLayoutControlItem;
        private LayoutControlItem lblIconLayoutControlItem;
        private LayoutControlItem lblValueLayoutControlItem;
        private LayoutControlItem lblTypeLayoutControlItem;
        /// <summary>
        /// The fourth and fifth rows' layout items are toggled together by SetControlsVisible. The
        /// other rows stay visible.
        /// </summary>
        private LayoutControlItem edtIconFifthLayoutControlItem;
        private LayoutControlItem edtValueFifthIsGreaterOrEqualLayoutControlItem;
        private LayoutControlItem edtValueFifthLayoutControlItem;
        private LayoutControlItem edtValueTypeFifthLayoutControlItem;
        private LayoutControlItem edtIconForthLayoutControlItem;
        private LayoutControlItem edtValueForthIsGreaterOrEqualLayoutControlItem;
        private LayoutControlItem edtValueForthLayoutControlItem;
        private LayoutControlItem edtValueTypeForthLayoutControlItem;
        private LayoutControlItem edtIconThirdLayoutControlItem;
        private LayoutControlItem edtValueThirdIsGreaterOrEqualLayoutControlItem;
        private LayoutControlItem edtValueThirdLayoutControlItem;
        private LayoutControlItem edtValueTypeThirdLayoutControlItem;
        private LayoutControlItem edtIconSecondLayoutControlItem;
        private LayoutControlItem edtValueSecondIsGreaterOrEqualLayoutControlItem;
        private LayoutControlItem edtValueSecondLayoutControlItem;
        private LayoutControlItem edtValueTypeSecondLayoutControlItem;
        private LayoutControlItem edtIconFirstLayoutControlItem;
        private LayoutControlGroup formatIconStylesLayoutControlGroup;
        private LayoutControlItem lblFormatStyleLayoutControlItem;
        private LayoutControlItem edtFormatStyleLayoutControlItem;
        private LayoutControlItem lblIconStyleLayoutControlItem;
        private LayoutControlItem btnReverseIconOrderLayoutControlItem;
        private LayoutControlItem edtIconSetsComboBoxLayoutControlItem;
        private LayoutControlItem chkShowIconOnlyLayoutControlItem;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem lblFirstLayoutControlItem;
        private LayoutControlItem lblSecondLayoutControlItem;
        private LayoutControlItem lblThirdLayoutControlItem;
        private LayoutControlItem lblForthLayoutControlItem;
        private LayoutControlItem lblFifthLayoutControlItem;
        private LayoutControl layoutControl1;

        /// <summary>
        /// The control is not usable until InitializeViewModel runs. DoubleBuffered paints through
        /// an off-screen buffer, which reduces flicker when rows are shown or hidden.
        /// </summary>
        public ConditionalFormattingIconSetsControl() {
            InitializeComponent();
            DoubleBuffered = true;
        }
 
        /// <summary>
        /// Call this once. A second call would add bindings for properties that are already bound,
        /// and would attach every handler a second time. The field is stored first because
        /// SetBindings, SubscribeEvents and InitializeCustomFlag all read it.
        /// </summary>
        public void InitializeViewModel(ConditionalFormattingRuleViewModelBase viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            SetBindings();
            SubscribeEvents();
            InitializeCustomFlag();
        }
        /// <summary>
        /// Lookup editors take their item lists from view-model collections. Most bindings use
        /// OnPropertyChanged so the view model updates as soon as a selection changes.
        /// </summary>
        void SetBindings() {
            edtFormatStyle.Properties.DataSource = viewModel.FormatCellsBasedOnValuesTypeList;
            edtFormatStyle.DataBindings.Add("EditValue", viewModel, "FormatCellsBasedOnValuesTypeMode", false, DataSourceUpdateMode.OnPropertyChanged);

            edtIconSetsComboBox.Properties.AddEnum(typeof(CYMENEX.SyvoRia.Model.IconSetType));
            // Drops the first enum item so it cannot be chosen from the combo box.
            edtIconSetsComboBox.Properties.Items.RemoveAt(0);
            edtIconSetsComboBox.DataBindings.Add("EditValue", viewModel, "IconSetRule", false, DataSourceUpdateMode.OnPropertyChanged);
            // The view model names these five properties CustomIcon*Mode. OnPropertyChanged marks
            // the set as custom when any of them is reported changed.
            edtIconFirst.DataBindings.Add("SelectedIcon", viewModel, "CustomIconFirstMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtIconSecond.DataBindings.Add("SelectedIcon", viewModel, "CustomIconSecondMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtIconThird.DataBindings.Add("SelectedIcon", viewModel, "CustomIconThirdMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtIconForth.DataBindings.Add("SelectedIcon", viewModel, "CustomIconFourthMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtIconFifth.DataBindings.Add("SelectedIcon", viewModel, "CustomIconFifthMode", false, DataSourceUpdateMode.OnPropertyChanged);
            chkShowIconOnly.DataBindings.Add("EditValue", viewModel, "ShowIconOnly", false, DataSourceUpdateMode.OnPropertyChanged);

            // All four operator editors share one list. The first threshold's operator has no
            // editor and is only set in code to ">=".
            edtValueSecondIsGreaterOrEqual.Properties.DataSource = viewModel.ValueComparisionOperationsList;
            edtValueSecondIsGreaterOrEqual.DataBindings.Add("EditValue", viewModel, "StringValueSecondIsGreaterOrEqual", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValueThirdIsGreaterOrEqual.Properties.DataSource = viewModel.ValueComparisionOperationsList;
            edtValueThirdIsGreaterOrEqual.DataBindings.Add("EditValue", viewModel, "StringValueThirdIsGreaterOrEqual", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValueForthIsGreaterOrEqual.Properties.DataSource = viewModel.ValueComparisionOperationsList;
            edtValueForthIsGreaterOrEqual.DataBindings.Add("EditValue", viewModel, "StringValueFourthIsGreaterOrEqual", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValueFifthIsGreaterOrEqual.Properties.DataSource = viewModel.ValueComparisionOperationsList;
            edtValueFifthIsGreaterOrEqual.DataBindings.Add("EditValue", viewModel, "StringValueFifthIsGreaterOrEqual", false, DataSourceUpdateMode.OnPropertyChanged);

            // These use the two-argument overload, so the default WinForms update mode applies:
            // the view model receives typed text on validation, not on every keystroke.
            edtValueSecond.DataBindings.Add("EditValue", viewModel, "ValueSecond");
            edtValueThird.DataBindings.Add("EditValue", viewModel, "ValueThird");
            edtValueForth.DataBindings.Add("EditValue", viewModel, "ValueFourth");
            edtValueFifth.DataBindings.Add("EditValue", viewModel, "ValueFifth");

            // All four value-type lookups share ValueTypeList. The first threshold's type is set
            // only in code.
            edtValueTypeSecond.Properties.DataSource = viewModel.ValueTypeList;
            edtValueTypeSecond.DataBindings.Add("EditValue", viewModel, "ValueTypeSecondMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValueTypeThird.Properties.DataSource = viewModel.ValueTypeList;
            edtValueTypeThird.DataBindings.Add("EditValue", viewModel, "ValueTypeThirdMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValueTypeForth.Properties.DataSource = viewModel.ValueTypeList;
            edtValueTypeForth.DataBindings.Add("EditValue", viewModel, "ValueTypeFourthMode", false, DataSourceUpdateMode.OnPropertyChanged);
            edtValueTypeFifth.Properties.DataSource = viewModel.ValueTypeList;
            edtValueTypeFifth.DataBindings.Add("EditValue", viewModel, "ValueTypeFifthMode", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        /// <summary>
        /// Load is hooked here rather than in the constructor, so the first layout and label pass
        /// runs only when a view model is present.
        /// </summary>
        void SubscribeEvents() {
            viewModel.PropertyChanged += OnPropertyChanged;
            viewModel.IconSetRuleTypeChanged += OnIconSetRuleTypeChanged;
            btnReverseIconOrder.Click += OnBtnReverseIconOrderClick;
            Load += ConditionalFormattingIconSetsControl_Load;
        }
      
        /// <summary>
        /// Hides or shows the fourth and fifth rows to match the bound rule's IconCount, then fills
        /// the description labels on first display.
        /// </summary>
        void ConditionalFormattingIconSetsControl_Load(object sender, EventArgs e) {
            ChangeControlLayout();
            SetLabelsValue();
        }
        /// <summary>
        /// The two checks are independent. For example, a change to CustomIconThirdMode sets
        /// IsCustom to true and refreshes the combo box. A change to ValueSecond only rewrites the
        /// five labels.
        /// </summary>
        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if(e.PropertyName == "CustomIconFirstMode" ||
                e.PropertyName == "CustomIconSecondMode" ||
                e.PropertyName == "CustomIconThirdMode" ||
                e.PropertyName == "CustomIconFourthMode" ||
                e.PropertyName == "CustomIconFifthMode") {
                SetCustomFlag(true);
            }
            if(e.PropertyName == "ValueFirst" ||
                e.PropertyName == "ValueSecond" ||
                e.PropertyName == "ValueThird" ||
                e.PropertyName == "ValueFourth" ||
                e.PropertyName == "ValueFifth" ||
                e.PropertyName == "StringValueFirstIsGreaterOrEqual" ||
                e.PropertyName == "StringValueSecondIsGreaterOrEqual" ||
                e.PropertyName == "StringValueThirdIsGreaterOrEqual" ||
                e.PropertyName == "StringValueFourthIsGreaterOrEqual" ||
                e.PropertyName == "StringValueFifthIsGreaterOrEqual") {
                SetLabelsValue();
            }
        }
        /// <summary>
        /// A rule of None returns early and leaves every editor as it is. The handler is detached
        /// so the predefined icon writes do not set the custom flag, and the labels are not
        /// rewritten once per property. The labels are refreshed once, after the new values exist.
        /// SetCustomFlag(false) runs last so the rule ends marked as predefined.
        /// </summary>
        void OnIconSetRuleTypeChanged(object sender, EventArgs e) {
            if(viewModel.IconSetRule == Model.IconSetType.None)
                return;
            viewModel.PropertyChanged -= OnPropertyChanged;
            SetPredefinedValues();
            SetLabelsValue();
            ChangeControlLayout();
            SetCustomFlag(false);
            viewModel.PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// Toggles ReverseIconOrder and mirrors the icon slots with the handler detached, so
        /// IsCustom keeps its previous value. For three icons A, B, C, the result is C, B, A. The
        /// labels are not refreshed because no values change.
        /// </summary>
        void OnBtnReverseIconOrderClick(object sender, EventArgs e) {
            viewModel.PropertyChanged -= OnPropertyChanged;
            viewModel.ReverseIconOrder = !viewModel.ReverseIconOrder;
            ReverseCustomIcons();
            viewModel.PropertyChanged += OnPropertyChanged;
        }
     
        /// <summary>
        /// All five labels are written even when their rows are hidden.
        /// </summary>
        void SetLabelsValue() {
            lblFirst.Text = viewModel.DescriptionFirst;
            lblSecond.Text = viewModel.DescriptionSecond;
            lblThird.Text = viewModel.DescriptionThird;
            lblForth.Text = viewModel.DescriptionFourth;
            lblFifth.Text = viewModel.DescriptionFifth;
        }
        /// <summary>
        /// Thresholds and types are written before icons. An IconCount other than 3, 4 or 5 leaves
        /// every value and icon unchanged.
        /// </summary>
        void SetPredefinedValues() {
            if(viewModel.IconCount == 3) {
                SetPredefinedValuesAndTypesWith3IconCount();
                SetPredefinedIconsWith3IconCount();
            }
            else if(viewModel.IconCount == 4) {
                SetPredefinedValuesAndTypesWith4IconCount();
                SetPredefinedIconsWith4IconCount();
            }
            else if(viewModel.IconCount == 5) {
                SetPredefinedValuesAndTypesWith5IconCount();
                SetPredefinedIconsWith5IconCount();
            }
        }
        /// <summary>
        /// Gives three Percent thresholds of 0, 33 and 67, all using "&gt;=". The fourth and fifth
        /// values are emptied so hidden rows carry no stale numbers, but their value types are left
        /// as they were.
        /// </summary>
        void SetPredefinedValuesAndTypesWith3IconCount() {
            viewModel.ValueFifth = string.Empty;
            viewModel.StringValueFifthIsGreaterOrEqual = ">=";
            viewModel.ValueFourth = string.Empty;
            viewModel.StringValueFourthIsGreaterOrEqual = ">=";
            viewModel.ValueTypeThird = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueThird = "67";
            viewModel.StringValueThirdIsGreaterOrEqual = ">=";
            viewModel.ValueTypeSecond = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueSecond = "33";
            viewModel.StringValueSecondIsGreaterOrEqual = ">=";
            viewModel.ValueTypeFirst = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueFirst = "0";
            viewModel.StringValueFirstIsGreaterOrEqual = ">=";
        }
        /// <summary>
        /// Gives four Percent thresholds of 0, 25, 50 and 75, all using "&gt;=". The fifth value is
        /// emptied.
        /// </summary>
        void SetPredefinedValuesAndTypesWith4IconCount() {
            viewModel.ValueFifth = string.Empty;
            viewModel.StringValueFifthIsGreaterOrEqual = ">=";
            viewModel.ValueTypeFourth = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueFourth = "75";
            viewModel.StringValueFourthIsGreaterOrEqual = ">=";
            viewModel.ValueTypeThird = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueThird = "50";
            viewModel.StringValueThirdIsGreaterOrEqual = ">=";
            viewModel.ValueTypeSecond = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueSecond = "25";
            viewModel.StringValueSecondIsGreaterOrEqual = ">=";
            viewModel.ValueTypeFirst = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueFirst = "0";
            viewModel.StringValueFirstIsGreaterOrEqual = ">=";
        }
        /// <summary>
        /// Gives five Percent thresholds in equal 20-point steps: 0, 20, 40, 60 and 80, all using
        /// "&gt;=".
        /// </summary>
        void SetPredefinedValuesAndTypesWith5IconCount() {
            viewModel.ValueTypeFifth = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueFifth = "80";
            viewModel.StringValueFifthIsGreaterOrEqual = ">=";
            viewModel.ValueTypeFourth = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueFourth = "60";
            viewModel.StringValueFourthIsGreaterOrEqual = ">=";
            viewModel.ValueTypeThird = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueThird = "40";
            viewModel.StringValueThirdIsGreaterOrEqual = ">=";
            viewModel.ValueTypeSecond = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueSecond = "20";
            viewModel.StringValueSecondIsGreaterOrEqual = ">=";
            viewModel.ValueTypeFirst = Model.ConditionalFormattingValueObjectType.Percent;
            viewModel.ValueFirst = "0";
            viewModel.StringValueFirstIsGreaterOrEqual = ">=";
        }
        /// <summary>
        /// Takes icons 0, 1 and 2 of the current set from ConditionalFormattingIconsAllRulesInfo.
        /// For ThreeSigns, the third icon comes from index 2 of ThreeTrafficLights1 instead.
        /// Reverse order swaps the first and third icons, and the second stays in the middle. The
        /// fourth and fifth slots are not written.
        /// </summary>
        void SetPredefinedIconsWith3IconCount() {
            IconsAllRules firstValue = ConditionalFormattingIconsAllRulesInfo.GetIcons(new Model.ConditionalFormattingCustomIcon(viewModel.IconSetRule, 0));
            IconsAllRules secondValue = ConditionalFormattingIconsAllRulesInfo.GetIcons(new Model.ConditionalFormattingCustomIcon(viewModel.IconSetRule, 1));
            IconsAllRules thirdValue = viewModel.IconSetRule != Model.IconSetType.ThreeSigns ? ConditionalFormattingIconsAllRulesInfo.GetIcons(new Model.ConditionalFormattingCustomIcon(viewModel.IconSetRule, 2)) : ConditionalFormattingIconsAllRulesInfo.GetIcons(new Model.ConditionalFormattingCustomIcon(Model.IconSetType.ThreeTrafficLights1, 2));
            viewModel.CustomIconFirstMode = viewModel.ReverseIconOrder ? thirdValue : firstValue;
            viewModel.CustomIconThirdMode = viewModel.ReverseIconOrder ? firstValue : thirdValue;
            viewModel.CustomIconSecondMode = secondValue;
        }
        /// <summary>
        /// Arguments are listed in slot order, first to fourth. For FourArrowsColored, first is
        /// ArrowsColored4 and fourth is ArrowsColored0. Any rule type not listed writes nothing.
        /// </summary>
        void SetPredefinedIconsWith4IconCount() {
            switch(viewModel.IconSetRule) {
                case Model.IconSetType.FourArrowsColored:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.ArrowsColored4, IconsAllRules.ArrowsColored3, IconsAllRules.ArrowsColored1, IconsAllRules.ArrowsColored0);
                    break;
                case Model.IconSetType.FourArrowsGray:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.ArrowsGray4, IconsAllRules.ArrowsGray3, IconsAllRules.ArrowsGray1, IconsAllRules.ArrowsGray0);
                    break;
                case Model.IconSetType.FourRedToBlack:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.BlackCircle, IconsAllRules.RedToBlack2, IconsAllRules.RedToBlack1, IconsAllRules.RedToBlack0);
                    break;
                case Model.IconSetType.FourRating:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.Rating1, IconsAllRules.Rating2, IconsAllRules.Rating3, IconsAllRules.Rating4);
                    break;
                case Model.IconSetType.FourTrafficLights:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.BlackCircle, IconsAllRules.TrafficLights2, IconsAllRules.TrafficLights1, IconsAllRules.TrafficLights0);
                    break;
            }
        }
        /// <summary>
        /// Same scheme with five icons in slot order, first to fifth. A rule type not listed leaves
        /// all five slots unchanged.
        /// </summary>
        void SetPredefinedIconsWith5IconCount() {
            switch(viewModel.IconSetRule) {
                case Model.IconSetType.FiveArrowsColored:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.ArrowsColored4, IconsAllRules.ArrowsColored3, IconsAllRules.ArrowsColored2, IconsAllRules.ArrowsColored1, IconsAllRules.ArrowsColored0);
                    break;
                case Model.IconSetType.FiveArrowsGray:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.ArrowsGray4, IconsAllRules.ArrowsGray3, IconsAllRules.ArrowsGray2, IconsAllRules.ArrowsGray1, IconsAllRules.ArrowsGray0);
                    break;
                case Model.IconSetType.FiveRating:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.Rating0, IconsAllRules.Rating1, IconsAllRules.Rating2, IconsAllRules.Rating3, IconsAllRules.Rating4);
                    break;
                case Model.IconSetType.FiveQuarters:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.Quarters4, IconsAllRules.Quarters3, IconsAllRules.Quarters2, IconsAllRules.Quarters1, IconsAllRules.BlackCircle);
                    break;
                case Model.IconSetType.FiveBoxes:
                    SetPredefinedIconsWithNon3IconCountCore(IconsAllRules.Boxes4, IconsAllRules.Boxes3, IconsAllRules.Boxes2, IconsAllRules.Boxes1, IconsAllRules.Boxes0);
                    break;
            }
        }
        /// <summary>
        /// Expects four or five icons, because fewer than four would index past the array. When
        /// reversed, i walks down from the last index. With five icons: first=values[4],
        /// second=values[3], third=values[2], fourth=values[1], and then i is 0, so
        /// fifth=values[0]. With four icons, i ends at -1 and the fifth slot is left alone. The
        /// forward branch uses the array length for the same decision.
        /// </summary>
        void SetPredefinedIconsWithNon3IconCountCore(params IconsAllRules[] values) {
            if(viewModel.ReverseIconOrder) {
                int i = values.Length - 1;
                viewModel.CustomIconFirstMode = values[i--];
                viewModel.CustomIconSecondMode = values[i--];
                viewModel.CustomIconThirdMode = values[i--];
                viewModel.CustomIconFourthMode = values[i--];
                if(i == 0)
                    viewModel.CustomIconFifthMode = values[i--];
            }
            else {
                int i = 0;
                viewModel.CustomIconFirstMode = values[i++];
                viewModel.CustomIconSecondMode = values[i++];
                viewModel.CustomIconThirdMode = values[i++];
                viewModel.CustomIconFourthMode = values[i++];
                if(values.Length == 5)
                    viewModel.CustomIconFifthMode = values[i++];
            }
        }
        /// <summary>
        /// Three icons hide the fourth and fifth rows, four icons show only the fourth, and five
        /// show both. Any other count keeps the current visibility, but Refresh still repaints.
        /// </summary>
        void ChangeControlLayout() {
            if(viewModel.IconCount == 3)
                SetControlsVisible(LayoutVisibility.Never, LayoutVisibility.Never);
            else if(viewModel.IconCount == 4)
                SetControlsVisible(LayoutVisibility.Always, LayoutVisibility.Never);
            else if(viewModel.IconCount == 5)
                SetControlsVisible(LayoutVisibility.Always, LayoutVisibility.Always);
            Refresh();
        }

        /// <summary>
        /// Each row consists of five layout items: icon, description label, operator, value and
        /// type. All five share one visibility so a row is never partly shown.
        /// </summary>
        void SetControlsVisible(LayoutVisibility forthControlsVisible, LayoutVisibility fifthControlsVisible) {
            edtIconForthLayoutControlItem.Visibility = forthControlsVisible;
            lblForthLayoutControlItem.Visibility = forthControlsVisible;
            edtValueForthIsGreaterOrEqualLayoutControlItem.Visibility = forthControlsVisible;
            edtValueForthLayoutControlItem.Visibility = forthControlsVisible;
            edtValueTypeForthLayoutControlItem.Visibility = forthControlsVisible;

            edtIconFifthLayoutControlItem.Visibility = fifthControlsVisible;
            lblFifthLayoutControlItem.Visibility = fifthControlsVisible;
            edtValueFifthIsGreaterOrEqualLayoutControlItem.Visibility = fifthControlsVisible;
            edtValueFifthLayoutControlItem.Visibility = fifthControlsVisible;
            edtValueTypeFifthLayoutControlItem.Visibility = fifthControlsVisible;
        }


        /// <summary>
        /// Mirrors the slots in use. Three icons swap 1 and 3. Four icons swap 1 and 4, then 2 and
        /// 3. Any other count swaps 1 and 5, then 2 and 4, leaving the third in place. For example,
        /// A, B, C, D, E becomes E, D, C, B, A.
        /// </summary>
        void ReverseCustomIcons() {
            if(viewModel.IconCount == 3)
                Swap(SetFirst, SetThird, viewModel.CustomIconFirstMode, viewModel.CustomIconThirdMode);
            else if(viewModel.IconCount == 4) {
                Swap(SetFirst, SetFourth, viewModel.CustomIconFirstMode, viewModel.CustomIconFourthMode);
                Swap(SetSecond, SetThird, viewModel.CustomIconSecondMode, viewModel.CustomIconThirdMode);
            }
            else {
                Swap(SetFirst, SetFifth, viewModel.CustomIconFirstMode, viewModel.CustomIconFifthMode);
                Swap(SetSecond, SetFourth, viewModel.CustomIconSecondMode, viewModel.CustomIconFourthMode);
            }
        }

        /// <summary>
        /// Both current icons are read into arguments before either setter runs, so the first write
        /// cannot overwrite the value the second write needs.
        /// </summary>
        void Swap(Action<IconsAllRules> first, Action<IconsAllRules> second, IconsAllRules valueFirst, IconsAllRules valueSecond) {
            first(valueSecond);
            second(valueFirst);
        }

        /// <summary>
        /// These five setters adapt each view-model slot to Action&lt;IconsAllRules&gt; so Swap can
        /// take any pair.
        /// </summary>
        void SetFirst(IconsAllRules value) {
            viewModel.CustomIconFirstMode = value;
        }

        void SetSecond(IconsAllRules value) {
            viewModel.CustomIconSecondMode = value;
        }

        void SetThird(IconsAllRules value) {
            viewModel.CustomIconThirdMode = value;
        }

        void SetFourth(IconsAllRules value) {
            viewModel.CustomIconFourthMode = value;
        }

        void SetFifth(IconsAllRules value) {
            viewModel.CustomIconFifthMode = value;
        }


        /// <summary>
        /// Copies the view model's flag to IconsImageInfo, which is set through the type rather
        /// than through this control.
        /// </summary>
        void InitializeCustomFlag() {
            IconsImageInfo.IsCustom = viewModel.IsCustom;
        }

        /// <summary>
        /// Keeps the view model and IconsImageInfo in step. The combo box is refreshed after both
        /// are set, so it repaints with the new flag.
        /// </summary>
        void SetCustomFlag(bool value) {
            viewModel.IsCustom = value;
            IconsImageInfo.IsCustom = value;
            UpdateEdtIconComboBox();
        }
        /// <summary>
        /// Forces the icon set combo box to repaint.
        /// </summary>
        void UpdateEdtIconComboBox() {
            edtIconSetsComboBox.Refresh();
        }
       

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The components container is checked for null before disposal. The child controls are
            // disposed by the base class through the Controls collection.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the layout. Each BeginInit is matched by an EndInit, and SuspendLayout is matched
        /// by ResumeLayout, so layout is computed once at the end. Text, sizes and fonts come from
        /// the localized resource manager through ApplyResources. The style rows form a table of
        /// three columns (two auto-size, one taking the remaining percent) and two rows. Any edit
        /// must keep these pairs matched.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ConditionalFormattingIconSetsControl));
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            ColumnDefinition columnDefinition3 = new ColumnDefinition();
            RowDefinition rowDefinition1 = new RowDefinition();
            RowDefinition rowDefinition2 = new RowDefinition();
            lblFormatStyle = new LabelControl();
            layoutControl1 = new LayoutControl();
            lblFifth = new LabelControl();
            lblForth = new LabelControl();
            lblThird = new LabelControl();
            lblSecond = new LabelControl();
            lblFirst = new LabelControl();
            edtValueSecond = new TextEdit();
            edtValueThird = new TextEdit();
            lblFormatAllCellsBasedOnValues = new LabelControl();
            btnReverseIconOrder = new SimpleButton();
            edtValueForth = new TextEdit();
            lblIconStyle = new LabelControl();
            chkShowIconOnly = new CheckEdit();
            lblDisplayEachIcon = new LabelControl();
            lblIcon = new LabelControl();
            edtValueFifth = new TextEdit();
            lblValue = new LabelControl();
            lblType = new LabelControl();
            Root = new LayoutControlGroup();
            lblFormatAllCellsBasedOnValuesLayoutControlItem = new LayoutControlItem();
            lblDisplayEachIconLayoutControlItem = new LayoutControlItem();
            lblIconLayoutControlItem = new LayoutControlItem();
            lblValueLayoutControlItem = new LayoutControlItem();
            lblTypeLayoutControlItem = new LayoutControlItem();
            edtValueFifthLayoutControlItem = new LayoutControlItem();
            edtValueForthLayoutControlItem = new LayoutControlItem();
            edtValueThirdLayoutControlItem = new LayoutControlItem();
            edtValueSecondLayoutControlItem = new LayoutControlItem();
            formatIconStylesLayoutControlGroup = new LayoutControlGroup();
            lblFormatStyleLayoutControlItem = new LayoutControlItem();
            lblIconStyleLayoutControlItem = new LayoutControlItem();
            btnReverseIconOrderLayoutControlItem = new LayoutControlItem();
            chkShowIconOnlyLayoutControlItem = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            lblFirstLayoutControlItem = new LayoutControlItem();
            lblSecondLayoutControlItem = new LayoutControlItem();
            lblThirdLayoutControlItem = new LayoutControlItem();
            lblForthLayoutControlItem = new LayoutControlItem();
            lblFifthLayoutControlItem = new LayoutControlItem();
            edtIconFirst = new ConditionalFormattingIconSetsDropDownButton();
            edtValueSecondIsGreaterOrEqual = new SpreadsheetLookUpEdit();
            edtValueTypeSecond = new SpreadsheetLookUpEdit();
            edtValueThirdIsGreaterOrEqual = new SpreadsheetLookUpEdit();
            edtIconSecond = new ConditionalFormattingIconSetsDropDownButton();
            edtValueForthIsGreaterOrEqual = new SpreadsheetLookUpEdit();
            edtValueTypeThird = new SpreadsheetLookUpEdit();
            edtIconThird = new ConditionalFormattingIconSetsDropDownButton();
            edtValueFifthIsGreaterOrEqual = new SpreadsheetLookUpEdit();
            edtValueTypeForth = new SpreadsheetLookUpEdit();
            edtIconForth = new ConditionalFormattingIconSetsDropDownButton();
            edtFormatStyle = new SpreadsheetLookUpEdit();
            edtIconFifth = new ConditionalFormattingIconSetsDropDownButton();
            edtValueTypeFifth = new SpreadsheetLookUpEdit();
            edtIconSetsComboBox = new IconSetTypeImageComboBoxEdit();
            edtIconFifthLayoutControlItem = new LayoutControlItem();
            edtValueFifthIsGreaterOrEqualLayoutControlItem = new LayoutControlItem();
            edtValueTypeFifthLayoutControlItem = new LayoutControlItem();
            edtIconForthLayoutControlItem = new LayoutControlItem();
            edtValueForthIsGreaterOrEqualLayoutControlItem = new LayoutControlItem();
            edtValueTypeForthLayoutControlItem = new LayoutControlItem();
            edtIconThirdLayoutControlItem = new LayoutControlItem();
            edtValueThirdIsGreaterOrEqualLayoutControlItem = new LayoutControlItem();
            edtValueTypeThirdLayoutControlItem = new LayoutControlItem();
            edtIconSecondLayoutControlItem = new LayoutControlItem();
            edtValueSecondIsGreaterOrEqualLayoutControlItem = new LayoutControlItem();
            edtValueTypeSecondLayoutControlItem = new LayoutControlItem();
            edtIconFirstLayoutControlItem = new LayoutControlItem();
            edtFormatStyleLayoutControlItem = new LayoutControlItem();
            edtIconSetsComboBoxLayoutControlItem = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecond.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThird.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowIconOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblFormatAllCellsBasedOnValuesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblDisplayEachIconLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblIconLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThirdLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecondLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(formatIconStylesLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblFormatStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblIconStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnReverseIconOrderLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowIconOnlyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblFirstLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblSecondLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblThirdLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblForthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblFifthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecondIsGreaterOrEqual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeSecond.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThirdIsGreaterOrEqual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForthIsGreaterOrEqual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeThird.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifthIsGreaterOrEqual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeForth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtFormatStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeFifth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconSetsComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconFifthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifthIsGreaterOrEqualLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeFifthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconForthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForthIsGreaterOrEqualLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeForthLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconThirdLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThirdIsGreaterOrEqualLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeThirdLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconSecondLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecondIsGreaterOrEqualLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeSecondLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconFirstLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtFormatStyleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconSetsComboBoxLayoutControlItem)).BeginInit();
            SuspendLayout();
            // 
            // lblFormatStyle
            // 
            resources.ApplyResources(lblFormatStyle, "lblFormatStyle");
            lblFormatStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblFormatStyle.Appearance.Options.UseFont = true;
            lblFormatStyle.Name = "lblFormatStyle";
            lblFormatStyle.StyleController = layoutControl1;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Controls.Add(lblFifth);
            layoutControl1.Controls.Add(lblForth);
            layoutControl1.Controls.Add(lblThird);
            layoutControl1.Controls.Add(lblSecond);
            layoutControl1.Controls.Add(lblFirst);
            layoutControl1.Controls.Add(edtIconFirst);
            layoutControl1.Controls.Add(edtValueSecondIsGreaterOrEqual);
            layoutControl1.Controls.Add(edtValueTypeSecond);
            layoutControl1.Controls.Add(edtValueSecond);
            layoutControl1.Controls.Add(edtValueThirdIsGreaterOrEqual);
            layoutControl1.Controls.Add(edtIconSecond);
            layoutControl1.Controls.Add(edtValueForthIsGreaterOrEqual);
            layoutControl1.Controls.Add(edtValueTypeThird);
            layoutControl1.Controls.Add(edtIconThird);
            layoutControl1.Controls.Add(edtValueThird);
            layoutControl1.Controls.Add(edtValueFifthIsGreaterOrEqual);
            layoutControl1.Controls.Add(lblFormatAllCellsBasedOnValues);
            layoutControl1.Controls.Add(lblFormatStyle);
            layoutControl1.Controls.Add(edtValueTypeForth);
            layoutControl1.Controls.Add(edtIconForth);
            layoutControl1.Controls.Add(edtFormatStyle);
            layoutControl1.Controls.Add(btnReverseIconOrder);
            layoutControl1.Controls.Add(edtValueForth);
            layoutControl1.Controls.Add(lblIconStyle);
            layoutControl1.Controls.Add(edtIconFifth);
            layoutControl1.Controls.Add(edtValueTypeFifth);
            layoutControl1.Controls.Add(edtIconSetsComboBox);
            layoutControl1.Controls.Add(chkShowIconOnly);
            layoutControl1.Controls.Add(lblDisplayEachIcon);
            layoutControl1.Controls.Add(lblIcon);
            layoutControl1.Controls.Add(edtValueFifth);
            layoutControl1.Controls.Add(lblValue);
            layoutControl1.Controls.Add(lblType);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(374, 394, 650, 400);
            layoutControl1.Root = Root;
            // 
            // lblFifth
            // 
            resources.ApplyResources(lblFifth, "lblFifth");
            lblFifth.Name = "lblFifth";
            lblFifth.StyleController = layoutControl1;
            // 
            // lblForth
            // 
            resources.ApplyResources(lblForth, "lblForth");
            lblForth.Name = "lblForth";
            lblForth.StyleController = layoutControl1;
            // 
            // lblThird
            // 
            resources.ApplyResources(lblThird, "lblThird");
            lblThird.Name = "lblThird";
            lblThird.StyleController = layoutControl1;
            // 
            // lblSecond
            // 
            resources.ApplyResources(lblSecond, "lblSecond");
            lblSecond.Name = "lblSecond";
            lblSecond.StyleController = layoutControl1;
            // 
            // lblFirst
            // 
            resources.ApplyResources(lblFirst, "lblFirst");
            lblFirst.Name = "lblFirst";
            lblFirst.StyleController = layoutControl1;
            // 
            // edtValueSecond
            // 
            resources.ApplyResources(edtValueSecond, "edtValueSecond");
            edtValueSecond.Name = "edtValueSecond";
            edtValueSecond.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            edtValueSecond.StyleController = layoutControl1;
            // 
            // edtValueThird
            // 
            resources.ApplyResources(edtValueThird, "edtValueThird");
            edtValueThird.Name = "edtValueThird";
            edtValueThird.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            edtValueThird.StyleController = layoutControl1;
            // 
            // lblFormatAllCellsBasedOnValues
            // 
            resources.ApplyResources(lblFormatAllCellsBasedOnValues, "lblFormatAllCellsBasedOnValues");
            lblFormatAllCellsBasedOnValues.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblFormatAllCellsBasedOnValues.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblFormatAllCellsBasedOnValues.Appearance.Font")));
            lblFormatAllCellsBasedOnValues.Appearance.Options.UseFont = true;
            lblFormatAllCellsBasedOnValues.Name = "lblFormatAllCellsBasedOnValues";
            lblFormatAllCellsBasedOnValues.StyleController = layoutControl1;
            // 
            // btnReverseIconOrder
            // 
            resources.ApplyResources(btnReverseIconOrder, "btnReverseIconOrder");
            btnReverseIconOrder.AutoWidthInLayoutControl = true;
            btnReverseIconOrder.Name = "btnReverseIconOrder";
            btnReverseIconOrder.StyleController = layoutControl1;
            // 
            // edtValueForth
            // 
            resources.ApplyResources(edtValueForth, "edtValueForth");
            edtValueForth.Name = "edtValueForth";
            edtValueForth.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            edtValueForth.StyleController = layoutControl1;
            // 
            // lblIconStyle
            // 
            resources.ApplyResources(lblIconStyle, "lblIconStyle");
            lblIconStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblIconStyle.Appearance.Options.UseFont = true;
            lblIconStyle.Name = "lblIconStyle";
            lblIconStyle.StyleController = layoutControl1;
            // 
            // chkShowIconOnly
            // 
            chkShowIconOnly.AutoSizeInLayoutControl = true;
            resources.ApplyResources(chkShowIconOnly, "chkShowIconOnly");
            chkShowIconOnly.Name = "chkShowIconOnly";
            chkShowIconOnly.Properties.AccessibleName = resources.GetString("chkShowIconOnly.Properties.AccessibleName");
            chkShowIconOnly.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            chkShowIconOnly.Properties.AutoWidth = true;
            chkShowIconOnly.Properties.Caption = resources.GetString("chkShowIconOnly.Properties.Caption");
            chkShowIconOnly.StyleController = layoutControl1;
            // 
            // lblDisplayEachIcon
            // 
            resources.ApplyResources(lblDisplayEachIcon, "lblDisplayEachIcon");
            lblDisplayEachIcon.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblDisplayEachIcon.Appearance.Options.UseFont = true;
            lblDisplayEachIcon.Name = "lblDisplayEachIcon";
            lblDisplayEachIcon.StyleController = layoutControl1;
            // 
            // lblIcon
            // 
            resources.ApplyResources(lblIcon, "lblIcon");
            lblIcon.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblIcon.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblIcon.Appearance.Font")));
            lblIcon.Appearance.Options.UseFont = true;
            lblIcon.Name = "lblIcon";
            lblIcon.StyleController = layoutControl1;
            // 
            // edtValueFifth
            // 
            resources.ApplyResources(edtValueFifth, "edtValueFifth");
            edtValueFifth.Name = "edtValueFifth";
            edtValueFifth.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            edtValueFifth.StyleController = layoutControl1;
            // 
            // lblValue
            // 
            resources.ApplyResources(lblValue, "lblValue");
            lblValue.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblValue.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblValue.Appearance.Font")));
            lblValue.Appearance.Options.UseFont = true;
            lblValue.Name = "lblValue";
            lblValue.StyleController = layoutControl1;
            // 
            // lblType
            // 
            resources.ApplyResources(lblType, "lblType");
            lblType.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            lblType.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblType.Appearance.Font")));
            lblType.Appearance.Options.UseFont = true;
            lblType.Name = "lblType";
            lblType.StyleController = layoutControl1;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            lblFormatAllCellsBasedOnValuesLayoutControlItem,
            lblDisplayEachIconLayoutControlItem,
            lblIconLayoutControlItem,
            lblValueLayoutControlItem,
            lblTypeLayoutControlItem,
            edtIconFifthLayoutControlItem,
            edtValueFifthIsGreaterOrEqualLayoutControlItem,
            edtValueFifthLayoutControlItem,
            edtValueTypeFifthLayoutControlItem,
            edtIconForthLayoutControlItem,
            edtValueForthIsGreaterOrEqualLayoutControlItem,
            edtValueForthLayoutControlItem,
            edtValueTypeForthLayoutControlItem,
            edtIconThirdLayoutControlItem,
            edtValueThirdIsGreaterOrEqualLayoutControlItem,
            edtValueThirdLayoutControlItem,
            edtValueTypeThirdLayoutControlItem,
            edtIconSecondLayoutControlItem,
            edtValueSecondIsGreaterOrEqualLayoutControlItem,
            edtValueSecondLayoutControlItem,
            edtValueTypeSecondLayoutControlItem,
            edtIconFirstLayoutControlItem,
            formatIconStylesLayoutControlGroup,
            emptySpaceItem1,
            lblFirstLayoutControlItem,
            lblSecondLayoutControlItem,
            lblThirdLayoutControlItem,
            lblForthLayoutControlItem,
            lblFifthLayoutControlItem});
            Root.Name = "Root";
            Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 2, 2);
            Root.Size = new System.Drawing.Size(534, 227);
            Root.TextVisible = false;
            // 
            // lblFormatAllCellsBasedOnValuesLayoutControlItem
            // 
            lblFormatAllCellsBasedOnValuesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblFormatAllCellsBasedOnValuesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblFormatAllCellsBasedOnValuesLayoutControlItem.Control = lblFormatAllCellsBasedOnValues;
            lblFormatAllCellsBasedOnValuesLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            lblFormatAllCellsBasedOnValuesLayoutControlItem.Name = "lblFormatAllCellsBasedOnValuesLayoutControlItem";
            lblFormatAllCellsBasedOnValuesLayoutControlItem.Size = new System.Drawing.Size(530, 17);
            lblFormatAllCellsBasedOnValuesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblFormatAllCellsBasedOnValuesLayoutControlItem.TextVisible = false;
            // 
            // lblDisplayEachIconLayoutControlItem
            // 
            lblDisplayEachIconLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblDisplayEachIconLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblDisplayEachIconLayoutControlItem.Control = lblDisplayEachIcon;
            lblDisplayEachIconLayoutControlItem.Location = new System.Drawing.Point(0, 69);
            lblDisplayEachIconLayoutControlItem.Name = "lblDisplayEachIconLayoutControlItem";
            lblDisplayEachIconLayoutControlItem.Size = new System.Drawing.Size(530, 17);
            lblDisplayEachIconLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblDisplayEachIconLayoutControlItem.TextVisible = false;
            // 
            // lblIconLayoutControlItem
            // 
            lblIconLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblIconLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblIconLayoutControlItem.Control = lblIcon;
            lblIconLayoutControlItem.Location = new System.Drawing.Point(0, 86);
            lblIconLayoutControlItem.Name = "lblIconLayoutControlItem";
            lblIconLayoutControlItem.Size = new System.Drawing.Size(324, 17);
            lblIconLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblIconLayoutControlItem.TextVisible = false;
            // 
            // lblValueLayoutControlItem
            // 
            lblValueLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblValueLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblValueLayoutControlItem.Control = lblValue;
            lblValueLayoutControlItem.Location = new System.Drawing.Point(324, 86);
            lblValueLayoutControlItem.Name = "lblValueLayoutControlItem";
            lblValueLayoutControlItem.Size = new System.Drawing.Size(104, 17);
            lblValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblValueLayoutControlItem.TextVisible = false;
            // 
            // lblTypeLayoutControlItem
            // 
            lblTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblTypeLayoutControlItem.Control = lblType;
            lblTypeLayoutControlItem.Location = new System.Drawing.Point(428, 86);
            lblTypeLayoutControlItem.Name = "lblTypeLayoutControlItem";
            lblTypeLayoutControlItem.Size = new System.Drawing.Size(102, 17);
            lblTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblTypeLayoutControlItem.TextVisible = false;
            // 
            // edtValueFifthLayoutControlItem
            // 
            edtValueFifthLayoutControlItem.Control = edtValueFifth;
            edtValueFifthLayoutControlItem.Location = new System.Drawing.Point(322, 103);
            edtValueFifthLayoutControlItem.Name = "edtValueFifthLayoutControlItem";
            edtValueFifthLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueFifthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueFifthLayoutControlItem.TextVisible = false;
            // 
            // edtValueForthLayoutControlItem
            // 
            edtValueForthLayoutControlItem.Control = edtValueForth;
            edtValueForthLayoutControlItem.Location = new System.Drawing.Point(322, 127);
            edtValueForthLayoutControlItem.Name = "edtValueForthLayoutControlItem";
            edtValueForthLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueForthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueForthLayoutControlItem.TextVisible = false;
            // 
            // edtValueThirdLayoutControlItem
            // 
            edtValueThirdLayoutControlItem.Control = edtValueThird;
            edtValueThirdLayoutControlItem.Location = new System.Drawing.Point(322, 151);
            edtValueThirdLayoutControlItem.Name = "edtValueThirdLayoutControlItem";
            edtValueThirdLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueThirdLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueThirdLayoutControlItem.TextVisible = false;
            // 
            // edtValueSecondLayoutControlItem
            // 
            edtValueSecondLayoutControlItem.Control = edtValueSecond;
            edtValueSecondLayoutControlItem.Location = new System.Drawing.Point(322, 175);
            edtValueSecondLayoutControlItem.Name = "edtValueSecondLayoutControlItem";
            edtValueSecondLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueSecondLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueSecondLayoutControlItem.TextVisible = false;
            // 
            // formatIconStylesLayoutControlGroup
            // 
            formatIconStylesLayoutControlGroup.GroupBordersVisible = false;
            formatIconStylesLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            lblFormatStyleLayoutControlItem,
            edtFormatStyleLayoutControlItem,
            lblIconStyleLayoutControlItem,
            btnReverseIconOrderLayoutControlItem,
            edtIconSetsComboBoxLayoutControlItem,
            chkShowIconOnlyLayoutControlItem});
            formatIconStylesLayoutControlGroup.LayoutMode = LayoutMode.Table;
            formatIconStylesLayoutControlGroup.Location = new System.Drawing.Point(0, 17);
            formatIconStylesLayoutControlGroup.Name = "formatIconStylesLayoutControlGroup";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition1.Width = 68D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
            columnDefinition2.Width = 159D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition3.Width = 100D;
            formatIconStylesLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            rowDefinition2.Height = 100D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            formatIconStylesLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2});
            formatIconStylesLayoutControlGroup.Size = new System.Drawing.Size(530, 52);
            // 
            // lblFormatStyleLayoutControlItem
            // 
            lblFormatStyleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblFormatStyleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblFormatStyleLayoutControlItem.Control = lblFormatStyle;
            lblFormatStyleLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            lblFormatStyleLayoutControlItem.Name = "lblFormatStyleLayoutControlItem";
            lblFormatStyleLayoutControlItem.Size = new System.Drawing.Size(68, 26);
            lblFormatStyleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblFormatStyleLayoutControlItem.TextVisible = false;
            // 
            // lblIconStyleLayoutControlItem
            // 
            lblIconStyleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            lblIconStyleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            lblIconStyleLayoutControlItem.Control = lblIconStyle;
            lblIconStyleLayoutControlItem.Location = new System.Drawing.Point(0, 26);
            lblIconStyleLayoutControlItem.Name = "lblIconStyleLayoutControlItem";
            lblIconStyleLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            lblIconStyleLayoutControlItem.Size = new System.Drawing.Size(68, 26);
            lblIconStyleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblIconStyleLayoutControlItem.TextVisible = false;
            // 
            // btnReverseIconOrderLayoutControlItem
            // 
            btnReverseIconOrderLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            btnReverseIconOrderLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            btnReverseIconOrderLayoutControlItem.Control = btnReverseIconOrder;
            btnReverseIconOrderLayoutControlItem.Location = new System.Drawing.Point(227, 0);
            btnReverseIconOrderLayoutControlItem.Name = "btnReverseIconOrderLayoutControlItem";
            btnReverseIconOrderLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            btnReverseIconOrderLayoutControlItem.Size = new System.Drawing.Size(303, 26);
            btnReverseIconOrderLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            btnReverseIconOrderLayoutControlItem.TextVisible = false;
            // 
            // chkShowIconOnlyLayoutControlItem
            // 
            chkShowIconOnlyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            chkShowIconOnlyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            chkShowIconOnlyLayoutControlItem.Control = chkShowIconOnly;
            chkShowIconOnlyLayoutControlItem.Location = new System.Drawing.Point(227, 26);
            chkShowIconOnlyLayoutControlItem.Name = "chkShowIconOnlyLayoutControlItem";
            chkShowIconOnlyLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            chkShowIconOnlyLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            chkShowIconOnlyLayoutControlItem.Size = new System.Drawing.Size(303, 26);
            chkShowIconOnlyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            chkShowIconOnlyLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(268, 199);
            emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(262, 24);
            emptySpaceItem1.SizeConstraintsType = CYMENEX.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblFirstLayoutControlItem
            // 
            lblFirstLayoutControlItem.Control = lblFirst;
            lblFirstLayoutControlItem.Location = new System.Drawing.Point(119, 199);
            lblFirstLayoutControlItem.Name = "lblFirstLayoutControlItem";
            lblFirstLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            lblFirstLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblFirstLayoutControlItem.TextVisible = false;
            // 
            // lblSecondLayoutControlItem
            // 
            lblSecondLayoutControlItem.Control = lblSecond;
            lblSecondLayoutControlItem.Location = new System.Drawing.Point(119, 175);
            lblSecondLayoutControlItem.Name = "lblSecondLayoutControlItem";
            lblSecondLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            lblSecondLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblSecondLayoutControlItem.TextVisible = false;
            // 
            // lblThirdLayoutControlItem
            // 
            lblThirdLayoutControlItem.Control = lblThird;
            lblThirdLayoutControlItem.Location = new System.Drawing.Point(119, 151);
            lblThirdLayoutControlItem.Name = "lblThirdLayoutControlItem";
            lblThirdLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            lblThirdLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblThirdLayoutControlItem.TextVisible = false;
            // 
            // lblForthLayoutControlItem
            // 
            lblForthLayoutControlItem.Control = lblForth;
            lblForthLayoutControlItem.Location = new System.Drawing.Point(119, 127);
            lblForthLayoutControlItem.Name = "lblForthLayoutControlItem";
            lblForthLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            lblForthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblForthLayoutControlItem.TextVisible = false;
            // 
            // lblFifthLayoutControlItem
            // 
            lblFifthLayoutControlItem.Control = lblFifth;
            lblFifthLayoutControlItem.Location = new System.Drawing.Point(119, 103);
            lblFifthLayoutControlItem.Name = "lblFifthLayoutControlItem";
            lblFifthLayoutControlItem.Size = new System.Drawing.Size(149, 24);
            lblFifthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            lblFifthLayoutControlItem.TextVisible = false;
            // 
            // edtIconFirst
            // 
            resources.ApplyResources(edtIconFirst, "edtIconFirst");
            edtIconFirst.Name = "edtIconFirst";
            edtIconFirst.SelectedIcon = IconsAllRules.BlueRhombus;
            // 
            // edtValueSecondIsGreaterOrEqual
            // 
            resources.ApplyResources(edtValueSecondIsGreaterOrEqual, "edtValueSecondIsGreaterOrEqual");
            edtValueSecondIsGreaterOrEqual.Name = "edtValueSecondIsGreaterOrEqual";
            edtValueSecondIsGreaterOrEqual.Properties.AccessibleName = resources.GetString("edtValueSecondIsGreaterOrEqual.Properties.AccessibleName");
            edtValueSecondIsGreaterOrEqual.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueSecondIsGreaterOrEqual.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueSecondIsGreaterOrEqual.Properties.Buttons"))))});
            edtValueSecondIsGreaterOrEqual.Properties.DropDownRows = 2;
            edtValueSecondIsGreaterOrEqual.Properties.ShowFooter = false;
            edtValueSecondIsGreaterOrEqual.Properties.ShowHeader = false;
            edtValueSecondIsGreaterOrEqual.StyleController = layoutControl1;
            // 
            // edtValueTypeSecond
            // 
            resources.ApplyResources(edtValueTypeSecond, "edtValueTypeSecond");
            edtValueTypeSecond.Name = "edtValueTypeSecond";
            edtValueTypeSecond.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueTypeSecond.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueTypeSecond.Properties.Buttons"))))});
            edtValueTypeSecond.Properties.DropDownRows = 4;
            edtValueTypeSecond.Properties.ShowFooter = false;
            edtValueTypeSecond.Properties.ShowHeader = false;
            edtValueTypeSecond.StyleController = layoutControl1;
            // 
            // edtValueThirdIsGreaterOrEqual
            // 
            resources.ApplyResources(edtValueThirdIsGreaterOrEqual, "edtValueThirdIsGreaterOrEqual");
            edtValueThirdIsGreaterOrEqual.Name = "edtValueThirdIsGreaterOrEqual";
            edtValueThirdIsGreaterOrEqual.Properties.AccessibleName = resources.GetString("edtValueThirdIsGreaterOrEqual.Properties.AccessibleName");
            edtValueThirdIsGreaterOrEqual.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueThirdIsGreaterOrEqual.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueThirdIsGreaterOrEqual.Properties.Buttons"))))});
            edtValueThirdIsGreaterOrEqual.Properties.DropDownRows = 2;
            edtValueThirdIsGreaterOrEqual.Properties.ShowFooter = false;
            edtValueThirdIsGreaterOrEqual.Properties.ShowHeader = false;
            edtValueThirdIsGreaterOrEqual.StyleController = layoutControl1;
            // 
            // edtIconSecond
            // 
            resources.ApplyResources(edtIconSecond, "edtIconSecond");
            edtIconSecond.Name = "edtIconSecond";
            edtIconSecond.SelectedIcon = IconsAllRules.BlueRhombus;
            // 
            // edtValueForthIsGreaterOrEqual
            // 
            resources.ApplyResources(edtValueForthIsGreaterOrEqual, "edtValueForthIsGreaterOrEqual");
            edtValueForthIsGreaterOrEqual.Name = "edtValueForthIsGreaterOrEqual";
            edtValueForthIsGreaterOrEqual.Properties.AccessibleName = resources.GetString("edtValueForthIsGreaterOrEqual.Properties.AccessibleName");
            edtValueForthIsGreaterOrEqual.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueForthIsGreaterOrEqual.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueForthIsGreaterOrEqual.Properties.Buttons"))))});
            edtValueForthIsGreaterOrEqual.Properties.DropDownRows = 2;
            edtValueForthIsGreaterOrEqual.Properties.ShowFooter = false;
            edtValueForthIsGreaterOrEqual.Properties.ShowHeader = false;
            edtValueForthIsGreaterOrEqual.StyleController = layoutControl1;
            // 
            // edtValueTypeThird
            // 
            resources.ApplyResources(edtValueTypeThird, "edtValueTypeThird");
            edtValueTypeThird.Name = "edtValueTypeThird";
            edtValueTypeThird.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueTypeThird.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueTypeThird.Properties.Buttons"))))});
            edtValueTypeThird.Properties.DropDownRows = 4;
            edtValueTypeThird.Properties.ShowFooter = false;
            edtValueTypeThird.Properties.ShowHeader = false;
            edtValueTypeThird.StyleController = layoutControl1;
            // 
            // edtIconThird
            // 
            resources.ApplyResources(edtIconThird, "edtIconThird");
            edtIconThird.Name = "edtIconThird";
            edtIconThird.SelectedIcon = IconsAllRules.BlueRhombus;
            // 
            // edtValueFifthIsGreaterOrEqual
            // 
            resources.ApplyResources(edtValueFifthIsGreaterOrEqual, "edtValueFifthIsGreaterOrEqual");
            edtValueFifthIsGreaterOrEqual.Name = "edtValueFifthIsGreaterOrEqual";
            edtValueFifthIsGreaterOrEqual.Properties.AccessibleName = resources.GetString("edtValueFifthIsGreaterOrEqual.Properties.AccessibleName");
            edtValueFifthIsGreaterOrEqual.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueFifthIsGreaterOrEqual.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueFifthIsGreaterOrEqual.Properties.Buttons"))))});
            edtValueFifthIsGreaterOrEqual.Properties.DropDownRows = 2;
            edtValueFifthIsGreaterOrEqual.Properties.ShowFooter = false;
            edtValueFifthIsGreaterOrEqual.Properties.ShowHeader = false;
            edtValueFifthIsGreaterOrEqual.StyleController = layoutControl1;
            // 
            // edtValueTypeForth
            // 
            resources.ApplyResources(edtValueTypeForth, "edtValueTypeForth");
            edtValueTypeForth.Name = "edtValueTypeForth";
            edtValueTypeForth.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueTypeForth.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueTypeForth.Properties.Buttons"))))});
            edtValueTypeForth.Properties.DropDownRows = 4;
            edtValueTypeForth.Properties.ShowFooter = false;
            edtValueTypeForth.Properties.ShowHeader = false;
            edtValueTypeForth.StyleController = layoutControl1;
            // 
            // edtIconForth
            // 
            resources.ApplyResources(edtIconForth, "edtIconForth");
            edtIconForth.Name = "edtIconForth";
            edtIconForth.SelectedIcon = IconsAllRules.BlueRhombus;
            // 
            // edtFormatStyle
            // 
            resources.ApplyResources(edtFormatStyle, "edtFormatStyle");
            edtFormatStyle.Name = "edtFormatStyle";
            edtFormatStyle.Properties.AccessibleName = resources.GetString("edtFormatStyle.Properties.AccessibleName");
            edtFormatStyle.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtFormatStyle.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtFormatStyle.Properties.Buttons"))))});
            edtFormatStyle.Properties.DropDownRows = 4;
            edtFormatStyle.Properties.ShowFooter = false;
            edtFormatStyle.Properties.ShowHeader = false;
            edtFormatStyle.StyleController = layoutControl1;
            // 
            // edtIconFifth
            // 
            resources.ApplyResources(edtIconFifth, "edtIconFifth");
            edtIconFifth.Name = "edtIconFifth";
            edtIconFifth.SelectedIcon = IconsAllRules.BlueRhombus;
            // 
            // edtValueTypeFifth
            // 
            resources.ApplyResources(edtValueTypeFifth, "edtValueTypeFifth");
            edtValueTypeFifth.Name = "edtValueTypeFifth";
            edtValueTypeFifth.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtValueTypeFifth.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtValueTypeFifth.Properties.Buttons"))))});
            edtValueTypeFifth.Properties.DropDownRows = 4;
            edtValueTypeFifth.Properties.ShowFooter = false;
            edtValueTypeFifth.Properties.ShowHeader = false;
            edtValueTypeFifth.StyleController = layoutControl1;
            // 
            // edtIconSetsComboBox
            // 
            resources.ApplyResources(edtIconSetsComboBox, "edtIconSetsComboBox");
            edtIconSetsComboBox.Name = "edtIconSetsComboBox";
            edtIconSetsComboBox.Properties.AccessibleName = resources.GetString("edtIconSetsComboBox.Properties.AccessibleName");
            edtIconSetsComboBox.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            edtIconSetsComboBox.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtIconSetsComboBox.Properties.Buttons"))))});
            edtIconSetsComboBox.StyleController = layoutControl1;
            // 
            // edtIconFifthLayoutControlItem
            // 
            edtIconFifthLayoutControlItem.Control = edtIconFifth;
            edtIconFifthLayoutControlItem.Location = new System.Drawing.Point(0, 103);
            edtIconFifthLayoutControlItem.Name = "edtIconFifthLayoutControlItem";
            edtIconFifthLayoutControlItem.Size = new System.Drawing.Size(119, 24);
            edtIconFifthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtIconFifthLayoutControlItem.TextVisible = false;
            // 
            // edtValueFifthIsGreaterOrEqualLayoutControlItem
            // 
            edtValueFifthIsGreaterOrEqualLayoutControlItem.Control = edtValueFifthIsGreaterOrEqual;
            edtValueFifthIsGreaterOrEqualLayoutControlItem.Location = new System.Drawing.Point(268, 103);
            edtValueFifthIsGreaterOrEqualLayoutControlItem.Name = "edtValueFifthIsGreaterOrEqualLayoutControlItem";
            edtValueFifthIsGreaterOrEqualLayoutControlItem.Size = new System.Drawing.Size(54, 24);
            edtValueFifthIsGreaterOrEqualLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueFifthIsGreaterOrEqualLayoutControlItem.TextVisible = false;
            // 
            // edtValueTypeFifthLayoutControlItem
            // 
            edtValueTypeFifthLayoutControlItem.Control = edtValueTypeFifth;
            edtValueTypeFifthLayoutControlItem.Location = new System.Drawing.Point(426, 103);
            edtValueTypeFifthLayoutControlItem.Name = "edtValueTypeFifthLayoutControlItem";
            edtValueTypeFifthLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueTypeFifthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueTypeFifthLayoutControlItem.TextVisible = false;
            // 
            // edtIconForthLayoutControlItem
            // 
            edtIconForthLayoutControlItem.Control = edtIconForth;
            edtIconForthLayoutControlItem.Location = new System.Drawing.Point(0, 127);
            edtIconForthLayoutControlItem.Name = "edtIconForthLayoutControlItem";
            edtIconForthLayoutControlItem.Size = new System.Drawing.Size(119, 24);
            edtIconForthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtIconForthLayoutControlItem.TextVisible = false;
            // 
            // edtValueForthIsGreaterOrEqualLayoutControlItem
            // 
            edtValueForthIsGreaterOrEqualLayoutControlItem.Control = edtValueForthIsGreaterOrEqual;
            edtValueForthIsGreaterOrEqualLayoutControlItem.Location = new System.Drawing.Point(268, 127);
            edtValueForthIsGreaterOrEqualLayoutControlItem.Name = "edtValueForthIsGreaterOrEqualLayoutControlItem";
            edtValueForthIsGreaterOrEqualLayoutControlItem.Size = new System.Drawing.Size(54, 24);
            edtValueForthIsGreaterOrEqualLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueForthIsGreaterOrEqualLayoutControlItem.TextVisible = false;
            // 
            // edtValueTypeForthLayoutControlItem
            // 
            edtValueTypeForthLayoutControlItem.Control = edtValueTypeForth;
            edtValueTypeForthLayoutControlItem.Location = new System.Drawing.Point(426, 127);
            edtValueTypeForthLayoutControlItem.Name = "edtValueTypeForthLayoutControlItem";
            edtValueTypeForthLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueTypeForthLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueTypeForthLayoutControlItem.TextVisible = false;
            // 
            // edtIconThirdLayoutControlItem
            // 
            edtIconThirdLayoutControlItem.Control = edtIconThird;
            edtIconThirdLayoutControlItem.Location = new System.Drawing.Point(0, 151);
            edtIconThirdLayoutControlItem.Name = "edtIconThirdLayoutControlItem";
            edtIconThirdLayoutControlItem.Size = new System.Drawing.Size(119, 24);
            edtIconThirdLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtIconThirdLayoutControlItem.TextVisible = false;
            // 
            // edtValueThirdIsGreaterOrEqualLayoutControlItem
            // 
            edtValueThirdIsGreaterOrEqualLayoutControlItem.Control = edtValueThirdIsGreaterOrEqual;
            edtValueThirdIsGreaterOrEqualLayoutControlItem.Location = new System.Drawing.Point(268, 151);
            edtValueThirdIsGreaterOrEqualLayoutControlItem.Name = "edtValueThirdIsGreaterOrEqualLayoutControlItem";
            edtValueThirdIsGreaterOrEqualLayoutControlItem.Size = new System.Drawing.Size(54, 24);
            edtValueThirdIsGreaterOrEqualLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueThirdIsGreaterOrEqualLayoutControlItem.TextVisible = false;
            // 
            // edtValueTypeThirdLayoutControlItem
            // 
            edtValueTypeThirdLayoutControlItem.Control = edtValueTypeThird;
            edtValueTypeThirdLayoutControlItem.Location = new System.Drawing.Point(426, 151);
            edtValueTypeThirdLayoutControlItem.Name = "edtValueTypeThirdLayoutControlItem";
            edtValueTypeThirdLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueTypeThirdLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueTypeThirdLayoutControlItem.TextVisible = false;
            // 
            // edtIconSecondLayoutControlItem
            // 
            edtIconSecondLayoutControlItem.Control = edtIconSecond;
            edtIconSecondLayoutControlItem.Location = new System.Drawing.Point(0, 175);
            edtIconSecondLayoutControlItem.Name = "edtIconSecondLayoutControlItem";
            edtIconSecondLayoutControlItem.Size = new System.Drawing.Size(119, 24);
            edtIconSecondLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtIconSecondLayoutControlItem.TextVisible = false;
            // 
            // edtValueSecondIsGreaterOrEqualLayoutControlItem
            // 
            edtValueSecondIsGreaterOrEqualLayoutControlItem.Control = edtValueSecondIsGreaterOrEqual;
            edtValueSecondIsGreaterOrEqualLayoutControlItem.Location = new System.Drawing.Point(268, 175);
            edtValueSecondIsGreaterOrEqualLayoutControlItem.Name = "edtValueSecondIsGreaterOrEqualLayoutControlItem";
            edtValueSecondIsGreaterOrEqualLayoutControlItem.Size = new System.Drawing.Size(54, 24);
            edtValueSecondIsGreaterOrEqualLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueSecondIsGreaterOrEqualLayoutControlItem.TextVisible = false;
            // 
            // edtValueTypeSecondLayoutControlItem
            // 
            edtValueTypeSecondLayoutControlItem.Control = edtValueTypeSecond;
            edtValueTypeSecondLayoutControlItem.Location = new System.Drawing.Point(426, 175);
            edtValueTypeSecondLayoutControlItem.Name = "edtValueTypeSecondLayoutControlItem";
            edtValueTypeSecondLayoutControlItem.Size = new System.Drawing.Size(104, 24);
            edtValueTypeSecondLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtValueTypeSecondLayoutControlItem.TextVisible = false;
            // 
            // edtIconFirstLayoutControlItem
            // 
            edtIconFirstLayoutControlItem.Control = edtIconFirst;
            edtIconFirstLayoutControlItem.Location = new System.Drawing.Point(0, 199);
            edtIconFirstLayoutControlItem.Name = "edtIconFirstLayoutControlItem";
            edtIconFirstLayoutControlItem.Size = new System.Drawing.Size(119, 24);
            edtIconFirstLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtIconFirstLayoutControlItem.TextVisible = false;
            // 
            // edtFormatStyleLayoutControlItem
            // 
            edtFormatStyleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            edtFormatStyleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            edtFormatStyleLayoutControlItem.Control = edtFormatStyle;
            edtFormatStyleLayoutControlItem.Location = new System.Drawing.Point(68, 0);
            edtFormatStyleLayoutControlItem.Name = "edtFormatStyleLayoutControlItem";
            edtFormatStyleLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            edtFormatStyleLayoutControlItem.Size = new System.Drawing.Size(159, 26);
            edtFormatStyleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtFormatStyleLayoutControlItem.TextVisible = false;
            // 
            // edtIconSetsComboBoxLayoutControlItem
            // 
            edtIconSetsComboBoxLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            edtIconSetsComboBoxLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            edtIconSetsComboBoxLayoutControlItem.Control = edtIconSetsComboBox;
            edtIconSetsComboBoxLayoutControlItem.Location = new System.Drawing.Point(68, 26);
            edtIconSetsComboBoxLayoutControlItem.Name = "edtIconSetsComboBoxLayoutControlItem";
            edtIconSetsComboBoxLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            edtIconSetsComboBoxLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            edtIconSetsComboBoxLayoutControlItem.Size = new System.Drawing.Size(159, 26);
            edtIconSetsComboBoxLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            edtIconSetsComboBoxLayoutControlItem.TextVisible = false;
            // 
            // ConditionalFormattingIconSetsControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "ConditionalFormattingIconSetsControl";
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            layoutControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecond.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThird.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowIconOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblFormatAllCellsBasedOnValuesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblDisplayEachIconLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblIconLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThirdLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecondLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(formatIconStylesLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblFormatStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblIconStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnReverseIconOrderLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowIconOnlyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblFirstLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblSecondLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblThirdLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblForthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblFifthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecondIsGreaterOrEqual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeSecond.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThirdIsGreaterOrEqual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForthIsGreaterOrEqual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeThird.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifthIsGreaterOrEqual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeForth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtFormatStyle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeFifth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconSetsComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconFifthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueFifthIsGreaterOrEqualLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeFifthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconForthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueForthIsGreaterOrEqualLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeForthLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconThirdLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueThirdIsGreaterOrEqualLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeThirdLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconSecondLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueSecondIsGreaterOrEqualLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtValueTypeSecondLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconFirstLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtFormatStyleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edtIconSetsComboBoxLayoutControlItem)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
