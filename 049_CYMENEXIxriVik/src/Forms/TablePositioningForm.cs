/*
 * Edits a table's position through a dialog: horizontal and vertical alignment or offset, the
 * anchor each is measured from, the four distances from surrounding text, and a move-with-text
 * option. Each editor change is written straight into the controller taken from the constructor
 * parameters, and nothing is committed until OK calls ApplyChanges. Position combos accept either
 * a localized alignment caption, resolved through a map from enum value to string id, or a typed
 * distance parsed in the UI unit and stored in twips, and the handlers keep those two mutually
 * exclusive. Several handlers correct a conflicting vertical setting and push controller state
 * back into other editors, so which handlers are attached during those refreshes matters.
 */
namespace CYMENEX.IxriVik.Forms
{
    #region using
    using System;
    using System.Collections.Generic;
    using CYMENEX.Drawing;
    using CYMENEX.Office;
    using CYMENEX.Office.Design.Internal;
    using CYMENEX.Office.Model;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.TextEditController;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Design;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Menu;
    using CYMENEX.XtraLayout;
    #endregion

    [DXToolboxItem(false)]
    public partial class TablePositioningForm : XtraForm, IDXMenuManagerProvider
    {
        #region Controls
        /// <summary>
        /// Position combos accept either one of their localized alignment captions or free text
        /// holding a distance.
        /// </summary>
        protected TableRelativePositionComboBoxEdit cbHorizontalPosition;
        protected LabelControl lblHorizontal;
        protected LabelControl lblHorizontalPositionType;
        protected LabelControl lbHorizontalPosition;
        /// <summary>
        /// Anchor combos store the enum value itself in each item, so they are matched by value
        /// rather than by caption.
        /// </summary>
        protected ImageComboBoxEdit cbHorizontalPositionType;
        protected ImageComboBoxEdit cbVerticalPositionType;
        protected LabelControl lblVerticalPosition;
        protected LabelControl lblVerticalPositionType;
        protected LabelControl lblVertical;
        protected TableRelativePositionComboBoxEdit cbVerticalPosition;
        protected LabelControl lblDistancesFromText;
        /// <summary>
        /// Distance spinners are bounded only by the MinValue/MaxValue set when they are prepared.
        /// </summary>
        protected RichTextIndentEdit spnRight;
        protected RichTextIndentEdit spnLeft;
        protected RichTextIndentEdit spnBottom;
        protected RichTextIndentEdit spnTop;
        protected LabelControl lblRight;
        protected LabelControl lblLeft;
        protected LabelControl lblBottom;
        protected LabelControl lblTop;
        protected LabelControl lblOptions;
        protected CheckEdit chkMoveWithText;
        /// <summary>
        /// Cancel carries DialogResult.Cancel and has no click handler, so it closes the form
        /// without ApplyChanges and the controller's edits are not committed.
        /// </summary>
        protected SimpleButton btnCancel;
        protected SimpleButton btnOk;
        #endregion

        /// <summary>
        /// Parameters is stored before the init calls because Controller and Control read through
        /// it; handlers are attached last, so values set on editors before that point reach no
        /// handler.
        /// </summary>
        public TablePositioningForm(TablePositioningFormControllerParameters parameters)
        {
            Guard.ArgumentNotNull(parameters, "parameters");

            Parameters = parameters;
            this.InitializeComponent();
            this.InitializeForm();
            this.SubscribeControlsEvents();
        }

        private TablePositioningFormControllerParameters Parameters { get; }
        /// <summary>
        /// Controller receives every edited value, while Control supplies the UI unit and the
        /// document model's unit converter.
        /// </summary>
        private TablePositioningFormController Controller { get { return Parameters.Controller; } }
        private IRichEditControl Control { get { return Parameters.RichEditControl; } }

        /// <summary>
        /// Menus come from the host only when it is a RichEditControl; any other IRichEditControl
        /// yields null.
        /// </summary>
        IDXMenuManager IDXMenuManagerProvider.MenuManager { get { return Control as RichEditControl == null ? null : ((RichEditControl)Control).MenuManager; } }

        #region Initialize control

        /// <summary>
        /// Prepares a distance spinner to show the UI unit, convert with the document model's
        /// converter, start at the source value or at defaultValue when the source is null, and
        /// stay within the shared margin range.
        /// </summary>
        private void InitializeRichTextIndentEditCore(RichTextIndentEdit indentEdit, int? sourceValue, int defaultValue)
        {
            DocumentUnit unit = Control.InnerControl.UIUnit;
            DocumentModelUnitConverter unitConverter = Control.InnerControl.DocumentModel.UnitConverter;

            indentEdit.Properties.DefaultUnitType = unit;
            indentEdit.ValueUnitConverter = unitConverter;
            indentEdit.Value = sourceValue ?? defaultValue;
            indentEdit.Properties.MinValue = TablePositioningFormDefaults.MinMarginValue;
            indentEdit.Properties.MaxValue = TablePositioningFormDefaults.MaxMarginValue;
        }

        /// <summary>
        /// Each item carries its enum value for later matching and shows the localized caption for
        /// it; a value missing from map throws KeyNotFoundException.
        /// </summary>
        private void InitializeComboBoxItems<T>(ImageComboBoxEdit comboBoxEdit, Dictionary<T, IxriVikStringId> map, params T[] values)
        {
            foreach (T value in values)
                comboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(IxriVikLocalizer.GetString(map[value]), value, -1));
        }

        /// <summary>
        /// Position combo items hold captions only, so later lookups compare text; the UI unit is
        /// set first so typed distances are read and shown in it.
        /// </summary>
        private void InitializeComboBoxItems<T>(TableRelativePositionComboBoxEdit comboBoxEdit, Dictionary<T, IxriVikStringId> map, params T[] values)
        {
            comboBoxEdit.DefaultUnitType = Control.InnerControl.UIUnit;
            foreach (T value in values)
                comboBoxEdit.Properties.Items.Add(new ComboBoxItem(IxriVikLocalizer.GetString(map[value])));
        }

        #endregion

