/*
 * Holds the settings of a hypertext label editor, built on the button-edit settings. It stores two
 * settings of its own, the browser window style and whether a single or double click opens a link,
 * plus an OpenHyperlink event kept in the component's Events list, and Assign copies all three
 * from another item of the same type. For printing and export, GetBrick builds a markup text brick
 * unless HTML drawing is explicitly off. That brick takes its style from the print cell's
 * appearance, its text from the edit value and its export format from the export mode. It also
 * registers the images referenced in the markup with the printing system's image resources. A long
 * block of overrides re-declares inherited text-editing settings only to hide them from the
 * designer, IntelliSense and serialization.
 */
namespace CYMENEX.XtraEditors.Repository {
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.Utils.Text;
    using CYMENEX.XtraEditors.Drawing;
    using System.Drawing;
    using CYMENEX.XtraPrinting;
    using CYMENEX.Utils.Text.Internal;
    using CYMENEX.XtraPrinting.Drawing;
    using CYMENEX.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Mask;
    using CYMENEX.XtraPrinting.Native;

    [ToolboxBitmap(typeof(ToolboxIcons.ToolboxIconsRootNS), "LabelControl.bmp") ]
    public class RepositoryItemHypertextLabel : RepositoryItemButtonEdit {
        /// <summary>
        /// Static key for the OpenHyperlink entry in Events; because every instance shares the same
        /// key, Assign can read a source item's handlers with it and add them under this item's
        /// entry.
        /// </summary>
        private static readonly object openHyperlink = new object();
        /// <summary>
        /// The constructor sets this to Normal, matching the DefaultValue on BrowserWindowStyle.
        /// </summary>
        ProcessWindowStyle browserWindowStyle;
        /// <summary>
        /// The constructor sets this to true, matching the DefaultValue on SingleClick.
        /// </summary>
        bool singleClick;
        public RepositoryItemHypertextLabel() : base() {
            this.browserWindowStyle = ProcessWindowStyle.Normal;
            this.singleClick = true;
        }

        [ DXCategory(CategoryName.Action), Description("Fires when a hyperlink is clicked, and a browser is about to be opened.") ]
        public event OpenHyperlinkEventHandler OpenHyperlink {
            add { Events.AddHandler(openHyperlink, value); }
            remove { Events.RemoveHandler(openHyperlink, value); }
        }

        /// <summary>
        /// Only an explicit DefaultBoolean.False turns HTML drawing off; Default and True both
        /// return true, so a new item with AllowHtmlDraw left at Default draws markup.
        /// </summary>
        protected internal override bool GetAllowHtmlDraw() {
            if (this.AllowHtmlDraw == DefaultBoolean.False) return false; else return true;
        }

