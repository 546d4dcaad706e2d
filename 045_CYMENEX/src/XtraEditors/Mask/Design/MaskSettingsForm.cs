/*
 * Shows a design-time dialog for editing an editor's mask settings, and loads, merges and saves
 * the mask descriptions that the dialog offers. The form binds its three panes, the
 * advanced-settings check box and its buttons to a MaskSettingsViewModel through an MVVM context,
 * and it widens or narrows itself when the view model changes which panes are visible. The nested
 * DesignInfo tree is read from an embedded XML resource and then from any user *.masksettings
 * files; each mask manager type gets its own specifiers and placeholders. When a user adds, edits
 * or deletes a specifier, the static helpers change the matching user DesignInfo, save it to its
 * file and re-register the combined specifier list with MaskManager. The static userDesignInfos
 * list and the cached predefinedDesignInfos are shared by every form instance.
 */
namespace CYMENEX.XtraEditors.Mask.Design {
    using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Drawing;
    using System.Drawing.Design;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
using System.Security;

using System.Windows.Forms;
    using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CYMENEX.Data;
    using CYMENEX.Data.Mask;
using CYMENEX.Data.Mask.MaskManager.ManagerInfo;
using CYMENEX.Data.Mask.Text;
using CYMENEX.Data.Utils;
using CYMENEX.Drawing;
using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.About;
    using CYMENEX.Utils.Base;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Layout;
    using CYMENEX.Utils.MVVM;
    using CYMENEX.XtraEditors.Base;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;

using CommonSkins = CYMENEX.Skins.CommonSkins;
using Padding = System.Windows.Forms.Padding;