        /// <summary>
        /// Pushes controller state into the four combos and the checkbox; the horizontal pair fall
        /// back to form defaults when a controller value is null, while vertical position uses its
        /// own overload with a different fallback.
        /// </summary>
        private void UpdateControls()
        {
            UpdateSelectedItem(cbHorizontalPosition, Controller.HorizontalAlign, Controller.OffsetXRelative, TablePositioningFormDefaults.HorizontalAlignMode, TablePositioningFormController.HorizontalAlignModeTable);
            UpdateSelectedItem(cbHorizontalPositionType, Controller.HorizontalAnchorType, TablePositioningFormDefaults.HorizontalAnchorType);

            UpdateSelectedItem(cbVerticalPosition, Controller.VerticalAlign, Controller.OffsetYRelative, TablePositioningFormController.VerticalAlignModeTable);
            UpdateSelectedItem(cbVerticalPositionType, Controller.VerticalAnchorType, TablePositioningFormDefaults.VerticalAnchorType);

            UpdateMoveWithText();
        }

        private void UpdateMoveWithText() {
            chkMoveWithText.Checked = Controller.MoveWithText;
        }

        /// <summary>
        /// A stored offset wins over an alignment: an offset of 1440 twips, for example, is
        /// converted to the combo's unit and shown as text. Otherwise the alignment, or
        /// defaultValue when null, is mapped to its caption and selected; if no item has that
        /// caption the selection is left unchanged.
        /// </summary>
        private void UpdateSelectedItem<T>(TableRelativePositionComboBoxEdit comboBoxEdit, System.Nullable<T> value, int? relativeOffsetValue, T defaultValue, Dictionary<T, IxriVikStringId> map) where T : struct
        {
            if (relativeOffsetValue.HasValue)
            {
                comboBoxEdit.EditValue = comboBoxEdit.UiUnitConverter.ToUIUnit(relativeOffsetValue.Value, comboBoxEdit.DefaultUnitType).ToString();
                return;
            }

            int? selectedIndex = FindSelectedIndex(comboBoxEdit, value ?? defaultValue, map);
            if (selectedIndex != -1)
                comboBoxEdit.SelectedIndex = selectedIndex.Value;
        }

        private void UpdateSelectedItem(TableRelativePositionComboBoxEdit comboBoxEdit, VerticalAlignMode? value, int? relativeOffsetValue, Dictionary<VerticalAlignMode, IxriVikStringId> map)
        {
            if (relativeOffsetValue.HasValue)
            {
                comboBoxEdit.EditValue = comboBoxEdit.UiUnitConverter.ToUIUnit(relativeOffsetValue.Value, comboBoxEdit.DefaultUnitType).ToString();
                return;
            }

            // With no named alignment the table is placed by offset, so a default vertical offset
            // is shown rather than an empty combo.
            if (value == null || value == VerticalAlignMode.None)
            {
                comboBoxEdit.EditValue = TablePositioningFormDefaults.OffsetYRelative;
                return;
            }

            int? selectedIndex = value == null ? -1 : FindSelectedIndex(comboBoxEdit, value.Value, map);
            if (selectedIndex != -1)
                comboBoxEdit.SelectedIndex = selectedIndex.Value;
        }

        /// <summary>
        /// Matches by stored item value; with no match EditValue is set to 0.
        /// </summary>
        private void UpdateSelectedItem<T>(ImageComboBoxEdit comboBoxEdit, System.Nullable<T> value, T defaultValue) where T : struct
        {
            int? selectedIndex = FindSelectedIndex(comboBoxEdit, value ?? defaultValue);
            if (selectedIndex != -1)
                comboBoxEdit.SelectedIndex = selectedIndex.Value;
            else
                comboBoxEdit.EditValue = 0;
        }

        /// <summary>
        /// Linear scan comparing each item with the localized caption of value; returns the first
        /// matching index, or -1.
        /// </summary>
        private int? FindSelectedIndex<T>(ComboBoxEdit comboBoxEdit, T value, Dictionary<T, IxriVikStringId> map)
        {
            string text = IxriVikLocalizer.GetString(map[value]);

            for (int i = 0; i < comboBoxEdit.Properties.Items.Count; i++)
                if (comboBoxEdit.Properties.Items[i].Equals(text))
                    return i;

            return -1;
        }

        private int? FindSelectedIndex<T>(ComboBoxEdit comboBoxEdit, T value)
        {
            for (int i = 0; i < comboBoxEdit.Properties.Items.Count; i++)
                if (comboBoxEdit.Properties.Items[i].Equals(value.ToString()))
                   return i;
            
            return -1;
        }

        /// <summary>
        /// Items are cast to ComboBoxItem and compared by stored Value, which works because
        /// InitializeComboBoxItems adds them with their enum values.
        /// </summary>
        private int? FindSelectedIndex<T>(ImageComboBoxEdit comboBoxEdit, T value)
        {
            for (int i = 0; i < comboBoxEdit.Properties.Items.Count; i++)
                if (((ComboBoxItem)comboBoxEdit.Properties.Items[i]).Value.Equals(value))
                    return i;

            return -1;
        }

        #region Events

        /// <summary>
        /// Every handler attached here must also be removed in UnsubsribeControlsEvents, which is
        /// used to refresh an editor without its handler writing back.
        /// </summary>
        private void SubscribeControlsEvents()
        {
            spnLeft.ValueChanged += this.LeftMarginValueChanged;
            spnTop.ValueChanged += this.TopMarginValueChanged;
            spnRight.ValueChanged += this.RightMarginValueChanged;
            spnBottom.ValueChanged += this.BottomMarginValueChanged;

            cbHorizontalPosition.EditValueChanged += this.HorizontalPositionValueChanged;
            cbHorizontalPositionType.EditValueChanged += this.HorizontalPositionTypeValueChanged;

            cbVerticalPosition.EditValueChanged += this.VerticalPositionValueChanged;
            cbVerticalPositionType.EditValueChanged += this.VerticalPositionTypeValueChanged;

            chkMoveWithText.CheckedChanged += this.ChkMoveWithTextCheckedChanged;
        }

