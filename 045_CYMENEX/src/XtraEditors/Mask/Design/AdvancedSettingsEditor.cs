/*
 * Builds the "advanced" page of the mask settings form, a two-column table with one label and one
 * editor per mask property, and writes edits straight back to the MaskSettings object. Setting
 * ViewModel stores the view model in the MVVM context, then binds its AdvancedMaskProperties list
 * as the items source. Each item is cast to a PropertyDescriptor, wrapped in a PropertyContainer
 * and placed in its own table row. PropertyContainer picks an editor from the property type,
 * including two lookup editors for cultures and types, and copies values both ways between the
 * editor and the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing.Design;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;

using CYMENEX.Utils;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.MVVM;
using CYMENEX.Utils.Plugins;
using CYMENEX.Data;
using CYMENEX.Data.Common;
using CYMENEX.Data.Mask;
using CYMENEX.Data.Mask.Context;

using CYMENEX.XtraEditors.Controls.Repository;
using CYMENEX.XtraEditors.Repository;
using System.ComponentModel.Design;
using CYMENEX.XtraEditors.Mask.Drawing;
using CYMENEX.XtraEditors.Controls;
using System.Linq.Expressions;
using CYMENEX.Utils.MVVM;
using CYMENEX.Utils.Layout;

namespace CYMENEX.XtraEditors.Mask.Design {
    [ToolboxItem(false)]
    public class AdvancedSettingsEditor : MaskSettingsForm.PropertyEditorBase, IItemsControlLayout<AdvancedSettingsEditor.PropertyContainer> {
        private System.ComponentModel.IContainer components;
        private CYMENEX.Utils.Layout.TablePanel pnlProperties;
        private CYMENEX.Utils.MVVM.MVVMContext mvvmContext;
        /// <summary>
        /// Points the items-source binding at the Containers list, so it has somewhere to keep the
        /// containers it creates.
        /// </summary>
        Expression<Func<IEnumerable<PropertyContainer>>> ISupportItemsSource<PropertyContainer>.Selector {
            get { return () => Containers; }
        }
        public AdvancedSettingsEditor() {
            // Assigned before InitializeComponent so the list already exists when the
            // designer-created MVVM context starts working with this control.
            Containers = new List<PropertyContainer>();
            InitializeComponent();
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AdvancedSettingsEditorViewBase ViewModel {
            // Returns null until the MVVM context has created a view model, so callers must check
            // for null before using it.
            get { return mvvmContext.IsViewModelCreated ? mvvmContext.GetViewModel<AdvancedSettingsEditorViewBase>() : null; }
            set {
                // In design mode the value is dropped and no bindings are made, so the designer
                // never builds live property editors.
                if(mvvmContext.IsDesignMode)
                    return;
                InitializeViewModel(value);
                // Must run after InitializeViewModel: the fluent API reads the view model that was
                // just stored.
                InitializeBindings();
            }
        }
        public List<PropertyContainer> Containers { get; private set; }
        void InitializeViewModel(AdvancedSettingsEditorViewBase value) {
            mvvmContext.SetViewModel(typeof(AdvancedSettingsEditorViewBase), value);
        }
        void InitializeBindings() {
            MVVMContextFluentAPI<AdvancedSettingsEditorViewBase> fluentAPI = this.mvvmContext.OfType<AdvancedSettingsEditorViewBase>();
            // Binds AdvancedMaskProperties as the items source; every element of that sequence
            // reaches CreateContainerForItem and PrepareContainerForItem below.
            fluentAPI.SetItemsSourceBinding(this, x => x.AdvancedMaskProperties, null);
        }
        void IItemsControlLayout<PropertyContainer>.SuspendLayout() {
            // Clears every control and row, so a full rebuild starts from an empty table and never
            // keeps rows from an earlier item set.
            pnlProperties.SuspendLayout();
            pnlProperties.Controls.Clear();
            pnlProperties.Rows.Clear();
        }
        void IItemsControlLayout<PropertyContainer>.ResumeLayout() {
            // A trailing relative row soaks up the leftover height, which keeps the auto-sized
            // property rows packed at the top.
            pnlProperties.Rows.Add(TablePanelEntityStyle.Relative, 1.0f, true);
            pnlProperties.ResumeLayout();
        }
        PropertyContainer IItemsControl<PropertyContainer>.CreateContainerForItem(object item) {
            var fluentAPI = this.mvvmContext.OfType<AdvancedSettingsEditorViewBase>();
            // The mask manager type is passed on because a property of type Type gets a shorter
            // list of choices when the manager is numeric.
            return new PropertyContainer((PropertyDescriptor)item, fluentAPI.ViewModel.MaskManagerType);
        }
        bool IItemsControl<PropertyContainer>.IsContainerForItem(PropertyContainer container, object item) {
            // Returning false means no item counts as its own container, so every item gets a new
            // PropertyContainer.
            return false;
        }
        void IItemsControl<PropertyContainer>.PrepareContainerForItem(PropertyContainer container, object item) {
            // The editor is bound first, so it already shows the current settings value when it is
            // added to the panel.
            container.BindEditor(ViewModel.MaskSettings);
            pnlProperties.SuspendLayout();
            pnlProperties.Rows.Add(container.Row);
            pnlProperties.Controls.Add(container.Label);
            pnlProperties.Controls.Add(container.Editor);
            // The row's index is looked up after it is added, since SetCell needs the position and
            // not the row object.
            int rowIndex = pnlProperties.Rows.IndexOf(container.Row);
            // The flag is true when the editor is not a CheckEdit; the checks below use it as
            // named.
            bool isCheckEdit = !(container.Editor is CheckEdit);
            // With an ordinary editor the label takes column 0 and the editor column 1. With a
            // CheckEdit the editor starts at column 0 and spans both columns, and the label, which
            // is hidden for a CheckEdit, is put in column 1.
            pnlProperties.SetCell(container.Label, rowIndex, isCheckEdit ? 0 : 1);
            pnlProperties.SetCell(container.Editor, rowIndex, isCheckEdit ? 1 : 0);
            pnlProperties.SetColumnSpan(container.Editor, isCheckEdit ? 1 : 2);
            pnlProperties.ResumeLayout();
        }
        void IItemsControl<PropertyContainer>.ClearContainerForItem(PropertyContainer container, object item) {
            pnlProperties.SuspendLayout();
            // Controls and the row are removed before disposal, so the panel never lays out
            // controls that have already been disposed.
            pnlProperties.Controls.Remove(container.Label);
            pnlProperties.Controls.Remove(container.Editor);
            pnlProperties.Rows.Remove(container.Row);
            pnlProperties.ResumeLayout();
            // Unbinding before Dispose stops the edit-value change made while clearing from being
            // written into the settings.
            container.UnbindEditor();
            container.Dispose();
        }
        protected override void Dispose(bool disposing) {
            // components owns the MVVM context, so the context is disposed here together with the
            // control.
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.pnlProperties = new CYMENEX.Utils.Layout.TablePanel();
            this.mvvmContext = new CYMENEX.Utils.MVVM.MVVMContext(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlProperties
            // 
            this.pnlProperties.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
                new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.AutoSize, 1F),
                new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F)});
            this.pnlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProperties.Location = new System.Drawing.Point(10, 30);
            this.pnlProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.Size = new System.Drawing.Size(230, 370);
            this.pnlProperties.TabIndex = 0;
            // 
            // mvvmContext
            // 
            this.mvvmContext.ContainerControl = this;
            this.mvvmContext.ViewModelType = typeof(AdvancedSettingsEditorViewModel);
            // 
            // AdvancedSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlProperties);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AdvancedSettingsEditor";
            this.Padding = new System.Windows.Forms.Padding(10, 30, 10, 0);
            this.Size = new System.Drawing.Size(250, 400);
            ((System.ComponentModel.ISupportInitialize)(this.pnlProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Lookup editor for a culture property. Its edit value is a culture name string:
        /// "invariant" for the invariant culture, or null for the default entry, which shows as
        /// "(Default)" through NullText.
        /// </summary>
        sealed class CulturesLookUpEdit : LookUpEdit {
            const string DefaultName = "(Default)";
            const string InvariantName = "(Invariant)";
            sealed class Culture {
                /// <summary>
                /// One list shared by all instances and filled at most once by EnsureAllCultures.
                /// Every editor gets the same list as its DataSource.
                /// </summary>
                static readonly List<Culture> cultures = new List<Culture>();
                public Culture(CultureInfo cultureInfo) {
                    Name = GetName(cultureInfo);
                    DisplayName = GetText(cultureInfo);
                    htmlText = GetHtmlText(cultureInfo);
                }
                public string Name { get; private set; }
                public string DisplayName { get; private set; }
                readonly string htmlText;
                public static string GetHtmlText(object culture) {
                    // Handed the raw row object by the draw handler; any row that is not a Culture
                    // draws as empty text.
                    return (culture is Culture) ? ((Culture)culture).htmlText : string.Empty;
                }
                static string GetName(CultureInfo cultureInfo) {
                    if(cultureInfo == null)
                        return null;
                    if(cultureInfo == CultureInfo.InvariantCulture)
                        return "invariant";
                    return cultureInfo.Name;
                }
                static string GetText(CultureInfo culture) {
                    if(culture == null)
                        return DefaultName;
                    if(culture == CultureInfo.InvariantCulture)
                        return InvariantName;
                    if(string.IsNullOrEmpty(culture.Name))
                        return culture.DisplayName;
                    // Example: a culture named "en-US" shows as "en-US" followed by a space and
                    // its DisplayName. A culture with an empty name shows only its DisplayName.
                    return culture.Name + " " + culture.DisplayName;
                }
                static string GetHtmlText(CultureInfo culture) {
                    if(culture == null)
                        return DefaultName;
                    if(culture == CultureInfo.InvariantCulture)
                        return InvariantName;
                    if(string.IsNullOrEmpty(culture.Name))
                        return culture.DisplayName;
                    // Same text as GetText, but the display name is wrapped in a color tag so it
                    // draws dimmed next to the culture code.
                    return culture.Name + " <color=@disabledtext>" + culture.DisplayName + "</color>";
                }
                internal static List<Culture> EnsureAllCultures() {
                    // The lock guards the check-then-fill, so two editors created at once on
                    // different threads cannot both fill the shared list.
                    lock(cultures) {
                        if(cultures.Count == 0) {
                            var converter = MaskSettings.CultureInfoConverter;
                            var cultureInfos = converter.GetStandardValues();
                            // One extra slot is reserved for the null "(Default)" entry, which is
                            // always added first at index 0.
                            cultures.Capacity = cultureInfos.Count + 1;
                            cultures.Add(new Culture(null));
                            foreach(CultureInfo cultureInfo in cultureInfos)
                                cultures.Add(new Culture(cultureInfo));
                        }
                        return cultures;
                    }
                }
            }
            public CulturesLookUpEdit() {
                this.Properties.BeginInit();
                // Buttons are Clear at index 0 and Combo at index 1; setting index 1 makes the
                // combo button the action button.
                this.Properties.ActionButtonIndex = 1;
                this.Properties.Buttons.AddRange(new EditorButton[] {
                        new CYMENEX.XtraEditors.Repository.ClearButton(),
                        new EditorButton(ButtonPredefines.Combo)
                    });
                this.Properties.Columns.AddRange(new LookUpColumnInfo[] {
                        new LookUpColumnInfo("Name", "Name") { Visible = false },
                        new LookUpColumnInfo("DisplayName", "DisplayName")
                    });
                // ValueMember "Name" makes the edit value the culture name string produced by
                // GetName, not a CultureInfo.
                this.Properties.DataSource = Culture.EnsureAllCultures();
                this.Properties.ValueMember = "Name";
                this.Properties.DisplayMember = "DisplayName";
                this.Properties.NullText = DefaultName;
                this.Properties.SearchMode = SearchMode.AutoSearch;
                this.Properties.ShowHeader = false;
                this.Properties.PopupWidthMode = PopupWidthMode.Content;
                this.Properties.EndInit();
                // The handler is attached after EndInit and replaces the default cell text with
                // the two-part HTML text.
                this.Properties.CustomDrawCell += Properties_CustomDrawCell;
            }
            void Properties_CustomDrawCell(object sender, CYMENEX.XtraEditors.Popup.LookUpCustomDrawCellArgs e) {
                e.DrawHtmlText(Culture.GetHtmlText(e.Row));
                // Setting Handled stops the default cell drawing, so the text is not drawn twice.
                e.Handled = true;
            }
            protected override bool AllowDefaultClearButtonAction {
                get { return true; }
            }
        }
        /// <summary>
        /// Lookup editor for a property of type Type. Its edit value is a Type object, or null for
        /// the "(Default)" entry.
        /// </summary>
        sealed class TypesLookUpEdit : LookUpEdit {
            const string DefaultName = "(Default)";
            sealed class TypeInfo {
                public TypeInfo(Type type) {
                    Type = type;
                    DisplayName = GetText(type);
                    htmlText = GetHtmlText(type);
                }
                public Type Type { get; private set; }
                public string DisplayName { get; private set; }
                readonly string htmlText;
                public static string GetHtmlText(object culture) {
                    // Any row object that is not a TypeInfo draws as an empty string.
                    return (culture is TypeInfo) ? ((TypeInfo)culture).htmlText : string.Empty;
                }
                static string GetText(Type type) {
                    if(type == null)
                        return DefaultName;
                    return type.Name;
                }
                static string GetHtmlText(Type type) {
                    if(type == null)
                        return DefaultName;
                    // Example: typeof(int) shows as "Int32" with "System.Int32" dimmed after it.
                    return type.Name + " <color=@disabledtext>" + type.FullName + "</color>";
                }
                internal static List<TypeInfo> EnsureTypeInfos(Type[] types) {
                    // The list is local, so each call builds a new list: a null entry first, then
                    // one entry per given type, in order.
                    var typeInfos = new List<TypeInfo>();
                    if(typeInfos.Count == 0) {
                        typeInfos.Capacity = types.Length + 1;
                        typeInfos.Add(new TypeInfo(null));
                        foreach(var cultureInfo in types)
                            typeInfos.Add(new TypeInfo(cultureInfo));
                    }
                    return typeInfos;
                }
            }
            public TypesLookUpEdit(Type[] types) {
                this.Properties.BeginInit();
                this.Properties.ActionButtonIndex = 1;
                this.Properties.Buttons.AddRange(new EditorButton[] {
                        new CYMENEX.XtraEditors.Repository.ClearButton(),
                        new EditorButton(ButtonPredefines.Combo)
                    });
                this.Properties.Columns.AddRange(new LookUpColumnInfo[] {
                        new LookUpColumnInfo("Name", "Name") { Visible = false },
                        new LookUpColumnInfo("DisplayName", "DisplayName")
                    });
                this.Properties.DataSource = TypeInfo.EnsureTypeInfos(types);
                // ValueMember "Type" puts the Type object itself into EditValue, and
                // OnEditValueChanged assigns it as is because it matches a Type property.
                this.Properties.ValueMember = "Type";
                this.Properties.DisplayMember = "DisplayName";
                this.Properties.NullText = DefaultName;
                // Free typing is switched off, so a value can only be picked from the list.
                this.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                this.Properties.ShowHeader = false;
                this.Properties.PopupWidthMode = PopupWidthMode.Content;
                this.Properties.EndInit();
                this.Properties.CustomDrawCell += Properties_CustomDrawCell;
            }
            void Properties_CustomDrawCell(object sender, CYMENEX.XtraEditors.Popup.LookUpCustomDrawCellArgs e) {
                e.DrawHtmlText(TypeInfo.GetHtmlText(e.Row));
                e.Handled = true;
            }
            protected override bool AllowDefaultClearButtonAction {
                get { return true; }
            }
        }
        /// <summary>
        /// Owns one label, one editor and one table row for a single mask property, and copies its
        /// value between the editor and a MaskSettings object while bound.
        /// </summary>
        public class PropertyContainer : IDisposable {
            static readonly Type[] BasicTypes = new Type[] {
                        typeof(string),
                        typeof(int),
                        typeof(long),
                        typeof(float),
                        typeof(double),
                        typeof(decimal),
                        typeof(byte),
                        typeof(sbyte),
                        typeof(ushort),
                        typeof(short),
                        typeof(ulong),
                        typeof(object)
                    };
            /// <summary>
            /// The same types as BasicTypes without object; offered when the mask manager is a
            /// NumericMaskManager or derives from it.
            /// </summary>
            static readonly Type[] NumericValueTypes = new Type[] {
                        typeof(string),
                        typeof(int),
                        typeof(long),
                        typeof(float),
                        typeof(double),
                        typeof(decimal),
                        typeof(byte),
                        typeof(sbyte),
                        typeof(ushort),
                        typeof(short),
                        typeof(ulong),
                    };
            internal readonly PropertyDescriptor descriptor;
            readonly LabelControl label;
            readonly BaseEdit editor;
            /// <summary>
            /// Null while unbound; OnEditValueChanged writes nothing when this is null.
            /// </summary>
            MaskSettings maskSettings;
            public LabelControl Label {
                get { return label; }
            }
            public BaseEdit Editor {
                get { return editor; }
            }
            public readonly TablePanelRow Row = new TablePanelRow(TablePanelEntityStyle.AutoSize, 1.0f);
            public PropertyContainer(PropertyDescriptor descriptor, Type maskManagerType) {
                this.descriptor = descriptor;
                label = new LabelControl();
                label.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
                label.Dock = System.Windows.Forms.DockStyle.Fill;
                label.Text = descriptor.DisplayName + ":";
                label.AutoSizeMode = LabelAutoSizeMode.Horizontal;
                label.Appearance.TextOptions.VAlignment = VertAlignment.Center;
                // The descriptor is kept in both Tag values, so code holding only a control can
                // find its property.
                label.Tag = descriptor;
                Type type = descriptor.PropertyType;
                // A Nullable<T> property is reduced to T for editor selection, and the flag keeps
                // whether null input must be allowed.
                bool isNullable = Nullable.GetUnderlyingType(type) != null;
                type = Nullable.GetUnderlyingType(type) ?? type;
                // These checks are not exclusive: each matching check assigns editor again, so a
                // later match replaces an earlier one, and the culture check comes last.
                if(type == typeof(bool)) {
                    CheckEdit checkEdit = new CheckEdit();
                    checkEdit.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
                    checkEdit.Properties.AllowGrayed = isNullable;
                    checkEdit.Text = descriptor.DisplayName;
                    editor = checkEdit;
                    // A CheckEdit shows the property name as its own caption, so the separate
                    // label is hidden.
                    label.Visible = false;
                }
                Type digitType;
                if(DefaultEditorsRepository.IsNumeric(type, out digitType)) {
                    TextEdit textEdit = new TextEdit();
                    DefaultEditorsRepository.InitializeDefaultEditMaskForNumericType(textEdit.Properties, digitType);
                    textEdit.Properties.AllowNullInput = isNullable ? DefaultBoolean.True : DefaultBoolean.False;
                    editor = textEdit;
                }
                if(DefaultEditorsRepository.IsDateTime(type)) {
                    DateEdit dateEdit = new DateEdit();
                    dateEdit.Properties.AllowNullInput = isNullable ? DefaultBoolean.True : DefaultBoolean.False;
                    editor = dateEdit;
                }
                if(DefaultEditorsRepository.IsDateOnly(type)) {
                    TextEdit textEdit = new TextEdit();
                    DefaultEditorsRepository.InitializeDefaultEditMaskForDateOnlyType(textEdit.Properties);
                    textEdit.Properties.AllowNullInput = isNullable ? DefaultBoolean.True : DefaultBoolean.False;
                    editor = textEdit;
                }
                if(DefaultEditorsRepository.IsTimeOnly(type)) {
                    TextEdit textEdit = new TextEdit();
                    DefaultEditorsRepository.InitializeDefaultEditMaskForTimeOnlyType(textEdit.Properties);
                    textEdit.Properties.AllowNullInput = isNullable ? DefaultBoolean.True : DefaultBoolean.False;
                    editor = textEdit;
                }
                if(type == typeof(char)) {
                    TextEdit textEdit = new TextEdit();
                    DefaultEditorsRepository.InitializeDefaultEditMaskForCharacterType(textEdit.Properties);
                    textEdit.Properties.AllowNullInput = isNullable ? DefaultBoolean.True : DefaultBoolean.False;
                    editor = textEdit;
                }
                if(type.IsEnum) {
                    ImageComboBoxEdit imageComboBoxEdit = new ImageComboBoxEdit();
                    if(isNullable)
                        imageComboBoxEdit.Properties.Items.Add("(Default)", null, -1);
                    imageComboBoxEdit.Properties.AddEnum(type);
                    imageComboBoxEdit.Properties.AllowNullInput = isNullable ? DefaultBoolean.True : DefaultBoolean.False;
                    editor = imageComboBoxEdit;
                }
                if(type == typeof(Type)) {
                    Type[] types = BasicTypes;
                    // Example: for a NumericMaskManager-based manager, the list offers string and
                    // the numeric types but not object.
                    if(typeof(NumericMaskManager).IsAssignableFrom(maskManagerType))
                        types = NumericValueTypes;
                    editor = new TypesLookUpEdit(types);
                }
                // The match is on the exact, case-sensitive property name "culture" and applies
                // only to string properties.
                if(type == typeof(string) && descriptor.Name == "culture") {
                    editor = new CulturesLookUpEdit();
                }
                // Any type not handled above falls back to a plain TextEdit.
                editor = editor ?? new TextEdit();
                editor.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
                editor.Dock = System.Windows.Forms.DockStyle.Fill;
                editor.Tag = descriptor;
            }
            public void Dispose() {
                // Unbinding first stops editor disposal from reaching the settings through the
                // change handler.
                UnbindEditor();
                editor.Dispose();
                label.Dispose();
                GC.SuppressFinalize(this);
            }
            public void BindEditor(MaskSettings maskSettings) {
                // The handler is detached while the current value loads, so loading does not write
                // it back, and reattaching afterwards leaves exactly one subscription even if
                // BindEditor is called again.
                editor.EditValueChanged -= OnEditValueChanged;
                this.maskSettings = maskSettings;
                editor.EditValue = descriptor.GetValue(maskSettings);
                editor.EditValueChanged += OnEditValueChanged;
            }
            public void UnbindEditor() {
                editor.EditValueChanged -= OnEditValueChanged;
                // The handler is already detached, so clearing the editor does not write null into
                // the settings.
                editor.EditValue = null;
                maskSettings = null;
            }
            void OnEditValueChanged(object sender, EventArgs e) {
                if(maskSettings == null)
                    return;
                var edValue = editor.EditValue;
                var propType = descriptor.PropertyType;
                var nullableUnderlyingType = Nullable.GetUnderlyingType(propType);
                // A nullable property gets null when the editor reports a null value, which is how
                // "(Default)" entries and cleared inputs reach the settings.
                if(nullableUnderlyingType != null && editor.IsNullValue(edValue)) {
                    descriptor.SetValue(maskSettings, null);
                    return;
                }

                try {
                    // A null value is given type object, so it only passes the assignability check
                    // when the property itself is of type object.
                    Type valueType = editor.IsNullValue(edValue) ? typeof(object) : edValue.GetType();

                    // Example: an int? property with the string "5" in the editor is not
                    // assignable, so ChangeType converts "5" to the int 5 using the underlying
                    // type. A null value for a non-nullable value type fails here instead.
                    if(!propType.IsAssignableFrom(valueType))
                        edValue = Convert.ChangeType(edValue, nullableUnderlyingType ?? propType);

                    descriptor.SetValue(maskSettings, edValue);
                } catch { }
            }
        }
    }
}