        /// <summary>
        /// Looks up the delegate stored under openHyperlink and invokes it with this item as
        /// sender; when no handler was added the lookup yields null and nothing is called.
        /// </summary>
        internal void RaiseOpenHyperlink(OpenHyperlinkEventArgs e) {
            OpenHyperlinkEventHandler handler = Events[openHyperlink] as OpenHyperlinkEventHandler;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Copies settings inside BeginUpdate/EndUpdate so change notifications are batched; the
        /// finally block runs EndUpdate even on the early return taken when the source is not a
        /// RepositoryItemHypertextLabel, in which case only the base settings are copied.
        /// </summary>
        public override void Assign(RepositoryItem item) {
            RepositoryItemHypertextLabel source = item as RepositoryItemHypertextLabel;
            BeginUpdate();
            try {
                base.Assign(item);
                if (source == null) return;
                this.singleClick = source.SingleClick;
                this.browserWindowStyle = source.BrowserWindowStyle;
                // Adds the source's handlers to this item's own list, so handlers already attached
                // here are kept alongside the copied ones rather than replaced.
                Events.AddHandler(openHyperlink, source.Events[openHyperlink]);
            }
            finally {
                EndUpdate();
            }
        }

        /// <summary>
        /// Empty override, so no default button is created for the label from this method.
        /// </summary>
        public override void CreateDefaultButton() { 
        }

        [ DefaultValue(ProcessWindowStyle.Normal), DXCategory(CategoryName.Appearance), 
            Description("Gets or sets the window state to use when a browser is opened.") ]
        public virtual ProcessWindowStyle BrowserWindowStyle {
            get { return browserWindowStyle; }
            set {
                // Returning on an equal value keeps OnPropertiesChanged from firing when nothing
                // changed; the same check guards SingleClick.
                if(this.BrowserWindowStyle == value) return;
                this.browserWindowStyle = value;
                OnPropertiesChanged();
            }
        }

        [Browsable(false)]
        public override string EditorTypeName { get { return HypertextLabel.EditClassName; } }

        [ DXCategory(CategoryName.Behavior), 
        DefaultValue(true), 
        Description("If the label contains a hyperlink, gets or sets whether a single or double click opens a browser.")]
        public bool SingleClick {
            get { return singleClick; }
            set {
                if(this.SingleClick == value) return;
                this.singleClick = value;
                OnPropertiesChanged();
            }
        }

        public override bool RequireDisplayTextSorting {
            get { return true; }
        }
        /// <summary>
        /// Unless HTML drawing is explicitly False, builds a markup brick in this order: create the
        /// style, fill it from the cell appearance, create the brick with that style, apply text
        /// format settings, then register markup images with the printing system. With
        /// AllowHtmlDraw set to False, the base brick is used instead.
        /// </summary>
        public override CYMENEX.XtraPrinting.VisualBrick GetBrick(PrintCellHelperInfo info) {
            if(this.AllowHtmlDraw != DefaultBoolean.False) {
                var style = CreateBrickStyle(info, "text");
                SetMarkupBrickStyleProperties(info, style);
                var markupTextBrick = CreateMarkupTextBrick(info, style);
                AssignTextBrickFormatSettings(markupTextBrick);
                RegisterImages(info, markupTextBrick);
                return markupTextBrick;
            } else {
                return base.GetBrick(info);
            }
        }

        /// <summary>
        /// Sets the brick's PrintingSystem first because the images are stored in that system's
        /// ImageResources. Nothing is registered when the cell view info is not a
        /// HypertextLabelViewInfo or the printing system is null.
        /// </summary>
        void RegisterImages(PrintCellHelperInfo info, MarkupTextBrick markupTextBrick) {
            markupTextBrick.PrintingSystem = info.PS;
            HypertextLabelViewInfo viewInfo = info.CellViewInfo as HypertextLabelViewInfo;
            if(viewInfo != null && markupTextBrick.PrintingSystem != null) {
                // Gives the view info's graphics cache a graphics object, scaled by the owner
                // edit's DPI when there is one, so the string layout below can measure; the
                // finally block releases it even if layout throws.
                viewInfo.GInfo.AddGraphics(null, OwnerEdit?.ScaleDPI);
                try {
                    // Lays out the cell text as markup against an empty rectangle only to get its
                    // blocks; a null edit value is laid out as an empty string.
                    var blocks = StringPainter.Default.Calculate(new CYMENEX.Utils.Text.StringCalculateArgs(viewInfo.GInfo.Cache, viewInfo.PaintAppearance, viewInfo.DefaultTextOptions, GetHypertextCellValue(info.EditValue),
                        Rectangle.Empty, viewInfo) { RoundTextHeight = true }).Blocks;
                    if(blocks != null)
                        for(int i = 0; i < blocks.Count; i++) {
                            StringBlock block = blocks[i];
                            ImageItemCollection images = markupTextBrick.PrintingSystem.ImageResources;
                            // Only image blocks whose name is not yet in the resources are loaded,
                            // so when several cells reference the same image name it is added once
                            // and the first image found under that name is the one kept.
                            if(block.Type == StringBlockType.Image && !images.Contains(block.ImageName)) {
                                Image image = GetBlockImage(block, viewInfo);
                                // Names that resolve to no image are skipped and add nothing to
                                // the resources.
                                if(image != null)
                                    images.Add(block.ImageName, new ImageSource(XtraPrinting.Native.ImageHelper.ToDXImage(image)));
                            }
                        }
                }
                finally {
                    viewInfo.GInfo.ReleaseGraphics();
                }
            }
        }
        /// <summary>
        /// A null or empty name yields null. A name starting with '#', such as "#x", is resolved by
        /// the current ResourceImageProvider. Any other name is resolved by the view info if it
        /// implements IStringImageProvider, and otherwise yields null.
        /// </summary>
        Image GetBlockImage(StringBlock block, object vi) {
            if(string.IsNullOrEmpty(block.ImageName)) return null;
            if(block.ImageName[0] == '#') return ResourceImageProvider.Current.GetImage(vi, block.ImageName);
            IStringImageProvider provider = vi as IStringImageProvider;
            if(provider != null)
                return provider.GetImage(block.ImageName);
            return null;
        }
        /// <summary>
        /// Turns the edit value into the text given to the markup layout, using string.Empty for
        /// null.
        /// </summary>
        string GetHypertextCellValue(object editValue) {
            string txtVal = string.Empty;
            if(editValue != null) {
                txtVal = editValue.ToString();
            }
            return txtVal;
        }

        void SetMarkupBrickStyleProperties(PrintCellHelperInfo info, BrickStyle style) {
            // A cell alignment of Default falls back to the appearance's horizontal alignment; any
            // other value overrides it.
            HorzAlignment alignment = (info.HAlignment == HorzAlignment.Default) ? info.Appearance.HAlignment : info.HAlignment;
            DXStringTrimming trimming = ToStringTrimming(info.Appearance.TextOptions.Trimming);
            TextAlignment textAlignment = TextAlignmentConverter.ToTextAlignment(alignment, info.Appearance.TextOptions.VAlignment);
            WordWrap wwrap = info.Appearance.TextOptions.WordWrap;
            // Both Wrap and Default count as wrapped, so a Default WordWrap setting prints wrapped
            // text; any other value gives no wrapping.
            bool isWrapped = (wwrap == WordWrap.Wrap) || (wwrap == WordWrap.Default);
            var stringFormat = BrickStringFormat.Create(textAlignment, isWrapped, trimming, info.Appearance.TextOptions.RightToLeft);

            style.TextAlignment = textAlignment;
            style.Font = SystemDrawingConverter.CreateDXFont(info.Appearance.Font);
            // An empty appearance fore color prints as black rather than being passed through as
            // Color.Empty.
            style.ForeColor = info.Appearance.ForeColor == Color.Empty ? Color.Black : info.Appearance.ForeColor;
            style.StringFormat = stringFormat;
        }
        /// <summary>
        /// Creates the brick with the prepared style and the cell's brick modifier; with a null
        /// edit value the brick's Text is left unset.
        /// </summary>
        MarkupTextBrick CreateMarkupTextBrick(PrintCellHelperInfo info, BrickStyle style) {
            var markupTextBrick = new MarkupTextBrick();
            markupTextBrick.Style = style;
            markupTextBrick.Modifier = info.BrickModifier;
            if(info.EditValue != null)
                markupTextBrick.Text = info.EditValue.ToString();
            SetCommonBrickProperties(markupTextBrick, info);

            ExportMode exportMode = this.GetExportMode();
            // Maps the export mode onto the XLS native-format flag: DisplayText gives False,
            // Default gives Default, and any other mode gives True.
            markupTextBrick.XlsExportNativeFormat = exportMode == ExportMode.DisplayText ? DefaultBoolean.False : exportMode == ExportMode.Default ? DefaultBoolean.Default : DefaultBoolean.True;
            // With a custom display format no text value format string is set. Otherwise the
            // cell's own format string is used, except when it is empty and DisplayFormat has a
            // non-empty FormatString, in which case that one is used.
            if(!IsFormatTypeCustom(this.DisplayFormat)) {
                if(string.IsNullOrEmpty(info.TextValueFormatString) && this.DisplayFormat != null && !string.IsNullOrEmpty(this.DisplayFormat.FormatString))
                    markupTextBrick.TextValueFormatString = this.DisplayFormat.FormatString;
                else
                    markupTextBrick.TextValueFormatString = info.TextValueFormatString;
            }
            return markupTextBrick;
        }
        #region Hides
        /// <summary>
        /// The members from here to the end of the region re-declare inherited settings only to
        /// hide them from the property grid, IntelliSense and designer serialization; most forward
        /// to the base unchanged. TextEditStyle always reports DisableTextEditor and has no setter
        /// here.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override Controls.TextEditStyles TextEditStyle {
            get { return Controls.TextEditStyles.DisableTextEditor; }
        }
        /// <summary>
        /// Returns the item itself, so code written against a Properties-based API still compiles,
        /// with an obsolete warning.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [Obsolete("Please remove the 'Properties.' string from the call.")]
        public RepositoryItemHypertextLabel Properties { get { return this; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override CYMENEX.Utils.AppearanceObject AppearanceFocused {
            get { return base.AppearanceFocused; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override MaskProperties Mask {
            get { return base.Mask; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override MaskSettings MaskSettings { 
            get { return base.MaskSettings; }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool UseMaskAsDisplayFormat { 
            get { return base.UseMaskAsDisplayFormat;  }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool ValidateOnEnterKey {
            get { return base.ValidateOnEnterKey; }
            set { base.ValidateOnEnterKey = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override ExportMode ExportMode {
            get { return base.ExportMode; }
            // The setter discards the value, so assigning ExportMode on this item has no effect
            // and the getter keeps returning the base value.
            set { }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override EditValueChangedFiringMode EditValueChangedFiringMode {
            get { return base.EditValueChangedFiringMode; }
            set { base.EditValueChangedFiringMode = value; }
        }
        /// <summary>
        /// Declared without override, this hides the base property and forwards both get and set to
        /// it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public int EditValueChangedDelay {
            get { return base.EditValueChangedDelay; }
            set { base.EditValueChangedDelay = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool HideSelection {
            get { return base.HideSelection; }
            set { base.HideSelection = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override char PasswordChar {
            get { return base.PasswordChar; }
            set { base.PasswordChar = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool UseSystemPasswordChar {
            get { return base.UseSystemPasswordChar; }
            set { base.UseSystemPasswordChar = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override FormatInfo EditFormat { get { return base.EditFormat; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override FormatInfo DisplayFormat { get { return base.DisplayFormat; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override string NullValuePrompt {
            get { return base.NullValuePrompt; }
            set { base.NullValuePrompt = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool NullValuePromptShowForEmptyValue {
            get { return base.NullValuePromptShowForEmptyValue; }
            set { base.NullValuePromptShowForEmptyValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override int MaxLength {
            get { return base.MaxLength; }
            set { base.MaxLength = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override DefaultBoolean AllowNullInput {
            get { return base.AllowNullInput; }
            set { base.AllowNullInput = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool AllowMouseWheel {
            get { return base.AllowMouseWheel; }
            set { base.AllowMouseWheel = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool ShowNullValuePromptWhenFocused {
            get { return base.ShowNullValuePromptWhenFocused; }
            set { base.ShowNullValuePromptWhenFocused = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool ShowNullValuePromptWhenReadOnly {
            get { return base.ShowNullValuePromptWhenReadOnly; }
            set { base.ShowNullValuePromptWhenReadOnly = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public ShowNullValuePromptOptions ShowNullValuePrompt {
            get { return base.ShowNullValuePrompt; }
            set { base.ShowNullValuePrompt = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool AutoHeight {
            get { return base.AutoHeight; }
            set { base.AutoHeight = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override AppearanceObject AppearanceDisabled {
            get { return base.AppearanceDisabled; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override AppearanceObject AppearanceReadOnly {
            get { return base.AppearanceReadOnly; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool UseReadOnlyAppearance {
            get { return base.UseReadOnlyAppearance; }
            set { base.UseReadOnlyAppearance = value;  }
        }
        /// <summary>
        /// Read-only pass-through to the base options, hidden everywhere; the empty Description
        /// gives it no text in the property grid.
        /// </summary>
        [DXCategory(CategoryName.Appearance), Description(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DXBrowsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public TextEditAdvancedModeOptions AdvancedModeOptions {
            get { 
                return base.AdvancedModeOptions; 
            }
        }
        [DXCategory(CategoryName.Appearance), Description(""), DefaultValue(DefaultBoolean.Default), DXBrowsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DefaultBoolean UseAdvancedMode { 
            get { 
                return base.UseAdvancedMode; 
            }
            set {
                base.UseAdvancedMode = value;
            }
        }
        #endregion
        /// <summary>
        /// True only when the runtime type is exactly RepositoryItemHypertextLabel; any subclass
        /// gets false, so a derived type has to override this to report otherwise.
        /// </summary>
        protected override bool IsTryGetThreadSafeFuncValid { get { return typeof(RepositoryItemHypertextLabel) == this.GetType(); } }
    }
}