        private void UnsubsribeControlsEvents()
        {
            spnLeft.ValueChanged -= this.LeftMarginValueChanged;
            spnTop.ValueChanged -= this.TopMarginValueChanged;
            spnRight.ValueChanged -= this.RightMarginValueChanged;
            spnBottom.ValueChanged -= this.BottomMarginValueChanged;

            cbHorizontalPosition.EditValueChanged -= this.HorizontalPositionValueChanged;
            cbHorizontalPositionType.EditValueChanged -= this.HorizontalPositionTypeValueChanged;

            cbVerticalPosition.EditValueChanged -= this.VerticalPositionValueChanged;
            cbVerticalPositionType.EditValueChanged -= this.VerticalPositionTypeValueChanged;

            chkMoveWithText.CheckedChanged -= this.ChkMoveWithTextCheckedChanged;
        }

        /// <summary>
        /// The spinner value goes to the controller unchecked; the spinner's own MinValue/MaxValue
        /// are the only bounds.
        /// </summary>
        private void LeftMarginValueChanged(object sender, System.EventArgs e)
        {
            Controller.MarginLeft = spnLeft.Value;
        }

        private void TopMarginValueChanged(object sender, EventArgs e)
        {
            Controller.MarginTop = spnTop.Value;
        }

        private void RightMarginValueChanged(object sender, EventArgs e)
        {
            Controller.MarginRight = spnRight.Value;
        }

        private void BottomMarginValueChanged(object sender, EventArgs e)
        {
            Controller.MarginBottom = spnBottom.Value;
        }

        private void HorizontalPositionValueChanged(object sender, EventArgs e)
        {
            // A caption sets the alignment and clears the X offset; a typed distance sets the
            // offset and forces the alignment to None, so only one of them is in effect.
            OnCbEditValueChanged(cbHorizontalPosition,
                 TablePositioningFormController.HorizontalAlignModeTable,
                 value => { Controller.HorizontalAlign = value; Controller.OffsetXRelative = null; },
                 value => { Controller.OffsetXRelative = value; Controller.HorizontalAlign = HorizontalAlignMode.None; });
        }

        private void HorizontalPositionTypeValueChanged(object sender, EventArgs e)
        {
            OnCbEditValueChanged(cbHorizontalPositionType,
                TablePositioningFormController.HorizontalAnchorTypesTable,
                value => Controller.HorizontalAnchorType = value);
        }

        private void VerticalPositionValueChanged(object sender, EventArgs e)
        {
            OnCbEditValueChanged(cbVerticalPosition,
                 TablePositioningFormController.VerticalAlignModeTable,
                 value => { Controller.VerticalAlign = value; Controller.OffsetYRelative = null; },
                 value => { Controller.OffsetYRelative = value; Controller.VerticalAlign = VerticalAlignMode.None; });

            // A named vertical alignment is not kept together with a Paragraph anchor, so the
            // anchor moves to Margin. The anchor combo is refreshed with handlers attached, which
            // re-enters VerticalPositionTypeValueChanged and so also refreshes the checkbox.
            if (Controller.VerticalAlign != VerticalAlignMode.None && Controller.VerticalAnchorType == VerticalAnchorTypes.Paragraph) {
                Controller.VerticalAnchorType = VerticalAnchorTypes.Margin;
                UpdateSelectedItem(cbVerticalPositionType, Controller.VerticalAnchorType, TablePositioningFormDefaults.VerticalAnchorType);
            }
        }

        private void VerticalPositionTypeValueChanged(object sender, EventArgs e)
        {
            OnCbEditValueChanged(cbVerticalPositionType,
                TablePositioningFormController.VerticalAnchorTypesTable,
                value => Controller.VerticalAnchorType = value);

            // The reverse rule: choosing Paragraph drops a named alignment to None. Refreshing the
            // position combo then shows the default offset text, and its handler runs again on
            // that text.
            if(Controller.VerticalAnchorType == VerticalAnchorTypes.Paragraph && Controller.VerticalAlign != VerticalAlignMode.None) 
            {
                Controller.VerticalAlign = VerticalAlignMode.None;
                UpdateSelectedItem(cbVerticalPosition, Controller.VerticalAlign, Controller.OffsetYRelative, TablePositioningFormController.VerticalAlignModeTable);
            }

            // The checkbox is reloaded from the controller with handlers detached, so setting
            // Checked here does not call SetMoveWithText back.
            UnsubsribeControlsEvents();
            UpdateMoveWithText();
            SubscribeControlsEvents();
        }

        private void ChkMoveWithTextCheckedChanged(object sender, EventArgs e) 
        {
            // After the toggle both vertical combos are reloaded from the controller, with the
            // anchor falling back to Paragraph when null; these refreshes also run the combo
            // handlers.
            Controller.SetMoveWithText(chkMoveWithText.Checked);
            UpdateSelectedItem(cbVerticalPosition, Controller.VerticalAlign, Controller.OffsetYRelative, TablePositioningFormController.VerticalAlignModeTable);
            UpdateSelectedItem(cbVerticalPositionType, Controller.VerticalAnchorType, VerticalAnchorTypes.Paragraph);
        }

        /// <summary>
        /// Resolves the editor text to an enum key through the captions in map. On a miss the
        /// setter still runs with default(T), and false tells the caller to try other readings of
        /// the text.
        /// </summary>
        private bool OnCbEditValueChanged<T>(ComboBoxEdit comboBoxEdit, Dictionary<T, IxriVikStringId> map, Action<T?> alignSetter) where T : struct
        {
            T? align = FindEnumValue(map, comboBoxEdit.EditValue.ToString());
            if (align != null)
            {
                alignSetter(align.Value);
                return true;
            }

            alignSetter(default(T));
            return false;
        }

