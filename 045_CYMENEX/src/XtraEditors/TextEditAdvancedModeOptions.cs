using System;
using System.ComponentModel;
using CYMENEX.XtraEditors.Repository;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// A wrapper object for the container of text editor's advanced mode  <see cref="RepositoryItemTextEdit.AdvancedModeOptions"/>.
    /// </summary>
    [TypeConverter(typeof(AdvancedModeOptionsObjectConverter))]
    public class TextEditAdvancedModeOptions
    {

        #region Fields & Constructors
        /// <summary>
        /// Shortcuts default to on. Every other option defaults to Default, None, Empty, or an
        /// empty string, and ShouldSerialize and Reset check for those same values.
        /// </summary>
        bool shortcutsEnabled = true;
        CYMENEX.Utils.DefaultBoolean useDirectXPaint;
        CYMENEX.Utils.DefaultBoolean allowCaretAnimation;
        CYMENEX.Utils.DefaultBoolean allowSelectionAnimation;
        System.Windows.Forms.AutoCompleteSource autoCompleteSource;
        TextEditAutoCompleteMode autoCompleteMode;
        System.Drawing.Color selectionColor;
        string label;
        CYMENEX.Utils.AppearanceObject labelAppearance;
        CYMENEX.Utils.AppearanceObject shiftedLabelAppearance;
        System.Windows.Forms.AutoCompleteStringCollection autoCompleteCustomSource;

        /// <summary>
        /// Initializes a new instance of the TextEditAdvancedModeOptions class with the  specified owner repository item.
        /// </summary>
        /// <param name="owner">A repository item that owns the created options.</param>
        public TextEditAdvancedModeOptions(RepositoryItemTextEdit owner)
        {
            useDirectXPaint = CYMENEX.Utils.DefaultBoolean.Default;
            allowCaretAnimation = CYMENEX.Utils.DefaultBoolean.Default;
            allowSelectionAnimation = CYMENEX.Utils.DefaultBoolean.Default;
            autoCompleteMode = TextEditAutoCompleteMode.None;
            autoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.labelAppearance = new CYMENEX.Utils.AppearanceObject();
            this.shiftedLabelAppearance = new CYMENEX.Utils.AppearanceObject();
            this.label = string.Empty;
            // Owner must be set before any setter runs, because every change notification
            // dereferences Owner without a null check.
            Owner = owner;
            // Appearance edits are forwarded as property changes of these options.
            LabelAppearance.Changed += new EventHandler(OnLabelAppearanceChanged);
            ShiftedLabelAppearance.Changed += new EventHandler(OnLabelAppearanceChanged);
        }

        RepositoryItemTextEdit Owner { get; set; }
        #endregion
        #region #UseDirectXPaint
        /// <summary>
        /// Gets or sets whether an editor uses the DirectX Hardware Acceleration. DirectX is required to support some of the unique editor features available when this editor is in Advanced Mode. See this property for more information about this mode: <see cref="RepositoryItemTextEdit.UseAdvancedMode"/>.
        /// </summary>
        [DXCategory("Appearance")]
        [DefaultValue(CYMENEX.Utils.DefaultBoolean.Default), Description("Gets or sets whether an editor uses the DirectX Hardware Acceleration. DirectX is required to support some of the unique editor features available when this editor is in Advanced Mode. See this property for more information about this mode: RepositoryItemTextEdit.UseAdvancedMode.")]
        public DefaultBoolean UseDirectXPaint {
            get { return useDirectXPaint; }
            set {
                if (UseDirectXPaint == value)
                    return;
                useDirectXPaint = value;
                OnUseDirectXPaintChanged();
            }
        }

        void OnUseDirectXPaintChanged() {
            // The edit control is told at once so it can switch paint engines. It may be null when
            // only the repository item exists.
            Owner.OwnerEdit?.CheckPaintEngineChanged(UseDirectXPaint);
            OnPropertyChanged();
        }
        #endregion
        #region #AllowCaretAnimation
        /// <summary>
        /// Gets or sets whether an editor should use updated caret animations when in Advanced Mode. See this property for more information about this mode: <see cref="RepositoryItemTextEdit.UseAdvancedMode"/>.
        /// </summary>
        [DXCategory("Appearance")]
        [DefaultValue(DefaultBoolean.Default), Description("Gets or sets whether an editor should use updated caret animations when in Advanced Mode. See this property for more information about this mode: RepositoryItemTextEdit.UseAdvancedMode.")]
        public DefaultBoolean AllowCaretAnimation {
            get { return allowCaretAnimation; }
            set {
                if (AllowCaretAnimation == value)
                    return;
                allowCaretAnimation = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #region #AllowSelectionAnimation
        /// <summary>
        /// Gets or sets whether an editor should use updated selection animations when in Advanced Mode. See this property for more information about this mode: <see cref="RepositoryItemTextEdit.UseAdvancedMode"/>.
        /// </summary>
        [DXCategory("Appearance")]
        [DefaultValue(DefaultBoolean.Default), Description("Gets or sets whether an editor should use updated selection animations when in Advanced Mode. See this property for more information about this mode: RepositoryItemTextEdit.UseAdvancedMode.")]
        public DefaultBoolean AllowSelectionAnimation {
            get { return allowSelectionAnimation; }
            set {
                if (AllowSelectionAnimation == value)
                    return;
                allowSelectionAnimation = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #region #SelectionColor
        /// <summary>
        /// Color.Empty means unset: no selection colour is stored, and reset clears it back to
        /// Empty.
        /// </summary>
        bool ShouldSerializeSelectionColor() { return SelectionColor != Color.Empty; }
        void ResetSelectionColor() { SelectionColor = Color.Empty; }

        /// <summary>
        /// Gets or sets the selection color. This property is in effect if the <see cref="RepositoryItemTextEdit.UseAdvancedMode"/> property is enabled.
        /// </summary>
        [XtraSerializableProperty]
        [DXCategory("Appearance"), Description("Gets or sets the selection color. This property is in effect if the RepositoryItemTextEdit.UseAdvancedMode property is enabled.")]
        public Color SelectionColor {
            get { return selectionColor; }
            set {
                if(selectionColor == value)
                    return;
                selectionColor = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #region #Label
        bool ShouldSerializeLabel() { return Label != string.Empty; }
        void ResetLabel() { Label = string.Empty; }
        /// <summary>
        /// Gets or sets the caption of the embedded editor label. TextEdit-based editors can have embedded labels only when in Advanced Mode. See this property for more information about this mode: <see cref="RepositoryItemTextEdit.UseAdvancedMode"/>.
        /// </summary>
        [DXCategory("Appearance")]
        [DefaultValue("")]
        [Description("Gets or sets the caption of the embedded editor label. TextEdit-based editors can have embedded labels only when in Advanced Mode. See this property for more information about this mode: RepositoryItemTextEdit.UseAdvancedMode."), Localizable(true)]
        public string Label {
            get { return label; }
            set {
                if (Label == value)
                    return;
                label = value;
                OnLabelChanged();
            }
        }
        #endregion
        #region #AutoCompleteSource
        /// <summary>
        /// Gets or sets the source of auto-complete suggestions. This property is in effect if the <see cref="RepositoryItemTextEdit.UseAdvancedMode"/> option is enabled.
        /// </summary>
        [DXCategory("Behavior")]
        [DefaultValue(System.Windows.Forms.AutoCompleteSource.None), Description("Gets or sets the source of auto-complete suggestions. This property is in effect if the RepositoryItemTextEdit.UseAdvancedMode option is enabled.")]
        public System.Windows.Forms.AutoCompleteSource AutoCompleteSource {
            get { return autoCompleteSource; }
            set {
                if (AutoCompleteSource == value)
                    return;
                autoCompleteSource = value;
                OnAutoCompleteSourceChanged();
            }
        }
        #endregion
        #region #AutoCompleteMode
        /// <summary>
        /// Gets or sets text auto-completion mode. This property is in effect if the <see cref="RepositoryItemTextEdit.UseAdvancedMode"/> option is enabled.
        /// </summary>
        [DXCategory("Behavior")]
        [Description("Gets or sets text auto-completion mode. This property is in effect if the RepositoryItemTextEdit.UseAdvancedMode option is enabled."), DefaultValue(TextEditAutoCompleteMode.None)]
        public TextEditAutoCompleteMode AutoCompleteMode {
            get { return autoCompleteMode; }
            set {
                if (AutoCompleteMode == value)
                    return;
                autoCompleteMode = value;
                OnAutoCompleteModeChanged();
            }
        }
        #endregion
        #region #AutoCompleteCustomSource
        /// <summary>
        /// Returns the field without creating it, so callers can test for null without allocating a
        /// collection or subscribing to it, which the public getter would do.
        /// </summary>
        internal AutoCompleteStringCollection GetAutoCompleteCustomSource() {
            return this.autoCompleteCustomSource;
        }
        /// <summary>
        /// Serialized once it exists, even when empty, because the public getter creates it on
        /// first read.
        /// </summary>
        bool ShouldSerializeAutoCompleteCustomSource() {
            return autoCompleteCustomSource != null;
        }

        /// <summary>
        /// Gets or sets a custom collection of auto-complete suggestions. This property is in effect in advanced mode when the <see cref="AutoCompleteSource"/> option is set to CustomSource.
        /// </summary>
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        DXCategory("Behavior"), Description("Gets or sets a custom collection of auto-complete suggestions. This property is in effect in advanced mode when the AutoCompleteSource option is set to CustomSource."), Localizable(true)]
        public System.Windows.Forms.AutoCompleteStringCollection AutoCompleteCustomSource {
            get { 
                // Created on first access and subscribed to, so later edits to the collection
                // raise property changes.
                if (this.autoCompleteCustomSource == null) {
                    this.autoCompleteCustomSource = new System.Windows.Forms.AutoCompleteStringCollection();
                    this.autoCompleteCustomSource.CollectionChanged += OnAutoCompleteCustomSourceChanged;
                }
                return this.autoCompleteCustomSource;
            }
            set {
                // Moves the change subscription from the old collection to the new one. Assigning
                // a collection does not raise a property change itself.
                if (autoCompleteCustomSource == value)
                    return;
                if (autoCompleteCustomSource != null)
                {
                    autoCompleteCustomSource.CollectionChanged -= OnAutoCompleteCustomSourceChanged;
                }

                autoCompleteCustomSource = value;

                if (autoCompleteCustomSource != null)
                {
                    autoCompleteCustomSource.CollectionChanged += OnAutoCompleteCustomSourceChanged;
                }
            }
        }

        void OnAutoCompleteCustomSourceChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            OnPropertyChanged();
        }
        #endregion
        #region events
        void OnAutoCompleteModeChanged() {
            OnPropertyChanged();
        }
        void OnAutoCompleteSourceChanged() {
            OnPropertyChanged();
        }
        void OnLabelChanged() {
            // The edit control is updated before the owner hears of the change, so the label
            // layout reacts. Both links in the chain may be null.
            Owner.OwnerEdit?.EditController?.OnLabelChanged();
            OnPropertyChanged();
        }
        #endregion
        #region #LabelAppearance
        void ResetLabelAppearance() { LabelAppearance.Reset(); }
        bool ShouldSerializeLabelAppearance() { return LabelAppearance.ShouldSerialize(); }

        /// <summary>
        /// Gets the appearance settings of the embedded caption. This property is in effect if the <see cref="RepositoryItemTextEdit.UseAdvancedMode"/> property is enabled.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets the appearance settings of the embedded caption. This property is in effect if the RepositoryItemTextEdit.UseAdvancedMode property is enabled.")]
        public CYMENEX.Utils.AppearanceObject LabelAppearance {
            get { return labelAppearance; }
        }
        #endregion
        #region #ShiftedLabelAppearance
        void ResetShiftedLabelAppearance() { ShiftedLabelAppearance.Reset(); }
        bool ShouldSerializeShiftedLabelAppearance() { return ShiftedLabelAppearance.ShouldSerialize(); }

        /// <summary>
        /// Gets the appearance settings of the embedded caption. This property is in effect if the <see cref="RepositoryItemTextEdit.UseAdvancedMode"/> property is enabled.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("Gets the appearance settings of the embedded caption. This property is in effect if the RepositoryItemTextEdit.UseAdvancedMode property is enabled.")]
        public CYMENEX.Utils.AppearanceObject ShiftedLabelAppearance {
            get { return shiftedLabelAppearance; }
        }
        #endregion
        
        #region #ShortcutsEnabled
        /// <summary>
        /// Gets or sets whether to enable keyboard shortcuts for the editor. This property is in effect if the <see cref="RepositoryItemTextEdit.UseAdvancedMode"/> option is enabled.
        /// </summary>
        [DXCategory("Behavior"), DefaultValue(true), Description("Gets or sets whether to enable keyboard shortcuts for the editor. This property is in effect if the RepositoryItemTextEdit.UseAdvancedMode option is enabled.")]
        public bool ShortcutsEnabled {
            get { return shortcutsEnabled; }
            set {
                if (shortcutsEnabled == value)
                    return;
                shortcutsEnabled = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #region events
        void OnLabelAppearanceChanged(object sender, EventArgs e) {
            OnPropertyChanged();
        }
        #endregion


        /// <summary>
        /// Copies all properties of the given instance to the current instance.
        /// </summary>
        public void Assign(TextEditAdvancedModeOptions options)
        {
            if (options == null) return;

            this.allowCaretAnimation = options.AllowCaretAnimation;
            this.allowSelectionAnimation = options.AllowSelectionAnimation;
            this.label = options.label;

            this.useDirectXPaint = options.UseDirectXPaint;
            this.selectionColor = options.SelectionColor;
            this.shiftedLabelAppearance.Assign(options.ShiftedLabelAppearance);
            this.labelAppearance.Assign(options.LabelAppearance);

            this.autoCompleteSource = options.AutoCompleteSource;
            this.autoCompleteMode = options.AutoCompleteMode;
            // Reading the source's property creates its collection if it has none. This instance
            // then shares the same collection object without subscribing to its changes.
            this.autoCompleteCustomSource = options.AutoCompleteCustomSource;

            this.shortcutsEnabled = options.ShortcutsEnabled;
        }

        void OnPropertyChanged() {
            Owner.OnPropertiesChangedInternal();
        }
        /// <summary>
        /// Returns empty so the expandable entry in the property grid shows no summary text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        /// <summary>
        /// The label appearances, ShortcutsEnabled and the custom source are not part of this
        /// check.
        /// </summary>
        internal bool ShouldSerialize()
        {
            return ShouldSerializeLabel() || UseDirectXPaint != CYMENEX.Utils.DefaultBoolean.Default ||
                AllowCaretAnimation != CYMENEX.Utils.DefaultBoolean.Default || AllowSelectionAnimation != CYMENEX.Utils.DefaultBoolean.Default || 
                SelectionColor != Color.Empty || AutoCompleteSource != System.Windows.Forms.AutoCompleteSource.None ||
                AutoCompleteMode != TextEditAutoCompleteMode.None;
        }
        /// <summary>
        /// Uses the public setters, so each value that actually changes raises a notification. The
        /// appearances, ShortcutsEnabled and the custom source are left as they are.
        /// </summary>
        internal void Reset()
        {
            ResetLabel();
            UseDirectXPaint = CYMENEX.Utils.DefaultBoolean.Default;
            AllowSelectionAnimation = CYMENEX.Utils.DefaultBoolean.Default;
            AllowCaretAnimation = CYMENEX.Utils.DefaultBoolean.Default;
            SelectionColor = Color.Empty;
            AutoCompleteMode = TextEditAutoCompleteMode.None;
            AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
        }
    }
}
