/*
 * A designer-only WinForms control that lists standard mask specifiers, with a preview label
 * beneath them, and hands every user action to a view model through an MVVMContext. Assigning
 * ViewModel outside design mode registers the instance and then binds it: the BindingSource feeds
 * the list box, the list box selection and preview text follow view model properties, and the list
 * box's edit, delete and custom-link events become the Edit, Delete and New commands. The nested
 * list box shows edit and delete SVG buttons only on the hovered row and draws a final
 * custom-specifier row as a hyperlink. Its handler records which element got the left press and
 * raises a click only on release over that same element. Its view info stores the shared bounds
 * and states that the handler writes and the painter reads.
 */
namespace CYMENEX.XtraEditors.Mask.Design {
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms.Design;
    using System.Drawing.Design;

    using CYMENEX.Data.Mask.MaskManager.ManagerInfo;
    using CYMENEX.Utils;
    using CYMENEX.Utils.MVVM;
    using CYMENEX.Utils.Layout;
    using CYMENEX.Utils.Resources;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils.Text;
    using CYMENEX.Utils.Svg;
    using CYMENEX.Utils.Controls;
    using CYMENEX.Utils.Design;

    using CYMENEX.XtraEditors.Popup;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.ViewInfo;

    [ToolboxItem(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class StandardMaskSpecifiersEditor : MaskSettingsForm.PropertyEditorBase {
        /// <summary>
        /// Owns mvvmContext and bsSpecifiers, which are created with it in InitializeComponent, so
        /// disposing it disposes them too.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls only. No view model or bindings exist until the ViewModel setter
        /// runs.
        /// </summary>
        public StandardMaskSpecifiersEditor() {
            InitializeComponent();
        }
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public StandardMaskSpecifiersEditorViewModel ViewModel {
            get {
                // Returning null here keeps a read of the property from making the context create
                // a view model of its own.
                if(!mvvmContext.IsViewModelCreated)
                    return null;
                return mvvmContext.GetViewModel<StandardMaskSpecifiersEditorViewModel>();
            }
            set {
                // The setter does nothing in design mode. Otherwise the instance must be
                // registered before InitializeBindings, because the binding builder targets the
                // context's view model. Every assignment runs InitializeBindings again.
                if(!mvvmContext.IsDesignMode) {
                    InitializeViewModel(value);
                    InitializeBindings();
                }
            }
        }
        /// <summary>
        /// Registers the supplied instance as the context's view model under the
        /// StandardMaskSpecifiersEditorViewModel type.
        /// </summary>
        void InitializeViewModel(StandardMaskSpecifiersEditorViewModel value) {
            mvvmContext.SetViewModel(typeof(StandardMaskSpecifiersEditorViewModel), value);
        }
        /// <summary>
        /// The event names are passed as strings, so they must match the events declared on
        /// MaskSpecifiersListBox. Edit and Delete get the clicked row's specifier as their
        /// parameter, taken from SpecifierClickEventArgs. New gets none.
        /// </summary>
        void InitializeBindings() {
            var builder = mvvmContext.OfType<StandardMaskSpecifiersEditorViewModel>();
            builder.SetBinding(bsSpecifiers, bs => bs.DataSource, x => x.Specifiers);
            builder.SetBinding(lbMasks, lb => lb.SelectedItem, x => x.SelectedSpecifier);
            builder.SetBinding(lblPreview, lbl => lbl.Text, x => x.Previews);
            builder.WithEvent<MaskSpecifiersListBox.SpecifierClickEventArgs>(lbMasks, "EditButtonClick")
                .EventToCommand(x => x.Edit, args => args.Specifier);
            builder.WithEvent<MaskSpecifiersListBox.SpecifierClickEventArgs>(lbMasks, "DeleteButtonClick")
                .EventToCommand(x => x.Delete, args => args.Specifier);
            builder.WithEvent(lbMasks, "CustomMaskSpecifierClick")
                .EventToCommand(x => x.New);
        }

        /// <summary>
        /// Disposes the component container before the base control so the context and binding
        /// source are released with the editor.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code
        /// <summary>
        /// The root panel has one relative column and three rows: an auto-sized caption, then the
        /// list and the preview sharing the remaining height 7:2. The list box reads bsSpecifiers,
        /// whose DataSource is only the StandardMaskSpecifier type until the view model binding
        /// assigns real data. It shows a fixed-width Preview column and a Name column.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.rootPanel = new TablePanel();
            this.lbMasks = new MaskSpecifiersListBox();
            this.lblMasks = new LabelControl();
            this.mvvmContext = new MVVMContext(this.components);
            this.bsSpecifiers = new System.Windows.Forms.BindingSource(this.components);
            this.lblPreview = new MaskSettingsForm.PreviewLabel();
            ((System.ComponentModel.ISupportInitialize)(this.rootPanel)).BeginInit();
            this.rootPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbMasks.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSpecifiers)).BeginInit();
            this.SuspendLayout();
            // 
            // rootPanel
            // 
            this.rootPanel.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Relative, 1F)});
            this.rootPanel.Controls.Add(this.lblPreview);
            this.rootPanel.Controls.Add(this.lbMasks);
            this.rootPanel.Controls.Add(this.lblMasks);
            this.rootPanel.Dock = DockStyle.Fill;
            this.rootPanel.Location = new Point(10, 10);
            this.rootPanel.Margin = new Padding(0);
            this.rootPanel.Name = "rootPanel";
            this.rootPanel.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Auto, 1F),
            new TablePanelRow(TablePanelEntityStyle.Relative, 7F),
            new TablePanelRow(TablePanelEntityStyle.Relative, 2F)});
            this.rootPanel.Size = new Size(330, 390);
            this.rootPanel.TabIndex = 0;
            // 
            // lblPreview
            // 
            this.lblPreview.AllowHtmlString = true;
            this.lblPreview.Appearance.Options.UseTextOptions = true;
            this.lblPreview.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.lblPreview.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPreview.Appearance.FontSizeDelta = 2;
            this.lblPreview.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblPreview.AutoSizeMode = LabelAutoSizeMode.None;
            this.rootPanel.SetColumn(this.lblPreview, 0);
            this.lblPreview.Dock = DockStyle.Fill;
            this.lblPreview.Location = new Point(0, 328);
            this.lblPreview.Margin = new Padding(0, 20, 0, 0);
            this.lblPreview.Name = "lblPreview";
            this.rootPanel.SetRow(this.lblPreview, 2);
            this.lblPreview.Size = new Size(330, 62);
            this.lblPreview.TabIndex = 3;
            this.lblPreview.Text = "{Preview}";
            // 
            // lbMasks
            // 
            this.rootPanel.SetColumn(this.lbMasks, 0);
            this.lbMasks.Properties.Columns.AddRange(new LookUpColumnInfo[] {
            new MultiColumnListBoxColumnInfo("Preview") { FixedWidth = true },
            new MultiColumnListBoxColumnInfo("Name")});
            this.lbMasks.Properties.DataSource = this.bsSpecifiers;
            this.lbMasks.Properties.DisplayMember = "Name";
            this.lbMasks.Properties.ShowLines = false;
            this.lbMasks.Properties.ShowHeader = false;
            this.lbMasks.Dock = DockStyle.Fill;
            this.lbMasks.Properties.DropDownItemHeight = 20;
            this.lbMasks.Location = new Point(0, 20);
            this.lbMasks.Margin = new Padding(0);
            this.lbMasks.RowDeletionAllowed = false;
            this.lbMasks.MultiSelectionMode = false;
            this.lbMasks.Name = "lbMasks";
            this.rootPanel.SetRow(this.lbMasks, 1);
            this.lbMasks.Size = new Size(330, 288);
            this.lbMasks.TabIndex = 2;
            // 
            // lblMasks
            // 
            this.rootPanel.SetColumn(this.lblMasks, 0);
            this.lblMasks.Location = new Point(0, 1);
            this.lblMasks.Margin = new Padding(0, 0, 0, 4);
            this.lblMasks.Name = "lblMasks";
            this.rootPanel.SetRow(this.lblMasks, 0);
            this.lblMasks.Size = new Size(29, 13);
            this.lblMasks.TabIndex = 1;
            this.lblMasks.Text = "Masks";
            // 
            // mvvmContext
            // 
            this.mvvmContext.ContainerControl = this;
            this.mvvmContext.ViewModelType = typeof(StandardMaskSpecifiersEditorViewModel);
            // 
            // bsSpecifiers
            // 
            this.bsSpecifiers.DataSource = typeof(StandardMaskSpecifier);
            // 
            // StandardMaskSpecifiersEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rootPanel);
            this.Margin = new Padding(0);
            this.Name = "StandardMaskSpecifiersEditor";
            this.Padding = new Padding(10, 10, 10, 0);
            this.Size = new Size(350, 400);
            ((System.ComponentModel.ISupportInitialize)(this.rootPanel)).EndInit();
            this.rootPanel.ResumeLayout(false);
            this.rootPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbMasks.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSpecifiers)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Supplies its own view info, handler and painter through the factory overrides. These add
        /// the per-row buttons and the custom link to the base list box.
        /// </summary>
        [ToolboxItem(false)]
        internal class MaskSpecifiersListBox : MaskSettingsForm.MaskSpecifiersListBoxBase {
            /// <summary>
            /// Prefix joined with an .svg file name to form the embedded resource name passed to
            /// ResourceImageHelperCore.
            /// </summary>
            const string resourcesRoot = "CYMENEX.XtraEditors.MaskEditor.Designer.Resources.";

            /// <summary>
            /// Identity-only keys into the Events list, one per event. Their only role is to be
            /// distinct objects.
            /// </summary>
            static readonly object editButtonClick = new object();
            static readonly object deleteButtonClick = new object();
            static readonly object customMaskSpecifierClick = new object();

            /// <summary>
            /// Static, so every list box instance shares one loaded image. A setter on any instance
            /// changes it for all of them.
            /// </summary>
            static SvgImage editImage;
            static SvgImage editCopyImage;
            static SvgImage deleteImage;

            /// <summary>
            /// Loaded from resources on first read. Assigning null makes the next read load it
            /// again. DrawEditButton uses it for user or current specifiers.
            /// </summary>
            public SvgImage EditImage {
                get {
                    if(editImage == null) {
                        editImage = ResourceImageHelperCore.CreateSvgImageFromResources(resourcesRoot + "Edit.svg", typeof(MaskSpecifiersListBox).Assembly);
                    }
                    return editImage;
                }
                set { editImage = value; }
            }
            /// <summary>
            /// Shown in place of EditImage for specifiers that are neither user nor current,
            /// matching the "Copy and Edit" tooltip.
            /// </summary>
            public SvgImage EditCopyImage {
                get {
                    if(editCopyImage == null) { 
                        editCopyImage = ResourceImageHelperCore.CreateSvgImageFromResources(resourcesRoot + "EditCopy.svg", typeof(MaskSpecifiersListBox).Assembly);
                    }
                    return editCopyImage;
                }
                set { editCopyImage = value; }
            }
            /// <summary>
            /// Unlike the two edit images, this one is resolved against the assembly that defines
            /// MaskSettingsForm.
            /// </summary>
            public SvgImage DeleteImage {
                get {
                    if(deleteImage == null) {
                        deleteImage = ResourceImageHelperCore.CreateSvgImageFromResources(resourcesRoot + "Delete.svg", typeof(MaskSettingsForm).Assembly);
                    }
                    return deleteImage;
                }
                set { deleteImage = value; }
            }
            protected override MultiColumnListBoxViewInfo CreateViewInfo() {
                return new MaskSpecifiersListBoxViewInfo(this);
            }
            protected override MultiColumnListBoxHandler CreateHandler() {
                return new MaskSpecifiersListBoxHandler(this);
            }
            protected override PopupBaseSizeableFormPainter CreatePainter() {
                return new MaskSpecifiersListBoxPainter();
            }
            /// <summary>
            /// Handlers are kept in the inherited Events list under the static keys instead of in
            /// backing delegate fields.
            /// </summary>
            public event EventHandler<SpecifierClickEventArgs> EditButtonClick {
                add { Events.AddHandler(editButtonClick, value); }
                remove { Events.RemoveHandler(editButtonClick, value); }
            }
            public event EventHandler<SpecifierClickEventArgs> DeleteButtonClick {
                add { Events.AddHandler(deleteButtonClick, value); }
                remove { Events.RemoveHandler(deleteButtonClick, value); }
            }
            public event EventHandler<SpecifierClickEventArgs> CustomMaskSpecifierClick {
                add { Events.AddHandler(customMaskSpecifierClick, value); }
                remove { Events.RemoveHandler(customMaskSpecifierClick, value); }
            }
            /// <summary>
            /// Looks up the combined delegate for the key and calls it only when at least one
            /// handler is attached. The two raise methods below follow the same pattern.
            /// </summary>
            void RaiseEditButtonClick(SpecifierClickEventArgs e) {
                EventHandler<SpecifierClickEventArgs> editButtonClickHandler =
                    Events[editButtonClick] as EventHandler<SpecifierClickEventArgs>;
                if(editButtonClickHandler != null)
                    editButtonClickHandler(this, e);
            }
            void RaiseDeleteButtonClick(SpecifierClickEventArgs e) {
                EventHandler<SpecifierClickEventArgs> deleteButtonClickHandler =
                    Events[deleteButtonClick] as EventHandler<SpecifierClickEventArgs>;
                if(deleteButtonClickHandler != null)
                    deleteButtonClickHandler(this, e);
            }
            void RaiseCustomMaskSpecifierClick(SpecifierClickEventArgs e) {
                EventHandler<SpecifierClickEventArgs> customMaskSpecifierClickHandler =
                    Events[customMaskSpecifierClick] as EventHandler<SpecifierClickEventArgs>;
                if(customMaskSpecifierClickHandler != null)
                    customMaskSpecifierClickHandler(this, e);
            }
            /// <summary>
            /// Holds the hover and press state that the handler computes and the painter reads.
            /// Each setter returns early on an unchanged value and invalidates only the affected
            /// area, so mouse moves over the same spot cause no repaint.
            /// </summary>
            sealed class MaskSpecifiersListBoxViewInfo : MaskSettingsForm.MaskSpecifiersListBoxBase.MaskSpecifiersListBoxBaseViewInfo {
                Rectangle editButtonBounds;
                Rectangle deleteButtonBounds;
                ObjectState editButtonState;
                ObjectState deleteButtonState;

                /// <summary>
                /// Layout of the custom row's link text. It is null whenever the last row is not
                /// the custom specifier, and the painter and hit tests treat null as "no link".
                /// </summary>
                internal StringInfo CustomMaskSpecifierInfo;
                ObjectState customMaskSpecifierState;
                /// <summary>
                /// Index of the row under the mouse. ResetButtons sets it to -1, meaning no row is
                /// hot.
                /// </summary>
                int hotRowIndexCore;

                public MaskSpecifiersListBoxViewInfo(MaskSpecifiersListBox owner)
                    : base(owner) {

                }
                /// <summary>
                /// Invalidates both the old and the new rectangle, so the button is erased from the
                /// row it leaves and drawn on the row it enters. Empty rectangles are skipped.
                /// </summary>
                public Rectangle EditButtonBounds {
                    get { return editButtonBounds; }
                    set {
                        if(value == editButtonBounds) return;
                        var oldValue = editButtonBounds;
                        editButtonBounds = value;
                        if(!oldValue.IsEmpty) {
                            Form.Invalidate(oldValue);
                        }
                        if(!editButtonBounds.IsEmpty) {
                            Form.Invalidate(editButtonBounds);
                        }
                    }
                }
                public Rectangle DeleteButtonBounds {
                    get { return deleteButtonBounds; }
                    set {
                        if(value == deleteButtonBounds) return;
                        var oldValue = deleteButtonBounds;
                        deleteButtonBounds = value;
                        if(!oldValue.IsEmpty) {
                            Form.Invalidate(oldValue);
                        }
                        if(!deleteButtonBounds.IsEmpty) {
                            Form.Invalidate(deleteButtonBounds);
                        }
                    }
                }
                /// <summary>
                /// Only the current bounds are repainted because a state change does not move the
                /// button.
                /// </summary>
                public ObjectState EditButtonState {
                    get { return editButtonState; }
                    set {
                        if(value == editButtonState) return;
                        editButtonState = value;
                        if(!editButtonBounds.IsEmpty)
                            Form.Invalidate(editButtonBounds);
                    }
                }
                public ObjectState DeleteButtonState {
                    get { return deleteButtonState; }
                    set {
                        if(value == deleteButtonState) return;
                        deleteButtonState = value;
                        if(!deleteButtonBounds.IsEmpty)
                            Form.Invalidate(DeleteButtonBounds);
                    }
                }
                /// <summary>
                /// The link text bounds are grown on every side to give a slightly larger hit area.
                /// For example, with a scaled value of 2, text bounds (10,5,100,15) become
                /// (8,3,104,19).
                /// </summary>
                public Rectangle CustomMaskSpecifierBounds {
                    get {
                        if(CustomMaskSpecifierInfo == null) return Rectangle.Empty;
                        int ratio = ScaleInteger(2);
                        return Rectangle.Inflate(CustomMaskSpecifierInfo.Bounds, ratio, ratio);
                    }
                }
                public ObjectState CustomMaskSpecifierState {
                    get { return customMaskSpecifierState; }
                    set {
                        if(value == customMaskSpecifierState) return;
                        customMaskSpecifierState = value;
                        if(!CustomMaskSpecifierBounds.IsEmpty) {
                            Form.Invalidate(CustomMaskSpecifierBounds);
                        }
                    }
                }
                /// <summary>
                /// Not DPI-scaled here. 48 equals the unscaled width of the 3 × 16 px strip that
                /// CalculateButtons reserves at the right of cell 1.
                /// </summary>
                protected internal override int SecondaryColumnSpaceRight {
                    get { return 48; }
                }
                protected override BorderPainter CreateSkinBorderPainter() {
                    return new SkinTextBorderPainter(Form.LookAndFeel);
                }
                /// <summary>
                /// Any change repaints the whole form, because the highlight bar and the buttons
                /// move from one row to another.
                /// </summary>
                internal int HotRowIndex {
                    get { return hotRowIndexCore; }
                    set {
                        if(value == hotRowIndexCore) return;
                        hotRowIndexCore = value;
                        Form.Invalidate();
                    }
                }
                /// <summary>
                /// After the base lays out rows, the link layout is rebuilt only when the last row
                /// equals MaskSettingsForm.CustomMaskSpecifier. The custom specifier is therefore
                /// recognised only in the last position.
                /// </summary>
                protected override void CalcGridRows() {
                    base.CalcGridRows();
                    CustomMaskSpecifierInfo = null;
                    if(Rows.Count > 0) {
                        var rowInfo = Rows[Rows.Count - 1] as MultiColumnListBoxRowInfo;
                        if(rowInfo != null && Equals(MaskSettingsForm.CustomMaskSpecifier, rowInfo.GetRow())) {
                            CalculateCustomMaskSpecifier(rowInfo);
                        }
                    }
                }
                /// <summary>
                /// Indents the link by the skin's highlighted-item left margin, or by the scaled 2
                /// if that skin element is missing, plus the scaled primary left space. It insets
                /// the top and bottom by the scaled 2. For example, row (0,40,300,20) with margin
                /// 4, left space 6 and inset 2 gives (10,42,286,16). The href wrapper makes
                /// StringPainter render the name as a link in the look-and-feel link color.
                /// </summary>
                void CalculateCustomMaskSpecifier(MultiColumnListBoxRowInfo rowInfo) {
                    int ratio = ScaleInteger(2);
                    int spaceLeft = ScaleInteger(PrimaryColumnSpaceLeft);
                    var skin = CommonSkins.GetSkin(Form.LookAndFeel)[CommonSkins.SkinHighlightedItem];
                    int skinContentMargin = skin != null ? skin.ContentMargins.Left : ratio;
                    string text = "<href=value>" + MaskSettingsForm.CustomMaskSpecifier.Name + "</href>";
                    Color linkColor = BaseControlViewInfo.GetLinkColorCore(Color.Empty, Form.LookAndFeel);
                    Rectangle bounds = new Rectangle(rowInfo.Bounds.Left + skinContentMargin + spaceLeft, rowInfo.Bounds.Top + ratio, rowInfo.Bounds.Width - skinContentMargin * 2 - spaceLeft, rowInfo.Bounds.Height - ratio * 2);
                    CustomMaskSpecifierInfo = StringPainter.Default.Calculate(GInfo.Cache, AppearanceGrid, linkColor, text, bounds);
                }
                /// <summary>
                /// The delete button is tested first. The edit tooltip follows the same
                /// IsUserOrCurrentMaskSpecifier test that DrawEditButton uses to pick its image, so
                /// the text matches the icon.
                /// </summary>
                protected internal override ToolTipControlInfo CalcToolTipControlInfo(MultiColumnListBoxRowInfo rowInfo, Point point) {
                    if(DeleteButtonBounds.Contains(point))
                        return new ToolTipControlInfo("d", "Remove");
                    if(EditButtonBounds.Contains(point)) {
                        bool isCurrent = StandardMaskSpecifiersEditorViewModel.IsUserOrCurrentMaskSpecifier(rowInfo.GetRow() as StandardMaskSpecifier);
                        return new ToolTipControlInfo(isCurrent ? "e" : "c", isCurrent ? "Edit" : "Copy and Edit");
                    }
                    return base.CalcToolTipControlInfo(rowInfo, point);
                }
            }
            sealed class MaskSpecifiersListBoxPainter : MultiColumnListBoxPainter {
                /// <summary>
                /// Draws the border with the view info's border painter, the skin text border
                /// created in CreateSkinBorderPainter, instead of the base list box border.
                /// </summary>
                protected override void DrawBorder(PopupFormGraphicsInfoArgs info) {
                    var borderInfo = new BorderObjectInfoArgs(info.Cache, info.Bounds, info.ViewInfo.Appearance, info.ViewInfo.State);
                    info.ViewInfo.BorderPainter.DrawObject(borderInfo);
                }
                /// <summary>
                /// The custom row is drawn only as its link. For other rows, the hot row's
                /// translucent bar (alpha 200 of the pressed-item color, skinned only) is filled
                /// before base drawing so the text lands on top. The buttons are drawn after base
                /// drawing and only on the hot row, whose bounds the handler computed.
                /// </summary>
                protected override void DrawRow(PopupFormGraphicsInfoArgs info, MultiColumnListBoxRowInfo row, MultiColumnListBoxViewInfo vi) {
                    var viewInfo = vi as MaskSpecifiersListBoxViewInfo;
                    var specifier = row.GetRow() as StandardMaskSpecifier;
                    if(!Equals(MaskSettingsForm.CustomMaskSpecifier, specifier)) {
                        bool isHot = viewInfo.HotRowIndex == row.RowIndex;
                        if(isHot && vi.IsSkined) {
                            var color = Color.FromArgb(200, GetPressedItemColor(vi));
                            info.Cache.FillRectangle(info.Cache.GetSolidBrush(color), GetBarBounds(row, vi));
                        }
                        base.DrawRow(info, row, vi);
                        if(isHot) {
                            var listBox = (MaskSpecifiersListBox)viewInfo.Form;
                            DrawEditButton(info.Cache, listBox, viewInfo, specifier);
                            DrawDeleteButton(info.Cache, listBox, viewInfo);
                        }
                    } else
                        DrawCustomSpecifier(info, row, viewInfo);
                }
                /// <summary>
                /// Draws nothing when CalcGridRows found no custom specifier in the last row.
                /// </summary>
                void DrawCustomSpecifier(PopupFormGraphicsInfoArgs info, MultiColumnListBoxRowInfo row, MaskSpecifiersListBoxViewInfo viewInfo) {
                    if(viewInfo.CustomMaskSpecifierInfo != null)
                        StringPainter.Default.DrawString(info.Cache, viewInfo.CustomMaskSpecifierInfo);
                }
                /// <summary>
                /// Skipped while the bounds are empty, which is the case before the handler has
                /// placed buttons or after ResetButtons.
                /// </summary>
                void DrawEditButton(GraphicsCache cache, MaskSpecifiersListBox listBox, MaskSpecifiersListBoxViewInfo viewInfo, StandardMaskSpecifier specifier) {
                    if(!viewInfo.EditButtonBounds.IsEmpty) {
                        // The palette follows EditButtonState. The handler sets Normal only while
                        // the cursor is over an unpressed button and Disabled otherwise.
                        var provider = SvgPaletteHelper.GetSvgPalette(listBox.LookAndFeel.ActiveLookAndFeel, viewInfo.EditButtonState);
                        SvgImage image = StandardMaskSpecifiersEditorViewModel.IsUserOrCurrentMaskSpecifier(specifier) ? listBox.EditImage : listBox.EditCopyImage;
                        cache.DrawSvgImage(image, viewInfo.EditButtonBounds, provider);
                    }
                }
                void DrawDeleteButton(GraphicsCache cache, MaskSpecifiersListBox listBox, MaskSpecifiersListBoxViewInfo viewInfo) {
                    if(!viewInfo.DeleteButtonBounds.IsEmpty) {
                        var provider = SvgPaletteHelper.GetSvgPalette(listBox.LookAndFeel.ActiveLookAndFeel, viewInfo.DeleteButtonState);
                        cache.DrawSvgImage(listBox.DeleteImage, viewInfo.DeleteButtonBounds, provider);
                    }
                }
            }
            /// <summary>
            /// The pressed flags remember which element received the left mouse-down. A click is
            /// raised only when the release lands on that same element.
            /// </summary>
            sealed class MaskSpecifiersListBoxHandler : MultiColumnListBoxHandler {
                bool editButtonPressed;
                bool deleteButtonPressed;
                bool customMaskSpecifierPressed;
                public MaskSpecifiersListBoxHandler(MaskSpecifiersListBox owner)
                    : base(owner) {
                }
                /// <summary>
                /// Runs after base processing. It marks every element under the point as pressed:
                /// the buttons switch to Disabled while held, and the link switches to Pressed.
                /// </summary>
                protected override void ProcessMouseDown(object sender, MouseEventArgs e) {
                    base.ProcessMouseDown(sender, e);
                    var viewInfo = Owner.ViewInfo as MaskSpecifiersListBoxViewInfo;
                    if(this.HitInfo.HitType == LookUpPopupHitType.Row && e.Button == MouseButtons.Left) {
                        if(viewInfo.EditButtonBounds.Contains(e.Location)) {
                            editButtonPressed = true;
                            viewInfo.EditButtonState = ObjectState.Disabled;
                        }
                        if(viewInfo.DeleteButtonBounds.Contains(e.Location)) {
                            deleteButtonPressed = true;
                            viewInfo.DeleteButtonState = ObjectState.Disabled;
                        }
                        if(viewInfo.CustomMaskSpecifierBounds.Contains(e.Location)) {
                            customMaskSpecifierPressed = true;
                            viewInfo.CustomMaskSpecifierState = ObjectState.Pressed;
                        }
                    }
                }
                /// <summary>
                /// On a row, it records the hot row and then updates either the link state or the
                /// button layout. Anywhere else, it clears all hover visuals. The row returned by
                /// FindRow is used without a null check.
                /// </summary>
                protected override void ProcessMouseMove(object sender, MouseEventArgs e) {
                    base.ProcessMouseMove(sender, e);
                    var viewInfo = Owner.ViewInfo as MaskSpecifiersListBoxViewInfo;
                    if(this.HitInfo.HitType == LookUpPopupHitType.Row) {
                        var rowInfo = viewInfo.FindRow(HitInfo.Index);
                        viewInfo.HotRowIndex = rowInfo.RowIndex;
                        if(Equals(MaskSettingsForm.CustomMaskSpecifier, rowInfo.GetRow())) {
                            CalculateCustomMaskSpecifier(e.Location, rowInfo, viewInfo);
                        } else
                            CalculateButtons(e.Location, rowInfo, viewInfo);
                    } else
                        ResetButtons(viewInfo);
                }

                /// <summary>
                /// ResetButtons also sets HotRowIndex to -1, so the custom row never gets the hot
                /// bar or buttons. The state is Pressed while pressed, wherever the cursor is.
                /// Otherwise it is Hot over the link and Normal elsewhere.
                /// </summary>
                void CalculateCustomMaskSpecifier(Point hitPoint, MultiColumnListBoxRowInfo rowInfo, MaskSpecifiersListBoxViewInfo viewInfo) {
                    ResetButtons(viewInfo);
                    ObjectState state = viewInfo.CustomMaskSpecifierBounds.Contains(hitPoint) && !customMaskSpecifierPressed ? ObjectState.Hot : ObjectState.Normal;
                    if(customMaskSpecifierPressed)
                        state = ObjectState.Pressed;
                    viewInfo.CustomMaskSpecifierState = state;
                    UpdateCustomMaskSpecifierCursor(state);
                }
                /// <summary>
                /// The hand cursor appears only when the state includes Hot, so it is not shown
                /// while the link is pressed.
                /// </summary>
                void UpdateCustomMaskSpecifierCursor(ObjectState state) {
                    Cursor.Current = (state & ObjectState.Hot) == ObjectState.Hot ? DXCursors.GetCursor(Cursors.Hand) : Cursors.Default;
                }
                /// <summary>
                /// Unscaled, with cell bounds (100,40,200,20): the strip is (252,40,48,20) and the
                /// centred 32×16 pair is at (260,42). For a user specifier, Delete goes to x=276
                /// and Edit to x=260. Otherwise, only Edit appears, centred at x=268.
                /// </summary>
                void CalculateButtons(Point hitPoint, MultiColumnListBoxRowInfo rowInfo, MaskSpecifiersListBoxViewInfo viewInfo) {
                    var buttonSize = Owner.ScaleDPI.ScaleSize(new Size(16, 16));
                    var cellBounds = rowInfo.GetCellBounds(1);
                    Rectangle rect = new Rectangle(cellBounds.Right - buttonSize.Width * 3, cellBounds.Y, buttonSize.Width * 3, cellBounds.Height);
                    var buttonsBounds = PlacementHelper.Arrange(new Size(buttonSize.Width * 2, buttonSize.Height), rect, System.Drawing.ContentAlignment.MiddleCenter);
                    if(StandardMaskSpecifiersEditorViewModel.IsUserSpecifier(rowInfo.GetRow() as StandardMaskSpecifier)) {
                        viewInfo.DeleteButtonBounds = PlacementHelper.Arrange(buttonSize, buttonsBounds, System.Drawing.ContentAlignment.MiddleRight);
                        viewInfo.EditButtonBounds = PlacementHelper.Arrange(buttonSize, buttonsBounds, System.Drawing.ContentAlignment.MiddleLeft);
                    } else {
                        viewInfo.DeleteButtonBounds = Rectangle.Empty;
                        viewInfo.EditButtonBounds = PlacementHelper.Arrange(buttonSize, buttonsBounds, System.Drawing.ContentAlignment.MiddleCenter);
                    }
                    // A button is Normal only when hovered and not pressed. Both Disabled cases,
                    // away from the cursor and held down, share one palette.
                    bool isDeleteButtonHot = viewInfo.DeleteButtonBounds.Contains(hitPoint);
                    viewInfo.DeleteButtonState = isDeleteButtonHot && !deleteButtonPressed ? ObjectState.Normal : ObjectState.Disabled;
                    bool isEditButtonHot = viewInfo.EditButtonBounds.Contains(hitPoint);
                    viewInfo.EditButtonState = isEditButtonHot && !editButtonPressed ? ObjectState.Normal : ObjectState.Disabled;
                }
                /// <summary>
                /// Clears the hot row, hides both buttons, returns the link to Normal and restores
                /// the default cursor.
                /// </summary>
                void ResetButtons(MaskSpecifiersListBoxViewInfo viewInfo) {
                    viewInfo.HotRowIndex = -1;
                    viewInfo.EditButtonBounds = viewInfo.DeleteButtonBounds = Rectangle.Empty;
                    viewInfo.CustomMaskSpecifierState = ObjectState.Normal;
                    Cursor.Current = Cursors.Default;
                }
                /// <summary>
                /// Each event fires only if its element was pressed, the release falls inside its
                /// current bounds, and neither Control nor Shift is held. Every left release then
                /// clears all flags, so a press dragged off an element and released elsewhere never
                /// fires later. A still-pressed link is also returned to Normal.
                /// </summary>
                protected override void ProcessMouseUp(object sender, MouseEventArgs e) {
                    base.ProcessMouseUp(sender, e);
                    var viewInfo = (MaskSpecifiersListBoxViewInfo)Owner.ViewInfo;
                    if(HitInfo.HitType == LookUpPopupHitType.Row && e.Button == MouseButtons.Left) {
                        if(viewInfo.EditButtonBounds.Contains(e.Location) && editButtonPressed) {
                            editButtonPressed = false;
                            viewInfo.EditButtonState = ObjectState.Normal;
                            if(!IsControlOrShiftPressed)
                                ((MaskSpecifiersListBox)Owner).RaiseEditButtonClick(GetClickArgs(e, viewInfo));
                        }
                        if(viewInfo.DeleteButtonBounds.Contains(e.Location) && deleteButtonPressed) {
                            deleteButtonPressed = false;
                            viewInfo.DeleteButtonState = ObjectState.Normal;
                            if(!IsControlOrShiftPressed)
                                ((MaskSpecifiersListBox)Owner).RaiseDeleteButtonClick(GetClickArgs(e, viewInfo));
                        }
                        if(viewInfo.CustomMaskSpecifierBounds.Contains(e.Location) && customMaskSpecifierPressed) {
                            customMaskSpecifierPressed = false;
                            viewInfo.CustomMaskSpecifierState = ObjectState.Normal;
                            if(!IsControlOrShiftPressed)
                                ((MaskSpecifiersListBox)Owner).RaiseCustomMaskSpecifierClick(GetClickArgs(e, viewInfo));
                        }
                    }
                    if(e.Button == MouseButtons.Left) {
                        if(customMaskSpecifierPressed)
                            viewInfo.CustomMaskSpecifierState = ObjectState.Normal;
                        editButtonPressed = deleteButtonPressed = customMaskSpecifierPressed = false;
                    }
                }
                /// <summary>
                /// Double-clicking a row anywhere except the delete button raises EditButtonClick
                /// for that row. The custom specifier row is excluded, and Control or Shift
                /// suppresses the event.
                /// </summary>
                protected override void ProcessMouseDoubleClick(object sender, MouseEventArgs e) {
                    base.ProcessMouseDoubleClick(sender, e);
                    var viewInfo = (MaskSpecifiersListBoxViewInfo)Owner.ViewInfo;
                    if(HitInfo.HitType == LookUpPopupHitType.Row && e.Button == MouseButtons.Left) {
                        if(!viewInfo.DeleteButtonBounds.Contains(e.Location)) {
                            if(!viewInfo.DeleteButtonBounds.Contains(e.Location) && !IsControlOrShiftPressed) {
                                var args = GetClickArgs(e, viewInfo);
                                if(!Equals(MaskSettingsForm.CustomMaskSpecifier, args.Specifier))
                                    ((MaskSpecifiersListBox)Owner).RaiseEditButtonClick(args);
                            }
                        }
                    }
                }
                /// <summary>
                /// Clears the hot row and buttons when the mouse leaves, so nothing stays
                /// highlighted.
                /// </summary>
                protected override void ProcessMouseLeave(object sender, EventArgs e) {
                    base.ProcessMouseLeave(sender, e);
                    ResetButtons((MaskSpecifiersListBoxViewInfo)Owner.ViewInfo);
                }
                /// <summary>
                /// True if either Control or Shift is held, alone or together.
                /// </summary>
                bool IsControlOrShiftPressed {
                    get { return (Control.ModifierKeys & (Keys.Control | Keys.Shift)) != 0; }
                }
                /// <summary>
                /// Resolves the row from HitInfo.Index. Specifier is null when that row's data is
                /// not a StandardMaskSpecifier.
                /// </summary>
                SpecifierClickEventArgs GetClickArgs(MouseEventArgs e, MaskSpecifiersListBoxViewInfo viewInfo) {
                    var rowInfo = viewInfo.FindRow(HitInfo.Index).GetRow() as StandardMaskSpecifier;
                    return new SpecifierClickEventArgs(e, rowInfo);
                }
            }
            /// <summary>
            /// Copies the button, clicks, position and wheel delta of the original mouse event and
            /// adds the row's specifier. That specifier is what the bound Edit and Delete commands
            /// receive.
            /// </summary>
            public class SpecifierClickEventArgs : MouseEventArgs {
                public SpecifierClickEventArgs(MouseEventArgs source, StandardMaskSpecifier specifier)
                    : base(source.Button, source.Clicks, source.X, source.Y, source.Delta) {
                    this.Specifier = specifier;
                }
                public StandardMaskSpecifier Specifier {
                    get;
                    private set;
                }
            }
        }
        /// <summary>
        /// Created and laid out in InitializeComponent. lbMasks, bsSpecifiers and lblPreview are
        /// the targets of InitializeBindings.
        /// </summary>
        CYMENEX.Utils.Layout.TablePanel rootPanel;
        LabelControl lblMasks;
        MaskSpecifiersListBox lbMasks;
        System.Windows.Forms.BindingSource bsSpecifiers;
        MVVMContext mvvmContext;
        MaskSettingsForm.PreviewLabel lblPreview;
    }
}
