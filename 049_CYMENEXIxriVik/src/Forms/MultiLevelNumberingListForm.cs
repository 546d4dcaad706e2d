/*
 * Dialog for editing the levels of a multi-level numbered list. The constructor builds the
 * controls, sets up indent unit conversion and range validation for the start value, points the
 * controller at the chosen level, and fills the controls from it. Each control's handler writes
 * its value back into the controller; picking another level in the list box calls the controller's
 * ApplyChanges, moves EditedLevelIndex and refreshes every control. A DisplayFormatHelper bound to
 * the rich-edit box converts between the controller's DisplayFormat string and that box's content.
 * The latest validation result for the start value decides whether ApplyChanges reaches the base
 * class.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Localization;
using CYMENEX.Localization.Compatibility;
using CYMENEX.Office.Internal;
using CYMENEX.Office.NumberConverters;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraLayout;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Forms.Design;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Unicode;
using CYMENEX.IxriVik.Utils.Localization;
namespace CYMENEX.IxriVik.Forms {
	[DXToolboxItem(false)]
	public partial class MultiLevelNumberingListForm : NumberingListFormsBase {
		DXValidationProvider validationProvider;
		ConditionValidationRule rangeValidationRule;
		readonly DisplayFormatHelper displayFormatHelper;
		/// <summary>
		/// Holds the result of the last validation of edtStart. While it is false, ApplyChanges
		/// does nothing, so an out-of-range start value cannot be applied.
		/// </summary>
		private bool isCloseForm = true;
		/// <summary>
		/// Builds the controls only: no controller data, validation provider or format helper is
		/// set up, which is why UpdateNumberFormat checks the helper for null.
		/// </summary>
		public MultiLevelNumberingListForm() {
			InitializeComponent();
		}
		public MultiLevelNumberingListForm(ListLevelCollection<ListLevel> levels, int levelIndex, RichEditControl control, int startNumber, IFormOwner formOwner)
			: base(levels, levelIndex, control, formOwner) {
			InitializeComponent();
			InitializeForm();
			InitializeValidationProvider();
			// Created after InitializeComponent because it wraps edtNumberFormat, and after the
			// base constructor because it reads the controller's edited levels.
			displayFormatHelper = new DisplayFormatHelper(edtNumberFormat, Controller.EditedLevels, levelIndex);
			Controller.Start = startNumber;
			Controller.EditedLevelIndex = levelIndex;
			Controller.Start = startNumber;
			UpdateForm();
		}
		public new MultiLevelNumberingListFormController Controller { get { return (MultiLevelNumberingListFormController)base.Controller; } }
		protected override BulletedListFormController CreateController(ListLevelCollection<ListLevel> sourceLevels) {
			return new MultiLevelNumberingListFormController(sourceLevels);
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			UpdateNumberFormat();
		}
		void InitializeForm() {
			edtAligned.ValueUnitConverter = Control.DocumentModel.UnitConverter;
			edtIndent.ValueUnitConverter = Control.DocumentModel.UnitConverter;
			edtAligned.Properties.DefaultUnitType = Control.InnerControl.UIUnit;
			edtIndent.Properties.DefaultUnitType = Control.InnerControl.UIUnit;
		}
		/// <summary>
		/// Also reached when Enter is pressed in the number-format box.
		/// </summary>
		public override void ApplyChanges() {
			if(isCloseForm)
				base.ApplyChanges();
		}
		protected override void UpdateFormCore() {
			base.UpdateFormCore();
			// The two indent editors are always passed to the controller together by
			// OnAlignedValueChanged and OnIndentValueChanged.
			edtAligned.Value = Controller.CalculateFirstLineIndent();
			edtIndent.Value = Controller.LeftIndent;
			edtDisplayFormat.DisplayFormat = Controller.Format;
			edtDisplayFormat.Properties.LanguageService = Control.GetService<IInputLanguageService>();
			edtNumberingAlignment.NumberingAlignment = Controller.Alignment;
			edtStart.Value = Controller.Start;
			UpdateNumberFormat();
			edtStart.Value = Controller.Start;
			lBoxLevel.SelectedIndex = Controller.EditedLevelIndex;
			UpdateSeparator();
		}
		protected internal override void SubscribeControlsEvents() {
			base.SubscribeControlsEvents();
			edtAligned.ValueChanged += OnAlignedValueChanged;
			edtIndent.ValueChanged += OnIndentValueChanged;
			edtDisplayFormat.SelectedIndexChanged += OnFormatValueChanged;
			edtNumberingAlignment.SelectedIndexChanged += OnAlignmentValueChanged;
			edtStart.ValueChanged += OnStartValueChanged;
			edtStart.TextChanged += OnStartTextChanged;
			edtNumberFormat.KeyDown += OnNumberFormatKeyDown;
			edtNumberFormat.ContentChanged += OnDisplayFormatChanged;
			lBoxLevel.SelectedIndexChanged += OnLevelSelectedIndexChanged;
			edtFollowNumber.SelectedIndexChanged += OnFollowNumberSelectedIndexChanged;
		}
		protected internal override void UnsubscribeControlsEvents() {
			base.UnsubscribeControlsEvents();
			edtAligned.ValueChanged -= OnAlignedValueChanged;
			edtIndent.ValueChanged -= OnIndentValueChanged;
			edtDisplayFormat.SelectedIndexChanged -= OnFormatValueChanged;
			edtNumberingAlignment.SelectedIndexChanged -= OnAlignmentValueChanged;
			edtStart.ValueChanged -= OnStartValueChanged;
			edtStart.TextChanged -= OnStartTextChanged;
			edtNumberFormat.KeyDown -= OnNumberFormatKeyDown;
			edtNumberFormat.ContentChanged -= OnDisplayFormatChanged;
			lBoxLevel.SelectedIndexChanged -= OnLevelSelectedIndexChanged;
			edtFollowNumber.SelectedIndexChanged -= OnFollowNumberSelectedIndexChanged;
		}
		/// <summary>
		/// Tab moves focus to the display-format editor, and Enter applies the dialog, subject to
		/// isCloseForm.
		/// </summary>
		void OnNumberFormatKeyDown(object sender, KeyEventArgs e) {
			switch(e.KeyCode) {
				case Keys.Tab:
					ChangeFocus();
					break;
				case Keys.Enter:
					ApplyChanges();
					break;
			}
		}
		void OnAlignedValueChanged(object sender, EventArgs e) {
			Controller.AssignControllerIndentValues(edtAligned.Value, edtIndent.Value);
		}
		void OnIndentValueChanged(object sender, EventArgs e) {
			Controller.AssignControllerIndentValues(edtAligned.Value, edtIndent.Value);
		}
		/// <summary>
		/// The allowed range comes from the ordinal converter the controller returns for the
		/// current level's number format; OnFormatValueChanged rebuilds it whenever that format
		/// changes.
		/// </summary>
		protected internal void InitializeValidationProvider() {
			validationProvider = new DXValidationProvider();
			rangeValidationRule = new ConditionValidationRule();
			rangeValidationRule.ConditionOperator = ConditionOperator.Between;
			OrdinalBasedNumberConverter converter = Controller.GetOrdinalNumberConverter();
			long minValue = converter.MinValue;
			long maxValue = converter.MaxValue;
			UpdateValidationRuleValues(minValue, maxValue);
			validationProvider.SetValidationRule(edtStart, rangeValidationRule);
			UpdateMinAndMaxValueStart(minValue, maxValue);
		}
		/// <summary>
		/// The spin editor never goes below zero even if the converter allows it: a MinValue of -5
		/// gives an editor minimum of 0, while the validation rule keeps -5.
		/// </summary>
		protected internal virtual void UpdateMinAndMaxValueStart(long minValue, long maxValue) {
			edtStart.Properties.MinValue = Math.Max(0, minValue);
			edtStart.Properties.MaxValue = maxValue;
		}
		/// <summary>
		/// The localized message receives the bounds as its two format arguments, so the user sees
		/// the exact range for the current format.
		/// </summary>
		protected internal virtual void UpdateValidationRuleValues(long minValue, long maxValue) {
			rangeValidationRule.Value1 = minValue;
			rangeValidationRule.Value2 = maxValue;
			string errorText = IxriVikLocalizer.GetString(IxriVikStringId.Msg_InvalidIntegerValueRange);
			rangeValidationRule.ErrorText = string.Format(errorText, minValue, maxValue);
			validationProvider.SetValidationRule(edtStart, rangeValidationRule);
		}
		public virtual void OnFormatValueChanged(object sender, EventArgs e) {
			Controller.Format = edtDisplayFormat.DisplayFormat;
			OrdinalBasedNumberConverter ordinalBasedNumberConverter = Controller.GetOrdinalNumberConverter();
			long minValue = ordinalBasedNumberConverter.MinValue;
			long maxValue = ordinalBasedNumberConverter.MaxValue;
			UpdateValidationRuleValues(minValue, maxValue);
			// The value is read before the bounds change and written back afterwards, so the
			// user's number is kept. Validate then decides whether it fits the new format's range
			// and sets isCloseForm.
			int lastCorrectlyIndex = (int)edtStart.Value;
			UpdateMinAndMaxValueStart(minValue, maxValue);
			edtStart.Value = lastCorrectlyIndex;
			isCloseForm = validationProvider.Validate(edtStart);
			UpdateNumberFormat();
		}
		protected internal virtual void OnAlignmentValueChanged(object sender, EventArgs e) {
			Controller.Alignment = edtNumberingAlignment.NumberingAlignment;
		}
		protected internal virtual void OnStartValueChanged(object sender, EventArgs e) {
			// IsFloatValue is false and the mask allows digits only, so the decimal converts to a
			// whole number.
			Controller.Start = Convert.ToInt32(edtStart.Value);
			UpdateNumberFormat();
		}
		/// <summary>
		/// The helper is null when the parameterless constructor was used.
		/// </summary>
		protected internal void UpdateNumberFormat() {
			if(displayFormatHelper != null)
				displayFormatHelper.SetDisplayFormat(Controller.DisplayFormat);
		}
		void OnDisplayFormatChanged(object sender, EventArgs e) {
			// Reads the text the user typed in the rich-edit box back into the controller's
			// DisplayFormat string.
			Controller.DisplayFormat = displayFormatHelper.GetDisplayFormatString();
		}
		void OnStartTextChanged(object sender, EventArgs e) {
			isCloseForm = validationProvider.Validate(edtStart);
		}
		protected internal void ChangeFocus() {
			edtDisplayFormat.Focus();
		}
		/// <summary>
		/// Maps the separator to a combo index: tab gives 0, space gives 1, and any other character
		/// gives 2. OnFollowNumberSelectedIndexChanged maps these indexes back to tab, space and
		/// '\0'.
		/// </summary>
		protected internal virtual void UpdateSeparator() {
			switch(Controller.Separator) {
				case '\t':
					edtFollowNumber.SelectedIndex = 0;
					return;
				case ' ':
					edtFollowNumber.SelectedIndex = 1;
					return;
				default:
					edtFollowNumber.SelectedIndex = 2;
					return;
			}
		}
		/// <summary>
		/// The controller's ApplyChanges runs while EditedLevelIndex still points at the previous
		/// level, before the index moves and UpdateForm reloads every control from the newly
		/// selected level.
		/// </summary>
		void OnLevelSelectedIndexChanged(object sender, EventArgs e) {
			Controller.ApplyChanges();
			Controller.EditedLevelIndex = lBoxLevel.SelectedIndex;
			UpdateForm();
		}
		void OnFollowNumberSelectedIndexChanged(object sender, EventArgs e) {
			switch(edtFollowNumber.SelectedIndex) {
				case 0:
					Controller.Separator = '\t';
					return;
				case 1:
					Controller.Separator = ' ';
					break;
				default:
					Controller.Separator = '\0';
					break;
			}
		}
		void OnBtnFontClick(object sender, EventArgs e) {
			OnFontClick(sender, e);
		}
		void OnBtnOkClick(object sender, EventArgs e) {
			OnOkClick(sender, e);
		}
	}
}