    [ToolboxItem(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class MaskSettingsForm : DesignTimeEditorForm, IEditFormService<StandardMaskSpecifier> {
        /// <summary>
        /// Centred, non-wrapping layout for the message that OnRootPanelPaint draws in place of the
        /// hidden middle pane.
        /// </summary>
        readonly StringFormat NoMaskTypeSelectedFormat = new StringFormat(StringFormatFlags.NoWrap) {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };

        /// <summary>
        /// Baseline sizes captured in OnHandleCreated. EnsureEditorsVisibility computes every later
        /// width from these values, not from the current size.
        /// </summary>
        int initialWidth;
        int initialMinWidth;
        int initialRootPaneWidth;
        int expandableWidth;
        /// <summary>
        /// Width at the start of a user drag. OnResizeEnd subtracts it from the final width.
        /// </summary>
        int resizeBeginWidth;
        /// <summary>
        /// Net width the user has added by dragging, summed over all resizes. For example, 1000 to
        /// 1100 and then 1100 to 1050 gives 50. EnsureEditorsVisibility adds it back so that
        /// showing or hiding a pane keeps the user's sizing.
        /// </summary>
        int resizeDelta;

        /// <summary>
        /// Drawn inside the bounds of the standard specifiers pane whenever that pane is hidden.
        /// </summary>
        const string NoMaskTypeSelected = "The mask functionality is disabled.\r\nPlease select a mask type.";

        IContainer components;
        TablePanel rootPanel;
        MaskManagerTypeEditor maskManagerTypeEditor;
        StandardMaskSpecifiersEditor standardMaskSpecifiersEditor;
        AdvancedSettingsEditor advancedSettingsEditor;
        SimpleButton btnCancel;
        CheckEdit ceShowAdvancedSettings;
        /// <summary>
        /// Holds the MaskSettingsViewModel. Any member that reads ctxt.ViewModel needs
        /// InitializeViewModel to have run first, which only happens outside design mode.
        /// </summary>
        MVVMContext mvvmContext;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public MaskSettingsForm() {
            InitializeComponent();
            closeButton.Click -= OnCloseButtonClick;
        }

        /// <summary>
        /// Wraps the initial value in default options. In design mode no view model is created and
        /// no bindings are set.
        /// </summary>
        public MaskSettingsForm(MaskSettings maskSettings, object initialValue)
            : this() {
            if(!mvvmContext.IsDesignMode) {
                InitializeViewModel(maskSettings, new MaskSettingsViewModelOptions(initialValue));
                InitializeBindings();
            }
        }

        public MaskSettingsForm(MaskSettings maskSettings, MaskSettingsViewModelOptions options)
            : this() {
            if(!mvvmContext.IsDesignMode) {
                InitializeViewModel(maskSettings, options);
                InitializeBindings();
            }
        }

        /// <summary>
        /// The sizes are taken once the handle exists, so the baseline reflects the form as laid
        /// out then. expandableWidth is the right pane's width, and it is the amount removed when a
        /// pane is hidden.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            this.initialWidth = this.Width;
            this.initialMinWidth = this.MinimumSize.Width;
            this.initialRootPaneWidth = rootPanel.Width;
            this.expandableWidth = advancedSettingsEditor.Width;
        }

        protected override void OnLoad(EventArgs e) {
            // Sizes the check box to its text before the first visibility pass lays out the bottom
            // panel.
            ceShowAdvancedSettings.Width = ceShowAdvancedSettings.CalcBestSize().Width;
            // The argument is not used by EnsureEditorsVisibility, which reads both visibilities
            // from the view model.
            EnsureEditorsVisibility(false);
            base.OnLoad(e);
        }

        protected override void OnResizeBegin(EventArgs e) {
            resizeBeginWidth = Width;
            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e) {
            base.OnResizeEnd(e);
            // Accumulates rather than overwrites, so repeated drags add up.
            resizeDelta += Width - resizeBeginWidth;
        }

        protected override ProductInfo QueryProductInfo(object editingObject = null) {
            MVVMContextFluentAPI<MaskSettingsViewModel> ctxt = mvvmContext.OfType<MaskSettingsViewModel>();
            // Queries product info for the edited MaskSettings instead of the default editing
            // object.
            return base.QueryProductInfo(ctxt.ViewModel.MaskSettings);
        }

        #region Initialization

        /// <summary>
        /// Registers this form as the IEditFormService&lt;StandardMaskSpecifier&gt; in the view
        /// model's service container. That way the view model can call Edit below to open the
        /// custom specifier dialog.
        /// </summary>
        void InitializeViewModel(MaskSettings maskSettings, MaskSettingsViewModelOptions options) {
            MaskSettingsViewModel viewModel = MaskSettingsViewModel.Create(maskSettings, options);
            viewModel.GetService<IServiceContainer>().AddService(typeof(IEditFormService<StandardMaskSpecifier>), this);
            mvvmContext.SetViewModel(typeof(MaskSettingsViewModel), viewModel);
        }

        void InitializeBindings() {
            MVVMContextFluentAPI<MaskSettingsViewModel> ctxt = mvvmContext.OfType<MaskSettingsViewModel>();
            // Each SetBinding pairs a control property with a view model property. The two Visible
            // bindings drive which panes show, and the trigger at the end resizes the form to
            // match.
            ctxt.SetBinding(this, frm => frm.Text, x => x.Title);
            
            ctxt.SetBinding(maskManagerTypeEditor, e => e.ViewModel, x => x.TypeViewModel);
            
            ctxt.SetBinding(standardMaskSpecifiersEditor, smse => smse.ViewModel, x => x.StandardMaskSpecifiersEditorViewModel);
            ctxt.SetBinding(standardMaskSpecifiersEditor, smse => smse.Visible, x => x.StandardMaskSpecifiersVisibility);
            
            ctxt.SetBinding(advancedSettingsEditor, ase => ase.ViewModel, x => x.AdvancedSettingsEditorViewModel);
            ctxt.SetBinding(advancedSettingsEditor, ase => ase.Visible, x => x.AdvancedSettingsVisibility);
            
            ctxt.SetBinding(ceShowAdvancedSettings, ce => ce.EditValue, x => x.ShowAdvancedSettings);
            ctxt.SetBinding(ceShowAdvancedSettings, ce => ce.Enabled, x => x.CanEditMaskSettings);

            ctxt.BindCommand(btnCancel, x => x.CancelChanges());

            // The OK button accepts the changes, while Cancel discards them. Both buttons also
            // close the dialog through the DialogResult values set in InitializeComponent.
            ctxt.BindCommand(closeButton, x => x.AcceptChanges());

            // Runs EnsureEditorsVisibility whenever EditorsVisibility changes, so column
            // visibility and form width follow the view model.
            ctxt.SetTrigger(x => x.EditorsVisibility, EnsureEditorsVisibility);
        }

        #endregion

        /// <summary>
        /// User DesignInfo objects loaded from *.masksettings files or created by
        /// EnsureUserDesignInfo. The list is static, so every dialog in the process sees the same
        /// entries.
        /// </summary>
        static readonly IList<DesignInfo> userDesignInfos = new List<DesignInfo>();

        /// <summary>
        /// Sentinel list entry with no owner and empty specifier and preview text.
        /// </summary>
        public static readonly StandardMaskSpecifier CustomMaskSpecifier = new StandardMaskSpecifier(null, "Create New Mask...", string.Empty, string.Empty);

        /// <summary>
        /// Captured once when the class is first initialized. Previews of date and time kinds with
        /// an empty sample use these values, so those previews stay fixed for the rest of the
        /// process. PreviewTimeSpan is 12 days, 23:34:45.789.
        /// </summary>
        public static readonly DateTime PreviewDateTime = DateTime.Now;
        public static readonly DateTimeOffset PreviewDateTimeOffset = DateTimeOffset.Now;
        public static readonly DateOnly PreviewDateOnly = DateOnly.FromDateTime(DateTime.Now);
        public static readonly TimeOnly PreviewTimeOnly = TimeOnly.FromDateTime(DateTime.Now);
        public static readonly TimeSpan PreviewTimeSpan = new TimeSpan(12, 23, 34, 45, 789);

        [BrowsableAttribute(false)]
        public override bool ShowAssemblyVersion {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Clears MinimumSize first, so that setting a smaller Width is not blocked by the old
        /// minimum. It then restores the minimum, shifted by the same delta, with the old height.
        /// </summary>
        private void EnsureEditorsVisibility(bool editorsVisibility) {
            int minHeight = this.MinimumSize.Height;
            this.MinimumSize = Size.Empty;
            MVVMContextFluentAPI<MaskSettingsViewModel> ctxt = mvvmContext.OfType<MaskSettingsViewModel>();
            bool aVisibility = ctxt.ViewModel.AdvancedSettingsVisibility;
            bool msVisibility = ctxt.ViewModel.StandardMaskSpecifiersVisibility;
            SuspendLayout();
            rootPanel.SuspendLayout();
            // The delta is 0 only when both panes are visible; otherwise one expandable width is
            // removed. For example, with initialWidth 1000, resizeDelta 40, expandableWidth 250
            // and advanced hidden: Width = 1000 + 40 - 250 = 790.
            int delta = msVisibility ? aVisibility ? 0 : -expandableWidth : -expandableWidth;
            Width = initialWidth + resizeDelta + delta;
            rootPanel.Width = initialRootPaneWidth + resizeDelta + delta;
            // Column 1 holds the standard specifiers pane and column 2 the advanced pane, as laid
            // out in InitializeComponent.
            rootPanel.Columns[1].Visible = msVisibility;
            rootPanel.Columns[2].Visible = aVisibility;
            rootPanel.ResumeLayout();
            ResumeLayout();
            MinimumSize = new Size(initialMinWidth + delta, minHeight);
            // Repaints the panel so that OnRootPanelPaint shows or removes the placeholder
            // message.
            rootPanel.Invalidate();
        }

        /// <summary>
        /// Paints the message only while the middle pane is hidden, using the pane's bounds even
        /// though it is not shown. ForeColor is set on the FrozenAppearance instance, which is
        /// built from the form's Appearance, using the skin's ControlText colour.
        /// </summary>
        void OnRootPanelPaint(object sender, PaintEventArgs e) {
            if(!standardMaskSpecifiersEditor.Visible) {
            using(FrozenAppearance appearance = new FrozenAppearance(Appearance)) {
                using(var cache = new GraphicsCache(e, ScaleDPI)) {
                    appearance.ForeColor = this.LookAndFeel.ActiveLookAndFeel.GetSystemColor(SystemColors.ControlText);
                    appearance.DrawString(cache, NoMaskTypeSelected, standardMaskSpecifiersEditor.Bounds, NoMaskTypeSelectedFormat);
                }
            }
            }
        }

        /// <summary>
        /// Base for the dialog's property panes. Before the handle exists it applies only the first
        /// ScaleControl call and drops the rest. After the handle exists every call goes through.
        /// </summary>
        [ToolboxItem(false)]
        public abstract class PropertyEditorBase : XtraUserControl {
            int scaledBeforeHandleCreated;

            protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
                if(!IsHandleCreated) {
                    // The post-increment compares the old count, so only the call that finds zero
                    // scales. A second call before the handle exists sees 1 and returns without
                    // scaling.
                    if(scaledBeforeHandleCreated++ == 0) {
                        base.ScaleControl(factor, specified);
                    }
                    return;
                }
                base.ScaleControl(factor, specified);
            }

            protected void OnHyperLinkDetailsClick(object sender, HyperlinkClickEventArgs e) {
                // Opens the clicked link through SafeProcess.Start.
                SafeProcess.Start(e.Link);
            }
        }

        protected override Padding FramePadding {
            get { return Padding.Empty; }
        }

        protected override Padding BottomPanelPadding {
            // 20 pixels on the left, right and bottom and 5 on top around the bottom panel.
            get { return new Padding(20, 5, 20, 20); }
        }

        protected override FormShowMode ShowMode {
            get { return FormShowMode.AsDialog; }
        }

        /// <summary>
        /// Multi-column list box for mask specifiers. The column at PrimaryColumnIndex is drawn
        /// bold and is re-fitted to its content whenever the list changes or the control is
        /// created.
        /// </summary>
        [ToolboxItem(false)]
        internal abstract class MaskSpecifiersListBoxBase : MultiColumnListBox {
            [DefaultValue(0)]
            public int PrimaryColumnIndex { get; set; }

            protected override void OnListChanged(object sender, ListChangedEventArgs e) {
                // Re-fits the primary column before the base handles the change, so the new width
                // is in place when rows are laid out.
                EnsurePrimaryColumnBestFit();
                base.OnListChanged(sender, e);
            }

            protected class MaskSpecifiersListBoxBaseViewInfo : MultiColumnListBoxViewInfo {
                private sealed class MaskSpecifiersListBoxCellInfo : MultiColumnListBoxCellInfo {
                    public MaskSpecifiersListBoxCellInfo(int columnIndex, MultiColumnListBoxRowInfo rowInfo)
                        : base(columnIndex, rowInfo) {
                    }
                    /// <summary>
                    /// Insets the value bounds by the highlight padding on both sides, plus left
                    /// and right space that depends on whether this is the primary column. The
                    /// bounds are also one scaled pixel shorter. At 100% scale with padding 2 and a
                    /// 200-wide primary cell: width = 200 - 4 - 0 - 32 = 164.
                    /// </summary>
                    internal override void CalcContent(GraphicsCache cache, MultiColumnListBoxViewInfo viewInfo, Rectangle bounds) {
                        int highlightItemPadding;
                        int verticalSpacing = viewInfo.ScaleInteger(1);
                        var owner = viewInfo as MaskSpecifiersListBoxBaseViewInfo;
                        int tLeft = 0, tWidth = 0;

                        // Takes the padding from the left content margin of the skin's
                        // highlighted-item element, or 2 scaled pixels when the skin has no such
                        // element.
                        var skin = CommonSkins.GetSkin(viewInfo.Form.LookAndFeel)[CommonSkins.SkinHighlightedItem];
                        if(skin != null) {
                            highlightItemPadding = skin.ContentMargins.Left;
                        }
                        else {
                            highlightItemPadding = viewInfo.ScaleInteger(2);
                        }
                        if(IsPrimaryColumn(viewInfo)) {
                            tLeft = viewInfo.ScaleInteger(owner.PrimaryColumnSpaceLeft);
                            tWidth = viewInfo.ScaleInteger(owner.PrimaryColumnSpaceRight);
                        }
                        else {
                            tLeft = viewInfo.ScaleInteger(owner.SecondaryColumnSpaceLeft);
                            tWidth = viewInfo.ScaleInteger(owner.SecondaryColumnSpaceRight);
                        }
                        this.ValueBounds = new Rectangle(bounds.Left + highlightItemPadding + tLeft, bounds.Top, bounds.Width - highlightItemPadding * 2 - tLeft - tWidth, bounds.Height - verticalSpacing);
                    }
                    internal override void UpdatePaintAppearance(MultiColumnListBoxViewInfo viewInfo) {
                        // Applies the base appearance first, then adds bold only for the primary
                        // column.
                        base.UpdatePaintAppearance(viewInfo);
                        if(IsPrimaryColumn(viewInfo)) {
                            this.PaintAppearance.FontStyleDelta = FontStyle.Bold;
                        }
                    }
                    bool IsPrimaryColumn(MultiColumnListBoxViewInfo viewInfo) {
                        return ColumnIndex == ((MaskSpecifiersListBoxBaseViewInfo)viewInfo).PrimaryColumnIndex;
                    }
                }

                public MaskSpecifiersListBoxBaseViewInfo(MaskSpecifiersListBoxBase owner)
                    : base(owner) {
                }
                protected internal override MultiColumnListBoxCellInfo CreateCellInfo(int columnIndex, MultiColumnListBoxRowInfo rowInfo) {
                    return new MaskSpecifiersListBoxCellInfo(columnIndex, rowInfo);
                }
                protected internal virtual int PrimaryColumnIndex {
                    // Read from the owning list box, so changing PrimaryColumnIndex there affects
                    // the next layout.
                    get { return ((MaskSpecifiersListBoxBase)Form).PrimaryColumnIndex; }
                }
                protected internal virtual int PrimaryColumnSpaceLeft {
                    get { return 0; }
                }
                protected internal virtual int PrimaryColumnSpaceRight {
                    // Leaves 32 unscaled units free to the right of the primary column's text. The
                    // other spacing values are 0 and can be overridden.
                    get { return 32; }
                }
                protected internal virtual int SecondaryColumnSpaceLeft {
                    get { return 0; }
                }
                protected internal virtual int SecondaryColumnSpaceRight {
                    get { return 0; }
                }
            }
            protected override MultiColumnListBoxViewInfo CreateViewInfo() {
                return new MaskSpecifiersListBoxBaseViewInfo(this);
            }
            protected override void OnCreateControl() {
                base.OnCreateControl();
                // Skipped while Properties is loading. Otherwise it activates the data source
                // against this control's BindingContext, replays any existing selection and sizes
                // the primary column.
                if(!Properties.IsLoading) {
                    Properties.ActivateDataSourceCore(RepositoryItemLookUpEdit.ActivationMode.Normal, BindingContext);
                    EnsureInitialSelection();
                    EnsurePrimaryColumnBestFit();
                }
            }
            void EnsureInitialSelection() {
                // Raises OnSelectedItemsChanged for a selection that existed before the control
                // was created, so listeners see it.
                if(HasSelectedItems) {
                    OnSelectedItemsChanged();
                }
            }
            /// <summary>
            /// Does nothing until the primary column and the view info exist. ColumnsInfo is
            /// cleared so the best width is measured fresh.
            /// </summary>
            void EnsurePrimaryColumnBestFit() {
                LookUpColumnInfo primaryColumn = Properties.Columns.ElementAtOrDefault(PrimaryColumnIndex);
                if(primaryColumn != null && ViewInfo != null) {
                    ViewInfo.ColumnsInfo.Clear();
                    int columnBestWidth = ViewInfo.CalcColumnBestWidth(PrimaryColumnIndex);
                    // Best width plus 4 pixels, never below 20, both scaled. A best width of 10
                    // gives max(20, 14) = 20, and 100 gives 104.
                    primaryColumn.Width = Math.Max(ScaleDPI.ScaleHorizontal(20), ScaleDPI.ScaleHorizontal(4) + columnBestWidth);
                }
            }
        }

        /// <summary>
        /// Label that draws a skin text border around its content through its own view info and
        /// painter.
        /// </summary>
        [ToolboxItem(false)]
        public class PreviewLabel : LabelControl {
            class PreviewLabelViewInfo : LabelControlViewInfo {
                public PreviewLabelViewInfo(PreviewLabel owner) : base(owner) { }

                protected override BorderPainter GetBorderPainter() {
                    // With no owner control there is no look-and-feel to use, so an empty border
                    // painter is returned.
                    if(OwnerControl == null) return EmptyBorderPainter.Instance;
                    return new SkinTextBorderPainter(OwnerControl.LookAndFeel);
                }
            }
            class PreviewLabelPainter : LabelControlPainter {
                protected override void DrawBorder(ControlGraphicsInfoArgs info) {
                    // Draws the border over the label's full view info bounds with its paint
                    // appearance.
                    var args = new BorderObjectInfoArgs(info.Cache, info.ViewInfo.Bounds, info.ViewInfo.PaintAppearance);
                    info.ViewInfo.BorderPainter.DrawObject(args);
                }
            }
            protected override BaseControlPainter CreatePainter() {
                return new PreviewLabelPainter();
            }

            protected override BaseStyleControlViewInfo CreateViewInfo() {
                return new PreviewLabelViewInfo(this);
            }
        }
        /// <summary>
        /// XML-serialized root of the mask descriptions. Items holds one MaskManagerInfo per mask
        /// manager type, matched by the type's short Name.
        /// </summary>
        public sealed class DesignInfo {
            const string defHelpLink = "WindowsForms/1498/controls-and-libraries/editors-and-simple-controls/common-editor-features-and-concepts/masks/mask-type-";
            /// <summary>
            /// Passed to SafeXml on every load and save, so the serializer knows the nested types.
            /// </summary>
            [XmlIgnore]
            internal static Type[] ExtraTypes = new[] {
                typeof(DesignInfo.MaskManagerInfo),
                typeof(DesignInfo.MaskManagerInfo.Element),
                typeof(DesignInfo.MaskManagerInfo.Placeholder),
                typeof(DesignInfo.MaskManagerInfo.Specifier)
            };
            /// <summary>
            /// Compares the Specifier held in Item2 of each item's Tag tuple, using
            /// Specifier.Equals. A null Item2 is never equal to anything. Every item must carry the
            /// Tuple that GetSpecifiers sets.
            /// </summary>
            sealed class DistinctSpecifiersImpl : IEqualityComparer<StandardMaskSpecifier> {

                bool IEqualityComparer<StandardMaskSpecifier>.Equals(StandardMaskSpecifier x, StandardMaskSpecifier y) {
                    var xTag = ((CYMENEX.Data.Mask.MaskManager.ManagerInfo.MaskInfoElement)x).Tag as Tuple<DesignInfo, DesignInfo.MaskManagerInfo.Specifier>;
                    var yTag = ((CYMENEX.Data.Mask.MaskManager.ManagerInfo.MaskInfoElement)y).Tag as Tuple<DesignInfo, DesignInfo.MaskManagerInfo.Specifier>;
                    return xTag.Item2 != null && yTag.Item2 != null && xTag.Item2.Equals(yTag.Item2);
                }

                int IEqualityComparer<StandardMaskSpecifier>.GetHashCode(StandardMaskSpecifier obj) {
                    var tag = ((CYMENEX.Data.Mask.MaskManager.ManagerInfo.MaskInfoElement)obj).Tag as Tuple<DesignInfo, DesignInfo.MaskManagerInfo.Specifier>;
                    return HashCodeHelper.CalculateGeneric(tag.Item1, tag.Item2);
                }
            }
            [XmlIgnore]
            public readonly static IEqualityComparer<StandardMaskSpecifier> DistinctSpecifiers = new DistinctSpecifiersImpl();
            /// <summary>
            /// Per-type cache filled lazily by GetMaskManagerInfo.
            /// </summary>
            [XmlIgnore]
            readonly Dictionary<Type, MaskManagerInfo> managerInfos = new Dictionary<Type, MaskManagerInfo>();
            /// <summary>
            /// File this info was loaded from or will be written to. Merge and EnsureUserDesignInfo
            /// set it, and SaveDesignInfo writes to it.
            /// </summary>
            [XmlIgnore]
            public string PathToUserSettings { get; internal set; }
            /// <summary>
            /// Describes one mask manager type: help texts, specifiers shown as standard masks, and
            /// custom placeholders.
            /// </summary>
            public sealed class MaskManagerInfo {
                public abstract class Element {
                    [XmlAttribute]
                    public string Name;
                    [XmlAttribute]
                    public string Value;
                    /// <summary>
                    /// The user DesignInfo an element came from. It is null for elements from the
                    /// embedded resource; Merge and the Specifier constructor set it.
                    /// </summary>
                    [XmlIgnore]
                    internal DesignInfo UserDesignInfo;
                }
                /// <summary>
                /// A named mask (Value) together with sample inputs (Values) and optional formats
                /// used to build its preview text.
                /// </summary>
                public sealed class Specifier : Element, IEquatable<Specifier> {
                    [XmlIgnore]
                    private static readonly char[] splitChars = new char[] { ';' };

                    /// <summary>
                    /// Keyed by the first character of each Values entry, which selects how the
                    /// sample is parsed before formatting. All parsing uses the invariant culture,
                    /// and 's' returns the sample unchanged. For example, "i@42" is parsed as Int32
                    /// 42 and previewed with the entry's format.
                    /// </summary>
                    [XmlIgnore]
                    private static readonly Dictionary<char, Func<string, string, string>> map = new Dictionary<char, Func<string, string, string>> {
						{
							's',
							(x, f) => x
						},
						{
							'B',
							(x, f) => GetPreview(Convert.ToBoolean(x, CultureInfo.InvariantCulture), f, (v) => v.ToString())
						},
						{
							'b',
							(x, f) => GetPreview(Convert.ToByte(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'i',
							(x, f) => GetPreview(Convert.ToInt32(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'l',
							(x, f) => GetPreview(Convert.ToInt64(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'd',
							(x, f) => GetPreview(Convert.ToDouble(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'f',
							(x, f) => GetPreview(Convert.ToSingle(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'm',
							(x, f) => GetPreview(Convert.ToDecimal(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'D',
							(x, f) => GetPreview(DateTime.Parse(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'T',
							(x, f) => GetPreview(TimeSpan.Parse(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'K',
							(x, f) => GetPreview(DateTimeOffset.Parse(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'X',
							(x, f) => GetPreview(DateOnly.Parse(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						},
						{
							'Y',
							(x, f) => GetPreview(TimeOnly.Parse(x, CultureInfo.InvariantCulture), f, (v) => v.ToString(f))
						}
					};

                    /// <summary>
                    /// Used instead of map when an entry has nothing after its two-character
                    /// prefix. The sample then comes from the static Preview values. An empty entry
                    /// of any other kind is left unchanged.
                    /// </summary>
                    [XmlIgnore]
                    private static readonly Dictionary<char, Func<string, string, string>> defaulMap = new Dictionary<char, Func<string, string, string>> {
                        {
                            'T',
                            (x, f) => GetPreview(PreviewTimeSpan, f, (v) => v.ToString(f))
                        },
                        {
                            'D',
                            (x, f) => GetPreview(PreviewDateTime, f, (v) => v.ToString(f))
                        },
                        {
                            'K',
                            (x, f) => GetPreview(PreviewDateTimeOffset, f, (v) => v.ToString(f))
                        },
                        {
                            'X',
                            (x, f) => GetPreview(PreviewDateOnly, f, (v) => v.ToString(f))
                        },
                        {
                            'Y',
                            (x, f) => GetPreview(PreviewTimeOnly, f, (v) => v.ToString(f))
                        }
					};

                    /// <summary>
                    /// Only these value types get a preview rendered by a mask manager. GetPreview
                    /// maps any type that DefaultEditorsRepository.IsNumeric accepts to the int
                    /// entry, so all such types use NumericMaskManager with the current culture.
                    /// </summary>
                    [XmlIgnore]
                    static readonly Dictionary<Type, Func<string, MaskManager>> maskManagersMap = new Dictionary<Type, Func<string, MaskManager>>() {
                        { typeof(int), (mask) => new NumericMaskManager(mask, CultureInfo.CurrentCulture, true) },
                        { typeof(TimeSpan), (mask) => new TimeSpanMaskManager(mask, null, new TimeSpanCultureInfo(), true, false, true, TimeSpanMaskInputMode.DependOnFormat, true, null, true, null, default(TimeSpan)) },
                        { typeof(DateTime), (mask) => new DateTimeMaskManager(mask, null, CultureInfo.CurrentCulture, true, null, default(DateTime?)) },
                        { typeof(DateOnly), (mask) => new DateOnlyMaskManager(mask, null, CultureInfo.CurrentCulture, true, null) },
                        { typeof(TimeOnly), (mask) => new TimeOnlyMaskManager(mask, null, CultureInfo.CurrentCulture, true, null) },
                        { typeof(DateTimeOffset), (mask) => new DateTimeOffsetMaskManager(mask, null, CultureInfo.CurrentCulture, true, null) },
                    };

                    public Specifier() { }

                    /// <summary>
                    /// initValue becomes Values, the semicolon-separated sample list that
                    /// GetPreviews reads.
                    /// </summary>
                    public Specifier(DesignInfo designInfo, string name, string value, string initValue) {
                        UserDesignInfo = designInfo;
                        Name = name;
                        Value = value;
                        Values = initValue;
                    }

                    /// <summary>
                    /// First asks a mask manager to render the value with the mask. It falls back
                    /// to getDefaultFormat when the value is null or the manager returns no text.
                    /// Any exception yields an empty string.
                    /// </summary>
                    static string GetPreview<TValue>(TValue value, string mask, Func<TValue, string> getDefaultFormat) {
                        try {
                            if(value != null) {
                                Type valueType = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
                                Type numericType;
                                if(DefaultEditorsRepository.IsNumeric(valueType, out numericType))
                                    valueType = typeof(int);
                                string text = GetMaskManagerDisplayText(value, mask, valueType);
                                if(!string.IsNullOrEmpty(text))
                                    return text;
                            }
                            return getDefaultFormat(value);
                        } catch { // silence
                        }
                        return string.Empty;
                    }

                    /// <summary>
                    /// Returns empty for types without a factory and when building the manager or
                    /// setting its value throws.
                    /// </summary>
                    static string GetMaskManagerDisplayText<TValue>(TValue value, string mask, Type valueType) {
                        Func<string, MaskManager> managerFactory;
                        if(!maskManagersMap.TryGetValue(valueType, out managerFactory))
                            return string.Empty;
                        try {
                            var manager = managerFactory(mask);
                            manager.SetInitialEditValue(value);
                            return manager.DisplayText;
                        } catch { // silence
                        }
                        return string.Empty;
                    }

                    internal string GetPreviews() {
                        string[] values = Values.Split(splitChars);
                        string[] formatStrings = string.IsNullOrEmpty(Formats) ? new string[values.Length] : Formats.Split(splitChars);
                        for(int i = 0; i < values.Length; i++) {
                            char valueKind;
                            string value = values[i];
                            // Every entry needs at least two characters. The first is the kind,
                            // and Substring(2) drops it and the separator.
                            valueKind = value[0];
                            value = value.Substring(2, value.Length - 2);
                            Func<string, string, string> mapper;
                            if(string.IsNullOrEmpty(value)) {
                                if(defaulMap.TryGetValue(valueKind, out mapper)) {
                                    values[i] = mapper(value, formatStrings[i] ?? Value);
                                }
                            }
                            else if(map.TryGetValue(valueKind, out mapper))
                                values[i] = mapper(value, formatStrings[i] ?? Value);
                        }
                        return string.Join(Environment.NewLine, values);
                    }

                    internal string GetStringValue() {
                        // The first entry's sample without its two-character prefix.
                        string item = Values.Split(splitChars)[0];
                        return item.Substring(2, item.Length - 2);
                    }
                    [XmlAttribute]
                    public string Formats;
                    [XmlAttribute]
                    public string Values;
                    [XmlAttribute]
                    public string MetacharacterType;
                    [XmlAttribute]
                    public string Variants;

                    /// <summary>
                    /// Equality uses Value, Name and Values only. Formats, MetacharacterType and
                    /// Variants are ignored, so Remove and UpdateSpecifier match on those three
                    /// fields.
                    /// </summary>
                    public bool Equals(Specifier specifier) {
                        if((object)specifier == this)
                            return true;
                        if(specifier == null)
                            return false;
                        return Value == specifier.Value &&
                            Name == specifier.Name &&
                            Values == specifier.Values;
                    }

                    public override bool Equals(object obj) {
                        return Equals(obj as Specifier);
                    }

                    public override int GetHashCode() {
                        return base.GetHashCode();
                    }
                }
                /// <summary>
                /// Link text for every link that MakeLink produces.
                /// </summary>
                const string helpLinkDisplayName = "Learn more online";
                [XmlAttribute]
                public string Type;
                [XmlAttribute]
                public string Description;
                [XmlAttribute]
                public string Help;
                [XmlAttribute]
                public string StandardSpecifiersHelp;
                [XmlAttribute]
                public string CustomPlaceholdersHelp;
                [XmlAttribute]
                public string AdvancedSettingsHelp;
                [XmlArray, XmlArrayItem(typeof(Specifier))]
                public Specifier[] Specifiers;
                [XmlArray, XmlArrayItem(typeof(Placeholder))]
                public Placeholder[] Placeholders;
                /// <summary>
                /// Used for placeholders whose XML has no valid IsMaskPart attribute.
                /// </summary>
                [DefaultValue(false), XmlAttribute]
                public bool DefaultIsMaskPart;
                /// <summary>
                /// Replaces the four help fields with link markup and returns this, so callers can
                /// chain it while storing or merging.
                /// </summary>
                internal MaskManagerInfo Prepare() {
                    Help = MakeLink(Help);
                    StandardSpecifiersHelp = MakeLink(StandardSpecifiersHelp);
                    CustomPlaceholdersHelp = MakeLink(CustomPlaceholdersHelp);
                    AdvancedSettingsHelp = MakeLink(AdvancedSettingsHelp);
                    return this;
                }
                /// <summary>
                /// Non-empty user texts replace the existing ones. User specifiers and placeholders
                /// are appended after the existing ones and tagged with userDesignInfo. For
                /// example, 3 built-in plus 2 user specifiers give 5, with the user ones at indexes
                /// 3 and 4. The existing arrays must be non-null when the user side has entries.
                /// </summary>
                internal void Merge(MaskManagerInfo userInfo, DesignInfo userDesignInfo) {
                    this.Description = string.IsNullOrEmpty(userInfo.Description) ? this.Description : userInfo.Description;
                    this.Help = string.IsNullOrEmpty(userInfo.Help) ? this.Help : userInfo.Help;
                    this.StandardSpecifiersHelp = string.IsNullOrEmpty(userInfo.StandardSpecifiersHelp) ? this.StandardSpecifiersHelp : userInfo.StandardSpecifiersHelp;
                    this.CustomPlaceholdersHelp = string.IsNullOrEmpty(userInfo.CustomPlaceholdersHelp) ? this.CustomPlaceholdersHelp : userInfo.CustomPlaceholdersHelp;
                    this.AdvancedSettingsHelp = string.IsNullOrEmpty(userInfo.AdvancedSettingsHelp) ? this.AdvancedSettingsHelp : userInfo.AdvancedSettingsHelp;
                    if(userInfo.Specifiers != null && userInfo.Specifiers.Length > 0) {
                        Specifier[] specifiers = new Specifier[this.Specifiers.Length + userInfo.Specifiers.Length];
                        for(int i = 0; i < this.Specifiers.Length; i++)
                            specifiers[i] = this.Specifiers[i];
                        for(int i = 0; i < userInfo.Specifiers.Length; i++) {
                            userInfo.Specifiers[i].UserDesignInfo = userDesignInfo;
                            specifiers[i + this.Specifiers.Length] = userInfo.Specifiers[i];
                        }
                        Specifiers = specifiers;
                    }
                    if(userInfo.Placeholders != null && userInfo.Placeholders.Length > 0) {
                        Placeholder[] placeholders = new Placeholder[this.Placeholders.Length + userInfo.Placeholders.Length];
                        for(int i = 0; i < this.Placeholders.Length; i++)
                            placeholders[i] = this.Placeholders[i];
                        for(int i = 0; i < userInfo.Placeholders.Length; i++) {
                            userInfo.Placeholders[i].UserDesignInfo = userDesignInfo;
                            placeholders[i + this.Placeholders.Length] = userInfo.Placeholders[i];
                        }
                        this.Placeholders = placeholders;
                    }
                }
                /// <summary>
                /// Builds one StandardMaskSpecifier per Specifier, with its computed previews. The
                /// Tag tuple of owning DesignInfo and source Specifier is what DistinctSpecifiers
                /// compares.
                /// </summary>
                internal StandardMaskSpecifier[] GetSpecifiers() {
                    var standardMaskSpecifiers = new StandardMaskSpecifier[Specifiers.Length];
                    for(int i = 0; i < standardMaskSpecifiers.Length; i++) {
                        Specifier item = Specifiers[i];
                        standardMaskSpecifiers[i] = new StandardMaskSpecifier(null, item.Name, item.Value, item.GetPreviews());
                        standardMaskSpecifiers[i].Tag = new Tuple<DesignInfo, Specifier>(item.UserDesignInfo, item);
                    }
                    return standardMaskSpecifiers;
                }
                /// <summary>
                /// Returns null rather than an empty array when there are no placeholders.
                /// IsMaskPart falls back to DefaultIsMaskPart.
                /// </summary>
                internal CustomPlaceholder[] GetPlaceholders() {
                    if(this.Placeholders == null || this.Placeholders.Length == 0)
                        return null;
                    var placeholders = new CustomPlaceholder[this.Placeholders.Length];
                    for(int i = 0; i < placeholders.Length; i++) {
                        Placeholder placeholder = this.Placeholders[i];
                        bool isMaskPart = placeholder.IsMaskPart.GetValueOrDefault(this.DefaultIsMaskPart);
                        placeholders[i] = new CustomPlaceholder(null, placeholder.Name, placeholder.Value, isMaskPart);
                        placeholders[i].Tag = placeholder;
                    }
                    return placeholders;
                }
                /// <summary>
                /// Read by hand from attributes. Writing is not supported, because WriteXml throws
                /// NotSupportedException.
                /// </summary>
                public sealed class Placeholder : Element, IXmlSerializable {
                    [XmlAttribute]
                    public string Variants;
                    [XmlIgnore]
                    public bool? IsMaskPart;
                    [XmlAttribute]
                    public string Type;
                    XmlSchema IXmlSerializable.GetSchema() {
                        return null;
                    }
                    /// <summary>
                    /// Variants defaults to Value, and Type defaults to "Metacharacter". IsMaskPart
                    /// stays null unless the attribute parses as a bool. The final Read moves past
                    /// the element so the serializer continues with the next node.
                    /// </summary>
                    void IXmlSerializable.ReadXml(XmlReader reader) {
                        this.Name = reader.GetAttribute("Name");
                        this.Value = reader.GetAttribute("Value");
                        this.Variants = reader.GetAttribute("Variants") ?? this.Value;
                        this.Type = reader.GetAttribute("Type") ?? "Metacharacter";
                        var str = reader.GetAttribute("IsMaskPart");
                        bool value;
                        if(!string.IsNullOrEmpty(str) && bool.TryParse(str, out value))
                            this.IsMaskPart = value;
                        reader.Read();
                    }
                    void IXmlSerializable.WriteXml(XmlWriter writer) {
                        throw new NotSupportedException();
                    }
                }
                /// <summary>
                /// Empty values and absolute https links are returned unchanged. Any other value is
                /// treated as a page name: it is appended to the base help path, with a path
                /// segment chosen by the first matching prefix, and wrapped in href markup with the
                /// fixed link text. Order matters: "simplefied-regular" is tested before "simple".
                /// </summary>
                static string MakeLink(string link) {
                    if(string.IsNullOrEmpty(link) || link.StartsWith("https://"))
                        return link;
                    if(link.StartsWith("date-time"))
                        return $"<href={defHelpLink.Replace("1498", "1497")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("date-time-offset"))
                        return $"<href={defHelpLink.Replace("1498", "1497")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("date-only"))
                        return $"<href={defHelpLink.Replace("1498", "1497")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("time-only"))
                        return $"<href={defHelpLink.Replace("1498", "1497")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("simplefied-regular"))
                        return $"<href={defHelpLink.Replace("1498", "1499")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("simple"))
                        return $"<href={defHelpLink.Replace("1498", "1500")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("extended-regular"))
                        return $"<href={defHelpLink.Replace("1498", "1501")}{link}>{helpLinkDisplayName}</href>";
                    if(link.StartsWith("timespan"))
                        return $"<href={defHelpLink.Replace("1498", "401199")}{link}>{helpLinkDisplayName}</href>";
                    return $"<href={defHelpLink}{link}>{helpLinkDisplayName}</href>";
                }
            }
            /// <summary>
            /// Finds the entry whose Type equals the type's short Name and caches it after Prepare.
            /// Items must contain such an entry, because a missing one leaves result null before
            /// Prepare is called.
            /// </summary>
            public MaskManagerInfo GetMaskManagerInfo(Type maskManagerType) {
                MaskManagerInfo result;
                if(!managerInfos.TryGetValue(maskManagerType, out result)) {
                    result = Items.FirstOrDefault((x) => x.Type == maskManagerType.Name);
                    managerInfos.Add(maskManagerType, result.Prepare());
                }
                return result;
            }
            /// <summary>
            /// Prepares each user item, then either adds it as a new type or merges it into the
            /// existing entry with the same Type. A null user info is ignored. The user info also
            /// records the file path it came from.
            /// </summary>
            internal void Merge(DesignInfo userDesignInfo, string path) {
                if(userDesignInfo == null)
                    return;
                var items = new List<MaskManagerInfo>(Items);
                userDesignInfo.PathToUserSettings = path;
                for(int i = 0; i < userDesignInfo.Items.Length; i++) {
                    var userInfo = userDesignInfo.Items[i].Prepare();
                    var info = items.FirstOrDefault((x) => x.Type == userInfo.Type);
                    if(info == null) {
                        items.Add(userInfo);
                    }
                    else {
                        info.Merge(userInfo, userDesignInfo);
                    }
                }
                Items = items.ToArray();
            }

            [XmlArray, XmlArrayItem(typeof(MaskManagerInfo))]
            public MaskManagerInfo[] Items;
        }

        static string CommonDocumentsPath => SafeEnvironment.CommonDocuments;
        /// <summary>
        /// Reads the folder from a PropertyStore opened at userSettingsRegistryPath, defaulting to
        /// the Common Documents folder plus userSettingsRoot.
        /// </summary>
        static string UserSettingsPath {
            get {
                var store = new PropertyStore(userSettingsRegistryPath);
                if(store == null) return GetDefaultUserSettingsPath();
                store.Restore();
                return store.RestoreProperty(userSettingsRegistryPathEntry, GetDefaultUserSettingsPath());
            }
        }

        static string GetDefaultUserSettingsPath() {
            return Path.Combine(CommonDocumentsPath, userSettingsRoot);
        }

        /// <summary>
        /// Name of the embedded resource that holds the built-in descriptions.
        /// </summary>
        const string settingsXml = "CYMENEX.XtraEditors.MaskEditor.Designer.Resources.MaskSettingsInfo.xml";
        /// <summary>
        /// File pattern for user settings files, and the file name used when no user file exists
        /// yet.
        /// </summary>
        const string settingsXmlExt = "*.masksettings";
        const string settingsXmlDefaultFileName = "user.masksettings";
        const string userSettingsRegistryPath = "Software\\Developer Express\\XtraEditors\\Masks\\";
        const string userSettingsRegistryPathEntry = "UserSettingsRoot";
        const string userSettingsRoot = "CYMENEX\\Masks\\";
        /// <summary>
        /// Filled on the first read of PredefinedDesignInfo. AllSpecifiers and DeleteFromDesignInfo
        /// read this field directly, so the property must have been read before them.
        /// </summary>
        static DesignInfo predefinedDesignInfos;
        public static DesignInfo PredefinedDesignInfo {
            get {
                if(predefinedDesignInfos == null) predefinedDesignInfos = LoadPredefinedDesignInfo();
                return predefinedDesignInfos;
            }
        }
        static DesignInfo LoadPredefinedDesignInfo() {
            // Loads the embedded resource. It yields null if deserialization fails.
            using(var xmlStream = typeof(MaskSettingsForm).Assembly.GetManifestResourceStream(settingsXml))
                return LoadDesignInfo(xmlStream);
        }

        /// <summary>
        /// Loads every *.masksettings file in the folder and skips files that fail to load. Each
        /// loaded file is merged into designInfo in place and added to userDesignInfos. A missing
        /// folder leaves designInfo unchanged.
        /// </summary>
        static DesignInfo MergeUserDesignInfo(DesignInfo designInfo, string userSettingsPath) {
            if(System.IO.Directory.Exists(userSettingsPath)) {
                string[] files = System.IO.Directory.GetFiles(userSettingsPath, settingsXmlExt);
                for(int i = 0; i < files.Length; i++) {
                    var userDesignInfo = LoadUserDesignInfo(files[i]);
                    if(userDesignInfo != null) {
                        designInfo.Merge(userDesignInfo, files[i]);
                        userDesignInfos.Add(userDesignInfo);
                    }
                }
            }
            return designInfo;
        }

        static DesignInfo LoadUserDesignInfo(string path) {
            // Any open or read failure yields null, and MergeUserDesignInfo skips that file.
            try {
                using(var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    return LoadDesignInfo(stream);
                }
            } catch { // silence
            }
            return null;
        }

        static DesignInfo LoadDesignInfo(Stream stream) {
            try {
                // Deserialization errors are swallowed and reported as null.
                return SafeXml.Deserialize<DesignInfo>(stream, DesignInfo.ExtraTypes);
            } catch { // silence
            }
            return null;
        }

        /// <summary>
        /// Clears the read-only flag or creates the folder, truncates the file and writes the XML.
        /// Any failure is shown to the user as a warning instead of being thrown.
        /// </summary>
        static void SaveDesignInfo(DesignInfo designInfo) {
            try {
                using(var stream = GetFile(designInfo.PathToUserSettings).OpenWrite()) {
                    stream.SetLength(0);
                    SafeXml.Serialize<DesignInfo>(stream, designInfo, DesignInfo.ExtraTypes);
                }
            } catch(Exception e) {
                XtraMessageBox.Show("Unable to save the mask. " + e.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Built-in descriptions with all user files from the settings folder merged in.
        /// </summary>
        internal static DesignInfo LoadDesignInfo() {
            return MergeUserDesignInfo(PredefinedDesignInfo, UserSettingsPath);
        }

        /// <summary>
        /// A null designInfo means the specifier is not from a user file, so the edited version is
        /// added to the user settings as a new entry. Otherwise the specifier is changed in its own
        /// file, which is then saved.
        /// </summary>
        internal static void SaveDesignInfo(DesignInfo designInfo, DesignInfo.MaskManagerInfo.Specifier specifier, Type maskManagerType, StandardMaskSpecifier updatedSpecifier) {
            if(designInfo == null) {
                AddToDesignInfo(maskManagerType, updatedSpecifier);
                return;
            }
            UpdateSpecifier(designInfo, specifier, maskManagerType, updatedSpecifier);
            SaveDesignInfo(designInfo);
        }

        /// <summary>
        /// Uses the first user DesignInfo, or creates one for the default file. It finds or creates
        /// the entry for the type and appends the new specifier, then re-registers and saves. The
        /// returned tuple has the shape that GetSpecifiers stores in Tag.
        /// </summary>
        internal static Tuple<DesignInfo, DesignInfo.MaskManagerInfo.Specifier> AddToDesignInfo(Type maskManagerType, StandardMaskSpecifier specifier) {
            var ownDesignInfo = EnsureUserDesignInfo();
            var info = ownDesignInfo.Items?.FirstOrDefault(x => x.Type == maskManagerType.Name);
            var mySpecifier = new DesignInfo.MaskManagerInfo.Specifier(ownDesignInfo, specifier.Name, specifier.Specifier, GetValue(maskManagerType, specifier));
            if(info == null) {
                info = CreateNewMaskManagerInfo(ownDesignInfo, mySpecifier, maskManagerType.Name);
            }
            else {
                info.Specifiers = Append(info.Specifiers, mySpecifier);
            }
            ReregisterMaskManagerInfo(maskManagerType);
            SaveDesignInfo(ownDesignInfo);
            return new Tuple<DesignInfo, DesignInfo.MaskManagerInfo.Specifier>(ownDesignInfo, mySpecifier);
        }

        /// <summary>
        /// Removes the specifier from the built-in list when an equal one is there, and from
        /// designInfo, dropping the type entry once it has no specifiers. It also removes it from
        /// every loaded user info before re-registering and saving designInfo.
        /// </summary>
        internal static void DeleteFromDesignInfo(DesignInfo designInfo, DesignInfo.MaskManagerInfo.Specifier specifier, Type maskManagerType) {
            var standardInfo = predefinedDesignInfos.Items.First(x => x.Type == maskManagerType.Name);
            if(standardInfo != null) {
                if(standardInfo.Specifiers.Any(x => x.Equals(specifier)))
                    standardInfo.Specifiers = Remove(standardInfo.Specifiers, specifier);
            }
            var info = designInfo.Items.First(x => x.Type == maskManagerType.Name);
            info.Specifiers = Remove(info.Specifiers, specifier);
            if(info.Specifiers.Length == 0) {
                designInfo.Items = Remove(designInfo.Items, info);
            }

            for(int i = 0; i < userDesignInfos.Count; i++) {
                var userDesignInfo = userDesignInfos[i];
                if(userDesignInfo == null)
                    continue;
                var userInfo = userDesignInfo.Items.FirstOrDefault(x => x.Type == maskManagerType.Name);
                if(userInfo != null) {
                    userInfo.Specifiers = Remove(userInfo.Specifiers, specifier);
                }
            }

            ReregisterMaskManagerInfo(maskManagerType);
            
            SaveDesignInfo(designInfo);
        }

        static void UpdateSpecifier(DesignInfo designInfo, DesignInfo.MaskManagerInfo.Specifier specifier, Type maskManagerType, StandardMaskSpecifier updatedSpecifier) {
            // Finds the stored specifier by value equality and updates its Name, mask and sample
            // list in place.
            var info = designInfo.Items.First(x => x.Type == maskManagerType.Name).Specifiers.First(x => x.Equals(specifier));
            info.Name = updatedSpecifier.Name;
            info.Value = updatedSpecifier.Specifier;
            info.Values = GetValue(maskManagerType, updatedSpecifier);

            ReregisterMaskManagerInfo(maskManagerType);
        }

        /// <summary>
        /// Publishes the current combined specifier list for the type to MaskManager.
        /// </summary>
        static void ReregisterMaskManagerInfo(Type maskManagerType) {
            MaskManager.RegisterMaskManagerInfo(
                maskManagerType,
                AllSpecifiers(maskManagerType),
                null,
                null,
                null,
                null,
                null,
                true);
        }

        /// <summary>
        /// Built-in specifiers come first, then those of each user info in load order. Distinct
        /// keeps the first of each equal pair, which removes user specifiers that Merge already
        /// copied into the built-in entry.
        /// </summary>
        static IReadOnlyCollection<StandardMaskSpecifier> AllSpecifiers(Type maskManagerType) {
            var result = new List<StandardMaskSpecifier>();
            var standardInfo = predefinedDesignInfos.Items.FirstOrDefault(x => x.Type == maskManagerType.Name);
            if(standardInfo != null) {
                result.AddRange(standardInfo.GetSpecifiers());
            }

            for(int i = 0; i < userDesignInfos.Count; i++) {
                var userDesignInfo = userDesignInfos[i];
                if(userDesignInfo == null)
                    continue;
                var userInfo = userDesignInfo.Items.FirstOrDefault(x => x.Type == maskManagerType.Name);
                if(userInfo != null) {
                    result.AddRange(userInfo.GetSpecifiers());
                }
            }

            return result.Distinct(DesignInfo.DistinctSpecifiers).ToList();
        }

        /// <summary>
        /// Returns the first loaded user info. If there is none, it creates one whose path is the
        /// settings folder plus the default file name and adds it to userDesignInfos.
        /// </summary>
        static DesignInfo EnsureUserDesignInfo() {
            var userSettings = userDesignInfos.FirstOrDefault();
            if(userSettings == null) {
                userSettings = new DesignInfo {
                    PathToUserSettings = UserSettingsPath + settingsXmlDefaultFileName
                };
                userDesignInfos.Add(userSettings);
            }
            return userSettings;
        }

        /// <summary>
        /// Makes the file writable if it exists; otherwise it creates the parent folder so
        /// OpenWrite can create the file.
        /// </summary>
        static FileInfo GetFile(string fileName) {
            var info = new FileInfo(fileName);
            if(info.Exists)
                info.IsReadOnly = false;
            else {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            }
            return info;
        }

        /// <summary>
        /// Creates a type entry holding the one specifier and appends it to designInfo.Items, which
        /// may start null.
        /// </summary>
        static DesignInfo.MaskManagerInfo CreateNewMaskManagerInfo(DesignInfo designInfo, DesignInfo.MaskManagerInfo.Specifier specifier, string typeName) {
            var info = new DesignInfo.MaskManagerInfo();
            info.Type = typeName;
            info.Specifiers = Append(info.Specifiers, specifier);
            designInfo.Items = Append(designInfo.Items, info);
            return info;
        }

        /// <summary>
        /// Returns a new array. A null input gives a one-item array, and [a, b] plus c gives [a, b,
        /// c].
        /// </summary>
        static T[] Append<T>(T[] array, T item) {
            if(array == null)
                return new T[] { item };
            T[] result = new T[array.Length + 1];
            array.CopyTo(result, 0);
            result[array.Length] = item;
            return result;
        }
        /// <summary>
        /// Returns the same array when it is empty or does not contain the item. Otherwise it
        /// copies the items that are not Equal to the item, so [a, b, c] without b gives [a, c].
        /// </summary>
        static T[] Remove<T>(T[] array, T item) {
            if(array.Length == 0)
                return array;
            if(Array.IndexOf(array, item) < 0)
                return array;
            if(array.Length == 1)
                return EmptyArray<T>.Instance;
            var result = new T[array.Length - 1];
            int counter = 0;
            foreach(T arrayItem in array) {
                if(!arrayItem.Equals(item)) {
                    result[counter++] = arrayItem;
                }
            }
            return result;
        }
        /// <summary>
        /// Builds the Values string stored for a new or edited specifier. Checks run in order and
        /// the first assignable type wins. Numeric managers use the preview or two decimal samples,
        /// date and time managers store an empty sample so the Preview values apply, and text-based
        /// managers store the preview as a plain string.
        /// </summary>
        internal static string GetValue(Type maskManagerType, StandardMaskSpecifier specifier) {
            if(typeof(NumericMaskManager).IsAssignableFrom(maskManagerType))
                return !string.IsNullOrEmpty(specifier.Preview) ? "s@" + specifier.Preview : "m@1234.5678;m@-12.3456";
            if(typeof(DateTimeMaskManager).IsAssignableFrom(maskManagerType))
                return "D@";
            if(typeof(DateTimeOffsetMaskManager).IsAssignableFrom(maskManagerType))
                return "K@";
            if(typeof(TimeSpanMaskManager).IsAssignableFrom(maskManagerType))
                return "T@";
            if(typeof(DateOnlyMaskManager).IsAssignableFrom(maskManagerType))
                return "X@";
            if(typeof(TimeOnlyMaskManager).IsAssignableFrom(maskManagerType))
                return "Y@";
            if(typeof(SimpleMaskManager).IsAssignableFrom(maskManagerType))
                return "s@" + specifier.Preview;
            if(typeof(RegularMaskManager).IsAssignableFrom(maskManagerType))
                return "s@" + specifier.Preview;
            if(typeof(RegExpMaskManager).IsAssignableFrom(maskManagerType))
                return "s@" + specifier.Preview;
            return string.IsNullOrEmpty(specifier.Preview) ? string.Empty : "s@" + specifier.Preview;
        }

        /// <summary>
        /// Opens the custom specifier dialog modally with this form's TopMost and look-and-feel. It
        /// returns the dialog's result on OK and null otherwise.
        /// </summary>
        StandardMaskSpecifier IEditFormService<StandardMaskSpecifier>.Edit(StandardMaskSpecifier value) {
            using(var dlg = new CustomMaskSpecifiersEditor() { TopMost = TopMost }) {
                dlg.LookAndFeel.Assign(LookAndFeel);
                MVVMContextFluentAPI<MaskSettingsViewModel> ctxt = mvvmContext.OfType<MaskSettingsViewModel>();
                dlg.ViewModel = CustomMaskSpecifiersEditorViewModel.Create(ctxt.ViewModel, value);
                if(dlg.ShowDialog(this) == DialogResult.OK) {
                    return dlg.ViewModel.Result;
                }
            }
            return null;
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing) {
            // Disposes the container that owns the MVVM context.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a single-row TablePanel with columns of 200 (absolute), 530 (percent) and 250
        /// (absolute). EnsureEditorsVisibility relies on this column order, and the Paint handler
        /// draws the placeholder message.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.rootPanel = new TablePanel();
            this.maskManagerTypeEditor = new MaskManagerTypeEditor();
            this.standardMaskSpecifiersEditor = new StandardMaskSpecifiersEditor();
            this.advancedSettingsEditor = new AdvancedSettingsEditor();
            this.btnCancel = new SimpleButton();
            this.ceShowAdvancedSettings = new CheckEdit();
            this.mvvmContext = new MVVMContext(this.components);
            this.ceShowAdvancedSettings.Properties.BeginInit();
            this.pnlFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rootPanel)).BeginInit();
            this.rootPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFrame
            // 
            this.pnlFrame.Controls.Add(this.rootPanel);
            this.pnlFrame.Size = new System.Drawing.Size(847, 351);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Size = new System.Drawing.Size(75, 21);
            this.closeButton.Text = "OK";
            this.productLabel.Visible = false;
            this.ceShowAdvancedSettings.AutoSize = true;
            this.ceShowAdvancedSettings.Dock = DockStyle.Left;
            this.ceShowAdvancedSettings.Size = new System.Drawing.Size(150, 20);
            this.ceShowAdvancedSettings.Text = "Advanced Settings";


            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.Text = "Cancel";
            // 
            // rootPanel
            //
            rootPanel.Columns.AddRange(new TablePanelColumn[] {
                new TablePanelColumn(TablePanelEntityStyle.Absolute, 200.0f),
                new TablePanelColumn(TablePanelEntityStyle.Percent, 530.0f),
                new TablePanelColumn(TablePanelEntityStyle.Absolute, 250.0f)
            });
            this.rootPanel.Controls.Add(this.maskManagerTypeEditor);
            this.rootPanel.Controls.Add(this.standardMaskSpecifiersEditor);
            this.rootPanel.Controls.Add(this.advancedSettingsEditor);
            this.rootPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootPanel.Margin = new System.Windows.Forms.Padding(0);
            this.rootPanel.Padding = new Padding(10, 0, 10, 30);
            this.rootPanel.Name = "rootPanel";
            rootPanel.Rows.AddRange(new TablePanelRow[] {
                new TablePanelRow(TablePanelEntityStyle.Percent, 1.0f)
            });
            this.rootPanel.Size = new System.Drawing.Size(900, 430);
            this.rootPanel.TabIndex = 0;
            this.rootPanel.Paint += OnRootPanelPaint;
            // 
            // maskManagerTypeEditor
            // 
            this.rootPanel.SetColumn(this.maskManagerTypeEditor, 0);
            this.maskManagerTypeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maskManagerTypeEditor.Location = new System.Drawing.Point(10, 0);
            this.maskManagerTypeEditor.Name = "maskManagerTypeEditor";
            this.rootPanel.SetRow(this.maskManagerTypeEditor, 0);
            this.maskManagerTypeEditor.Size = new System.Drawing.Size(200, 400);
            // 
            // standardMaskSpecifiersEditor
            // 
            this.rootPanel.SetColumn(this.standardMaskSpecifiersEditor, 1);
            this.standardMaskSpecifiersEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.standardMaskSpecifiersEditor.Location = new System.Drawing.Point(210, 0);
            this.standardMaskSpecifiersEditor.Name = "standardMaskSpecifiersEditor";
            this.rootPanel.SetRow(this.standardMaskSpecifiersEditor, 0);
            this.standardMaskSpecifiersEditor.Size = new System.Drawing.Size(530, 400);
            // 
            // advancedSettingsEditor
            // 
            this.rootPanel.SetColumn(this.advancedSettingsEditor, 2);
            this.advancedSettingsEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedSettingsEditor.Location = new System.Drawing.Point(740, 0);
            this.advancedSettingsEditor.Name = "advancedSettingsEditor";
            this.rootPanel.SetRow(this.advancedSettingsEditor, 0);
            this.advancedSettingsEditor.Size = new System.Drawing.Size(250, 400);
            this.pnlBottom.BorderThickness = 0;
            this.pnlBottom.Controls.Add(this.ceShowAdvancedSettings);
            this.btnsPanel.Controls.Add(this.btnCancel);
            // 
            // mvvmContext
            // 
            this.mvvmContext.ContainerControl = this;
            this.mvvmContext.ViewModelType = typeof(MaskSettingsViewModel);
            // 
            // MaskSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 486);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(980, 450);
            this.MaximizeBox = false;
            this.Name = "MaskSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "{Mask Settings}";
            this.ceShowAdvancedSettings.Properties.EndInit();
            this.pnlFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rootPanel)).EndInit();
            this.rootPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