        /// <summary>
        /// Fallback order: a known caption first; else a distance such as 2.5 in the combo's unit,
        /// converted to twips and passed to relativeOffsetSetter, which also resets the alignment;
        /// else alignSetter(null). Because the base overload already ran alignSetter(default(T)) on
        /// a miss, whichever setter runs here overrides that value.
        /// </summary>
        private void OnCbEditValueChanged<T>(TableRelativePositionComboBoxEdit comboBoxEdit, Dictionary<T, IxriVikStringId> map, Action<T?> alignSetter, Action<int> relativeOffsetSetter) where T : struct
        {
            if (OnCbEditValueChanged(comboBoxEdit, map, alignSetter))
                return;

            UIUnit value;
            if (UIUnit.TryParse(comboBoxEdit.EditValue.ToString(), comboBoxEdit.DefaultUnitType, out value))
                relativeOffsetSetter(comboBoxEdit.UiUnitConverter.ToTwipsUnit(value));
            else 
                alignSetter(null);
        }

        /// <summary>
        /// The first map entry whose localized caption equals value is returned; null when no
        /// caption matches, as with typed numeric text.
        /// </summary>
        private T? FindEnumValue<T>(Dictionary<T, IxriVikStringId> map, string value) where T : struct
        {
            foreach (KeyValuePair<T, IxriVikStringId> value2 in map)
            {
                string str = IxriVikLocalizer.GetString(value2.Value);
                if (value.ToString() == str)
                    return value2.Key;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// ApplyChanges commits the controller's accumulated edits; handlers are then detached so
        /// editor changes while the form closes no longer reach the controller, and setting
        /// DialogResult closes a modal form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Controller.ApplyChanges();
            UnsubsribeControlsEvents();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer-created components; disposed in Dispose only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Hosts every editor in a fixed-size table of four columns and twelve rows.
        /// </summary>
        private LayoutControl tablePositioningFormLayoutControl;
        private LayoutControlGroup Root;
        private LayoutControlItem lblHorizontalLayoutControlItem;
        private LayoutControlItem lbHorizontalPositionLayoutControlItem;
        private LayoutControlItem cbHorizontalPositionLayoutControlItem;
        private LayoutControlItem lblHorizontalPositionTypeLayoutControlItem;
        private LayoutControlItem cbHorizontalPositionTypeLayoutControlItem;
        private LayoutControlItem lblVerticalLayoutControlItem;
        private LayoutControlItem lblVerticalPositionLayoutControlItem;
        private LayoutControlItem cbVerticalPositionLayoutControlItem;
        private LayoutControlItem lblVerticalPositionTypeLayoutControlItem;
        private LayoutControlItem cbVerticalPositionTypeLayoutControlItem;
        private LayoutControlItem lblDistancesFromTextLayoutControlItem;
        private LayoutControlItem lblTopLayoutControlItem;
        private LayoutControlItem spnTopLayoutControlItem;
        private LayoutControlItem lblBottomLayoutControlItem;
        private LayoutControlItem spnBottomLayoutControlItem;
        private LayoutControlItem lblLeftLayoutControlItem;
        private LayoutControlItem spnLeftLayoutControlItem;
        private LayoutControlItem lblRightLayoutControlItem;
        private LayoutControlItem spnRightLayoutControlItem;
        private LayoutControlItem lblOptionsLayoutControlItem;
        private LayoutControlItem chkMoveWithTextLayoutControlItem;
        private LayoutControlItem btnOkLayoutControlItem;
        private LayoutControlItem btnCancelLayoutControlItem;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(TablePositioningForm));
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.ColumnDefinition columnDefinition4 = new CYMENEX.XtraLayout.ColumnDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition5 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition6 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition7 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition8 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition9 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition10 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition11 = new CYMENEX.XtraLayout.RowDefinition();
            CYMENEX.XtraLayout.RowDefinition rowDefinition12 = new CYMENEX.XtraLayout.RowDefinition();
            this.cbHorizontalPosition = new CYMENEX.IxriVik.Design.TableRelativePositionComboBoxEdit();
            this.tablePositioningFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.chkMoveWithText = new CYMENEX.XtraEditors.CheckEdit();
            this.lblOptions = new CYMENEX.XtraEditors.LabelControl();
            this.lblHorizontal = new CYMENEX.XtraEditors.LabelControl();
            this.spnRight = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.lbHorizontalPosition = new CYMENEX.XtraEditors.LabelControl();
            this.lblRight = new CYMENEX.XtraEditors.LabelControl();
            this.spnLeft = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.spnBottom = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.lblLeft = new CYMENEX.XtraEditors.LabelControl();
            this.lblHorizontalPositionType = new CYMENEX.XtraEditors.LabelControl();
            this.spnTop = new CYMENEX.IxriVik.Design.RichTextIndentEdit();
            this.cbHorizontalPositionType = new CYMENEX.XtraEditors.ImageComboBoxEdit();
            this.lblBottom = new CYMENEX.XtraEditors.LabelControl();
            this.lblVertical = new CYMENEX.XtraEditors.LabelControl();
            this.lblVerticalPosition = new CYMENEX.XtraEditors.LabelControl();
            this.cbVerticalPosition = new CYMENEX.IxriVik.Design.TableRelativePositionComboBoxEdit();
            this.lblTop = new CYMENEX.XtraEditors.LabelControl();
            this.lblVerticalPositionType = new CYMENEX.XtraEditors.LabelControl();
            this.lblDistancesFromText = new CYMENEX.XtraEditors.LabelControl();
            this.cbVerticalPositionType = new CYMENEX.XtraEditors.ImageComboBoxEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblHorizontalLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lbHorizontalPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cbHorizontalPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblHorizontalPositionTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cbHorizontalPositionTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblVerticalLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblVerticalPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cbVerticalPositionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblVerticalPositionTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.cbVerticalPositionTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblDistancesFromTextLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblTopLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spnTopLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblBottomLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spnBottomLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblLeftLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spnLeftLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblRightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.spnRightLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblOptionsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkMoveWithTextLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePositioningFormLayoutControl)).BeginInit();
            this.tablePositioningFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkMoveWithText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnLeft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnBottom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnTop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPositionType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPositionType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHorizontalLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbHorizontalPositionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPositionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHorizontalPositionTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPositionTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerticalLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerticalPositionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPositionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerticalPositionTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPositionTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDistancesFromTextLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTopLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnTopLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBottomLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnBottomLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLeftLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnLeftLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRightLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOptionsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMoveWithTextLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            this.SuspendLayout();
            this.cbHorizontalPosition.DefaultUnitType = CYMENEX.Office.DocumentUnit.Document;
            resources.ApplyResources(this.cbHorizontalPosition, "cbHorizontalPosition");
            this.cbHorizontalPosition.Name = "cbHorizontalPosition";
            this.cbHorizontalPosition.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbHorizontalPosition.Properties.Buttons"))))});
            this.cbHorizontalPosition.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // tablePositioningFormLayoutControl
            // 
            this.tablePositioningFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.tablePositioningFormLayoutControl, "tablePositioningFormLayoutControl");
            this.tablePositioningFormLayoutControl.Controls.Add(this.btnCancel);
            this.tablePositioningFormLayoutControl.Controls.Add(this.btnOk);
            this.tablePositioningFormLayoutControl.Controls.Add(this.chkMoveWithText);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblOptions);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblHorizontal);
            this.tablePositioningFormLayoutControl.Controls.Add(this.spnRight);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lbHorizontalPosition);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblRight);
            this.tablePositioningFormLayoutControl.Controls.Add(this.spnLeft);
            this.tablePositioningFormLayoutControl.Controls.Add(this.cbHorizontalPosition);
            this.tablePositioningFormLayoutControl.Controls.Add(this.spnBottom);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblLeft);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblHorizontalPositionType);
            this.tablePositioningFormLayoutControl.Controls.Add(this.spnTop);
            this.tablePositioningFormLayoutControl.Controls.Add(this.cbHorizontalPositionType);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblBottom);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblVertical);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblVerticalPosition);
            this.tablePositioningFormLayoutControl.Controls.Add(this.cbVerticalPosition);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblTop);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblVerticalPositionType);
            this.tablePositioningFormLayoutControl.Controls.Add(this.lblDistancesFromText);
            this.tablePositioningFormLayoutControl.Controls.Add(this.cbVerticalPositionType);
            this.tablePositioningFormLayoutControl.Name = "tablePositioningFormLayoutControl";
            this.tablePositioningFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(958, 175, 650, 400);
            this.tablePositioningFormLayoutControl.Root = this.Root;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.tablePositioningFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkMoveWithText
            // 
            this.chkMoveWithText.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkMoveWithText, "chkMoveWithText");
            this.chkMoveWithText.Name = "chkMoveWithText";
            this.chkMoveWithText.Properties.AutoWidth = true;
            this.chkMoveWithText.Properties.Caption = resources.GetString("chkMoveWithText.Properties.Caption");
            this.chkMoveWithText.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblOptions
            // 
            resources.ApplyResources(this.lblOptions, "lblOptions");
            this.lblOptions.LineVisible = true;
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblHorizontal
            // 
            resources.ApplyResources(this.lblHorizontal, "lblHorizontal");
            this.lblHorizontal.LineVisible = true;
            this.lblHorizontal.Name = "lblHorizontal";
            this.lblHorizontal.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // spnRight
            // 
            resources.ApplyResources(this.spnRight, "spnRight");
            this.spnRight.Name = "spnRight";
            this.spnRight.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.spnRight.Properties.IsValueInPercent = false;
            this.spnRight.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lbHorizontalPosition
            // 
            resources.ApplyResources(this.lbHorizontalPosition, "lbHorizontalPosition");
            this.lbHorizontalPosition.Name = "lbHorizontalPosition";
            this.lbHorizontalPosition.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblRight
            // 
            resources.ApplyResources(this.lblRight, "lblRight");
            this.lblRight.Name = "lblRight";
            this.lblRight.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // spnLeft
            // 
            resources.ApplyResources(this.spnLeft, "spnLeft");
            this.spnLeft.Name = "spnLeft";
            this.spnLeft.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.spnLeft.Properties.IsValueInPercent = false;
            this.spnLeft.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // spnBottom
            // 
            resources.ApplyResources(this.spnBottom, "spnBottom");
            this.spnBottom.Name = "spnBottom";
            this.spnBottom.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.spnBottom.Properties.IsValueInPercent = false;
            this.spnBottom.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblLeft
            // 
            resources.ApplyResources(this.lblLeft, "lblLeft");
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblHorizontalPositionType
            // 
            resources.ApplyResources(this.lblHorizontalPositionType, "lblHorizontalPositionType");
            this.lblHorizontalPositionType.Name = "lblHorizontalPositionType";
            this.lblHorizontalPositionType.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // spnTop
            // 
            resources.ApplyResources(this.spnTop, "spnTop");
            this.spnTop.Name = "spnTop";
            this.spnTop.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
            this.spnTop.Properties.IsValueInPercent = false;
            this.spnTop.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // cbHorizontalPositionType
            // 
            resources.ApplyResources(this.cbHorizontalPositionType, "cbHorizontalPositionType");
            this.cbHorizontalPositionType.Name = "cbHorizontalPositionType";
            this.cbHorizontalPositionType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbHorizontalPositionType.Properties.Buttons"))))});
            this.cbHorizontalPositionType.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblBottom
            // 
            resources.ApplyResources(this.lblBottom, "lblBottom");
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblVertical
            // 
            resources.ApplyResources(this.lblVertical, "lblVertical");
            this.lblVertical.LineVisible = true;
            this.lblVertical.Name = "lblVertical";
            this.lblVertical.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblVerticalPosition
            // 
            resources.ApplyResources(this.lblVerticalPosition, "lblVerticalPosition");
            this.lblVerticalPosition.Name = "lblVerticalPosition";
            this.lblVerticalPosition.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // cbVerticalPosition
            // 
            this.cbVerticalPosition.DefaultUnitType = CYMENEX.Office.DocumentUnit.Document;
            resources.ApplyResources(this.cbVerticalPosition, "cbVerticalPosition");
            this.cbVerticalPosition.Name = "cbVerticalPosition";
            this.cbVerticalPosition.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbVerticalPosition.Properties.Buttons"))))});
            this.cbVerticalPosition.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblTop
            // 
            resources.ApplyResources(this.lblTop, "lblTop");
            this.lblTop.Name = "lblTop";
            this.lblTop.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblVerticalPositionType
            // 
            resources.ApplyResources(this.lblVerticalPositionType, "lblVerticalPositionType");
            this.lblVerticalPositionType.Name = "lblVerticalPositionType";
            this.lblVerticalPositionType.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // lblDistancesFromText
            // 
            resources.ApplyResources(this.lblDistancesFromText, "lblDistancesFromText");
            this.lblDistancesFromText.LineVisible = true;
            this.lblDistancesFromText.Name = "lblDistancesFromText";
            this.lblDistancesFromText.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // cbVerticalPositionType
            // 
            resources.ApplyResources(this.cbVerticalPositionType, "cbVerticalPositionType");
            this.cbVerticalPositionType.Name = "cbVerticalPositionType";
            this.cbVerticalPositionType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbVerticalPositionType.Properties.Buttons"))))});
            this.cbVerticalPositionType.StyleController = this.tablePositioningFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblHorizontalLayoutControlItem,
            this.lbHorizontalPositionLayoutControlItem,
            this.cbHorizontalPositionLayoutControlItem,
            this.lblHorizontalPositionTypeLayoutControlItem,
            this.cbHorizontalPositionTypeLayoutControlItem,
            this.lblVerticalLayoutControlItem,
            this.lblVerticalPositionLayoutControlItem,
            this.cbVerticalPositionLayoutControlItem,
            this.lblVerticalPositionTypeLayoutControlItem,
            this.cbVerticalPositionTypeLayoutControlItem,
            this.lblDistancesFromTextLayoutControlItem,
            this.lblTopLayoutControlItem,
            this.spnTopLayoutControlItem,
            this.lblBottomLayoutControlItem,
            this.spnBottomLayoutControlItem,
            this.lblLeftLayoutControlItem,
            this.spnLeftLayoutControlItem,
            this.lblRightLayoutControlItem,
            this.spnRightLayoutControlItem,
            this.lblOptionsLayoutControlItem,
            this.chkMoveWithTextLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem});
            this.Root.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.Root.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition1.Width = 68D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition2.Width = 77D;
            columnDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition3.Width = 77D;
            columnDefinition4.SizeType = System.Windows.Forms.SizeType.Absolute;
            columnDefinition4.Width = 77D;
            this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3,
            columnDefinition4});
            rowDefinition1.Height = 17D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition2.Height = 17D;
            rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition3.Height = 24D;
            rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition4.Height = 17D;
            rowDefinition4.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition5.Height = 17D;
            rowDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition6.Height = 24D;
            rowDefinition6.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition7.Height = 17D;
            rowDefinition7.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition8.Height = 24D;
            rowDefinition8.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition9.Height = 24D;
            rowDefinition9.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition10.Height = 17D;
            rowDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition11.Height = 24D;
            rowDefinition11.SizeType = System.Windows.Forms.SizeType.Absolute;
            rowDefinition12.Height = 27D;
            rowDefinition12.SizeType = System.Windows.Forms.SizeType.Absolute;
            this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3,
            rowDefinition4,
            rowDefinition5,
            rowDefinition6,
            rowDefinition7,
            rowDefinition8,
            rowDefinition9,
            rowDefinition10,
            rowDefinition11,
            rowDefinition12});
            this.Root.Size = new System.Drawing.Size(319, 269);
            this.Root.TextVisible = false;
            // 
            // lblHorizontalLayoutControlItem
            // 
            this.lblHorizontalLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblHorizontalLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblHorizontalLayoutControlItem.Control = this.lblHorizontal;
            this.lblHorizontalLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblHorizontalLayoutControlItem.Name = "lblHorizontalLayoutControlItem";
            this.lblHorizontalLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 4;
            this.lblHorizontalLayoutControlItem.Size = new System.Drawing.Size(299, 17);
            this.lblHorizontalLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblHorizontalLayoutControlItem.TextVisible = false;
            // 
            // lbHorizontalPositionLayoutControlItem
            // 
            this.lbHorizontalPositionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lbHorizontalPositionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lbHorizontalPositionLayoutControlItem.Control = this.lbHorizontalPosition;
            this.lbHorizontalPositionLayoutControlItem.Location = new System.Drawing.Point(0, 17);
            this.lbHorizontalPositionLayoutControlItem.Name = "lbHorizontalPositionLayoutControlItem";
            this.lbHorizontalPositionLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.lbHorizontalPositionLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lbHorizontalPositionLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lbHorizontalPositionLayoutControlItem.Size = new System.Drawing.Size(145, 17);
            this.lbHorizontalPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lbHorizontalPositionLayoutControlItem.TextVisible = false;
            // 
            // cbHorizontalPositionLayoutControlItem
            // 
            this.cbHorizontalPositionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.cbHorizontalPositionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.cbHorizontalPositionLayoutControlItem.Control = this.cbHorizontalPosition;
            this.cbHorizontalPositionLayoutControlItem.Location = new System.Drawing.Point(0, 34);
            this.cbHorizontalPositionLayoutControlItem.Name = "cbHorizontalPositionLayoutControlItem";
            this.cbHorizontalPositionLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.cbHorizontalPositionLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.cbHorizontalPositionLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.cbHorizontalPositionLayoutControlItem.Size = new System.Drawing.Size(145, 24);
            this.cbHorizontalPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cbHorizontalPositionLayoutControlItem.TextVisible = false;
            // 
            // lblHorizontalPositionTypeLayoutControlItem
            // 
            this.lblHorizontalPositionTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblHorizontalPositionTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblHorizontalPositionTypeLayoutControlItem.Control = this.lblHorizontalPositionType;
            this.lblHorizontalPositionTypeLayoutControlItem.Location = new System.Drawing.Point(145, 17);
            this.lblHorizontalPositionTypeLayoutControlItem.Name = "lblHorizontalPositionTypeLayoutControlItem";
            this.lblHorizontalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblHorizontalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.lblHorizontalPositionTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblHorizontalPositionTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblHorizontalPositionTypeLayoutControlItem.Size = new System.Drawing.Size(154, 17);
            this.lblHorizontalPositionTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblHorizontalPositionTypeLayoutControlItem.TextVisible = false;
            // 
            // cbHorizontalPositionTypeLayoutControlItem
            // 
            this.cbHorizontalPositionTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.cbHorizontalPositionTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.cbHorizontalPositionTypeLayoutControlItem.Control = this.cbHorizontalPositionType;
            this.cbHorizontalPositionTypeLayoutControlItem.Location = new System.Drawing.Point(145, 34);
            this.cbHorizontalPositionTypeLayoutControlItem.Name = "cbHorizontalPositionTypeLayoutControlItem";
            this.cbHorizontalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.cbHorizontalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.cbHorizontalPositionTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.cbHorizontalPositionTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.cbHorizontalPositionTypeLayoutControlItem.Size = new System.Drawing.Size(154, 24);
            this.cbHorizontalPositionTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cbHorizontalPositionTypeLayoutControlItem.TextVisible = false;
            // 
            // lblVerticalLayoutControlItem
            // 
            this.lblVerticalLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblVerticalLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblVerticalLayoutControlItem.Control = this.lblVertical;
            this.lblVerticalLayoutControlItem.Location = new System.Drawing.Point(0, 58);
            this.lblVerticalLayoutControlItem.Name = "lblVerticalLayoutControlItem";
            this.lblVerticalLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 4;
            this.lblVerticalLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblVerticalLayoutControlItem.Size = new System.Drawing.Size(299, 17);
            this.lblVerticalLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblVerticalLayoutControlItem.TextVisible = false;
            // 
            // lblVerticalPositionLayoutControlItem
            // 
            this.lblVerticalPositionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblVerticalPositionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblVerticalPositionLayoutControlItem.Control = this.lblVerticalPosition;
            this.lblVerticalPositionLayoutControlItem.Location = new System.Drawing.Point(0, 75);
            this.lblVerticalPositionLayoutControlItem.Name = "lblVerticalPositionLayoutControlItem";
            this.lblVerticalPositionLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.lblVerticalPositionLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblVerticalPositionLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblVerticalPositionLayoutControlItem.Size = new System.Drawing.Size(145, 17);
            this.lblVerticalPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblVerticalPositionLayoutControlItem.TextVisible = false;
            // 
            // cbVerticalPositionLayoutControlItem
            // 
            this.cbVerticalPositionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.cbVerticalPositionLayoutControlItem.Control = this.cbVerticalPosition;
            this.cbVerticalPositionLayoutControlItem.Location = new System.Drawing.Point(0, 92);
            this.cbVerticalPositionLayoutControlItem.Name = "cbVerticalPositionLayoutControlItem";
            this.cbVerticalPositionLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.cbVerticalPositionLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.cbVerticalPositionLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.cbVerticalPositionLayoutControlItem.Size = new System.Drawing.Size(145, 24);
            this.cbVerticalPositionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cbVerticalPositionLayoutControlItem.TextVisible = false;
            // 
            // lblVerticalPositionTypeLayoutControlItem
            // 
            this.lblVerticalPositionTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblVerticalPositionTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblVerticalPositionTypeLayoutControlItem.Control = this.lblVerticalPositionType;
            this.lblVerticalPositionTypeLayoutControlItem.Location = new System.Drawing.Point(145, 75);
            this.lblVerticalPositionTypeLayoutControlItem.Name = "lblVerticalPositionTypeLayoutControlItem";
            this.lblVerticalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblVerticalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.lblVerticalPositionTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblVerticalPositionTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblVerticalPositionTypeLayoutControlItem.Size = new System.Drawing.Size(154, 17);
            this.lblVerticalPositionTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblVerticalPositionTypeLayoutControlItem.TextVisible = false;
            // 
            // cbVerticalPositionTypeLayoutControlItem
            // 
            this.cbVerticalPositionTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.cbVerticalPositionTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.cbVerticalPositionTypeLayoutControlItem.Control = this.cbVerticalPositionType;
            this.cbVerticalPositionTypeLayoutControlItem.Location = new System.Drawing.Point(145, 92);
            this.cbVerticalPositionTypeLayoutControlItem.Name = "cbVerticalPositionTypeLayoutControlItem";
            this.cbVerticalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.cbVerticalPositionTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.cbVerticalPositionTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.cbVerticalPositionTypeLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.cbVerticalPositionTypeLayoutControlItem.Size = new System.Drawing.Size(154, 24);
            this.cbVerticalPositionTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.cbVerticalPositionTypeLayoutControlItem.TextVisible = false;
            // 
            // lblDistancesFromTextLayoutControlItem
            // 
            this.lblDistancesFromTextLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblDistancesFromTextLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblDistancesFromTextLayoutControlItem.Control = this.lblDistancesFromText;
            this.lblDistancesFromTextLayoutControlItem.Location = new System.Drawing.Point(0, 116);
            this.lblDistancesFromTextLayoutControlItem.Name = "lblDistancesFromTextLayoutControlItem";
            this.lblDistancesFromTextLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 4;
            this.lblDistancesFromTextLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.lblDistancesFromTextLayoutControlItem.Size = new System.Drawing.Size(299, 17);
            this.lblDistancesFromTextLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblDistancesFromTextLayoutControlItem.TextVisible = false;
            // 
            // lblTopLayoutControlItem
            // 
            this.lblTopLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTopLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblTopLayoutControlItem.Control = this.lblTop;
            this.lblTopLayoutControlItem.Location = new System.Drawing.Point(0, 133);
            this.lblTopLayoutControlItem.Name = "lblTopLayoutControlItem";
            this.lblTopLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.lblTopLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblTopLayoutControlItem.Size = new System.Drawing.Size(68, 24);
            this.lblTopLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblTopLayoutControlItem.TextVisible = false;
            // 
            // spnTopLayoutControlItem
            // 
            this.spnTopLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.spnTopLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.spnTopLayoutControlItem.Control = this.spnTop;
            this.spnTopLayoutControlItem.Location = new System.Drawing.Point(68, 133);
            this.spnTopLayoutControlItem.Name = "spnTopLayoutControlItem";
            this.spnTopLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.spnTopLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.spnTopLayoutControlItem.Size = new System.Drawing.Size(77, 24);
            this.spnTopLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.spnTopLayoutControlItem.TextVisible = false;
            // 
            // lblBottomLayoutControlItem
            // 
            this.lblBottomLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblBottomLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblBottomLayoutControlItem.Control = this.lblBottom;
            this.lblBottomLayoutControlItem.Location = new System.Drawing.Point(0, 157);
            this.lblBottomLayoutControlItem.Name = "lblBottomLayoutControlItem";
            this.lblBottomLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblBottomLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblBottomLayoutControlItem.Size = new System.Drawing.Size(68, 24);
            this.lblBottomLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblBottomLayoutControlItem.TextVisible = false;
            // 
            // spnBottomLayoutControlItem
            // 
            this.spnBottomLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.spnBottomLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.spnBottomLayoutControlItem.Control = this.spnBottom;
            this.spnBottomLayoutControlItem.Location = new System.Drawing.Point(68, 157);
            this.spnBottomLayoutControlItem.Name = "spnBottomLayoutControlItem";
            this.spnBottomLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.spnBottomLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.spnBottomLayoutControlItem.Size = new System.Drawing.Size(77, 24);
            this.spnBottomLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.spnBottomLayoutControlItem.TextVisible = false;
            // 
            // lblLeftLayoutControlItem
            // 
            this.lblLeftLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblLeftLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblLeftLayoutControlItem.Control = this.lblLeft;
            this.lblLeftLayoutControlItem.Location = new System.Drawing.Point(145, 133);
            this.lblLeftLayoutControlItem.Name = "lblLeftLayoutControlItem";
            this.lblLeftLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblLeftLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.lblLeftLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblLeftLayoutControlItem.Size = new System.Drawing.Size(77, 24);
            this.lblLeftLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblLeftLayoutControlItem.TextVisible = false;
            // 
            // spnLeftLayoutControlItem
            // 
            this.spnLeftLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.spnLeftLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.spnLeftLayoutControlItem.Control = this.spnLeft;
            this.spnLeftLayoutControlItem.Location = new System.Drawing.Point(222, 133);
            this.spnLeftLayoutControlItem.Name = "spnLeftLayoutControlItem";
            this.spnLeftLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.spnLeftLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.spnLeftLayoutControlItem.Size = new System.Drawing.Size(77, 24);
            this.spnLeftLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.spnLeftLayoutControlItem.TextVisible = false;
            // 
            // lblRightLayoutControlItem
            // 
            this.lblRightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblRightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblRightLayoutControlItem.Control = this.lblRight;
            this.lblRightLayoutControlItem.Location = new System.Drawing.Point(145, 157);
            this.lblRightLayoutControlItem.Name = "lblRightLayoutControlItem";
            this.lblRightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.lblRightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblRightLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.lblRightLayoutControlItem.Size = new System.Drawing.Size(77, 24);
            this.lblRightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblRightLayoutControlItem.TextVisible = false;
            // 
            // spnRightLayoutControlItem
            // 
            this.spnRightLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.spnRightLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.spnRightLayoutControlItem.Control = this.spnRight;
            this.spnRightLayoutControlItem.Location = new System.Drawing.Point(222, 157);
            this.spnRightLayoutControlItem.Name = "spnRightLayoutControlItem";
            this.spnRightLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.spnRightLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.spnRightLayoutControlItem.Size = new System.Drawing.Size(77, 24);
            this.spnRightLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.spnRightLayoutControlItem.TextVisible = false;
            // 
            // lblOptionsLayoutControlItem
            // 
            this.lblOptionsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblOptionsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblOptionsLayoutControlItem.Control = this.lblOptions;
            this.lblOptionsLayoutControlItem.Location = new System.Drawing.Point(0, 181);
            this.lblOptionsLayoutControlItem.Name = "lblOptionsLayoutControlItem";
            this.lblOptionsLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 4;
            this.lblOptionsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 9;
            this.lblOptionsLayoutControlItem.Size = new System.Drawing.Size(299, 17);
            this.lblOptionsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblOptionsLayoutControlItem.TextVisible = false;
            // 
            // chkMoveWithTextLayoutControlItem
            // 
            this.chkMoveWithTextLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkMoveWithTextLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkMoveWithTextLayoutControlItem.Control = this.chkMoveWithText;
            this.chkMoveWithTextLayoutControlItem.Location = new System.Drawing.Point(0, 198);
            this.chkMoveWithTextLayoutControlItem.Name = "chkMoveWithTextLayoutControlItem";
            this.chkMoveWithTextLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 4;
            this.chkMoveWithTextLayoutControlItem.OptionsTableLayoutItem.RowIndex = 10;
            this.chkMoveWithTextLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(14, 2, 2, 2);
            this.chkMoveWithTextLayoutControlItem.Size = new System.Drawing.Size(299, 24);
            this.chkMoveWithTextLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkMoveWithTextLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(145, 222);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.btnOkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 11;
            this.btnOkLayoutControlItem.Size = new System.Drawing.Size(77, 27);
            this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(222, 222);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.btnCancelLayoutControlItem.OptionsTableLayoutItem.RowIndex = 11;
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(77, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // TablePositioningForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tablePositioningFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TablePositioningForm";
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tablePositioningFormLayoutControl)).EndInit();
            this.tablePositioningFormLayoutControl.ResumeLayout(false);
            this.tablePositioningFormLayoutControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkMoveWithText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnLeft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnBottom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnTop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPositionType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPositionType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHorizontalLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbHorizontalPositionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPositionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblHorizontalPositionTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbHorizontalPositionTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerticalLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerticalPositionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPositionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerticalPositionTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVerticalPositionTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblDistancesFromTextLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTopLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnTopLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblBottomLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnBottomLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLeftLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnLeftLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnRightLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblOptionsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMoveWithTextLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
