/*
 * A skinned splash form that shows a title, a subtitle, a loading caption over a marquee progress
 * bar, a footer text and an optional logo. The constructor builds the controls, fills the texts
 * from SplashScreenApplicationInfo and hides the logo while it has no value. It then takes
 * padding, progress bar height and colors from the splash-form skin element, and it does this
 * again whenever the look-and-feel style changes. ProcessCommand lets a caller change the texts,
 * the logo and the SVG size through command values. DrawContent paints a thin border around the
 * client area, and the nested picture-edit classes color an SVG logo with the splash-form skin
 * palette.
 */
using System;
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Repository;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraSplashScreen {
    public class SkinSplashScreen : SplashScreen {
        System.ComponentModel.IContainer components = null;
        protected TablePanel topTablePanel;
        protected LabelControl titleLabelControl;
        protected LabelControl subTitleLabelControl;
        protected LabelControl loadingLabelControl;
        protected MarqueeProgressBarControl marqueeProgressBarControl;
        protected PanelControl bottomPanelControl;
        protected SkinSplashPictureEdit pictureEdit;
        protected LabelControl footerLabelControl;
        protected TablePanel footerTablePanel;
        public SkinSplashScreen() {
            InitializeComponent();
            this.Title = SplashScreenApplicationInfo.Title;
            this.Subtitle = SplashScreenApplicationInfo.Version;
            this.Footer = SplashScreenApplicationInfo.Copyright + Environment.NewLine + SplashScreenApplicationInfo.AllRightsReserved;
            // The handler ignores its arguments, so calling it with nulls is enough to set the
            // logo's visibility from its current EditValue.
            pictureEdit_EditValueChanged(null, null);
            // Must follow InitializeComponent, because it writes to the child controls that
            // InitializeComponent creates.
            UpdateLookAndFeel();
            CheckRightToLeft();
        }
        protected virtual void CheckRightToLeft() {
            RightToLeft = WindowsFormsSettings.GetRightToLeft(this);
            RightToLeftLayout = WindowsFormsSettings.GetIsRightToLeftLayout(this);
        }
        void UpdateLookAndFeel() {
            // Each child control inherits the form's TargetLookAndFeel, so a later skin change
            // reaches it without being set again.
            this.pictureEdit.LookAndFeel.ParentLookAndFeel = this.TargetLookAndFeel;
            this.bottomPanelControl.LookAndFeel.ParentLookAndFeel = this.TargetLookAndFeel;
            this.footerLabelControl.LookAndFeel.ParentLookAndFeel = this.TargetLookAndFeel;
            this.marqueeProgressBarControl.LookAndFeel.ParentLookAndFeel = this.TargetLookAndFeel;
            this.loadingLabelControl.LookAndFeel.ParentLookAndFeel = this.TargetLookAndFeel;
            // If the skin has no splash-form element, the controls keep the colors, padding and
            // sizes set in InitializeComponent.
            if(SplashFormSkinElement != null) {
                // Inside this block the element's margins and properties are read at the
                // horizontal DPI factor, and disposing the scope ends that.
                using(SafeForcedSkinElementDpiChange.Create(SplashFormSkinElement, ScaleDPI.ScaleFactorHorz)) {
                    this.Padding = SplashFormSkinElement.ContentMargins.ToPadding();
                    // The fallback height is 16 scaled by DPI, through ScaleDPI once the handle
                    // exists and through ScaleUtils before that. At a factor of 1.5 it is 24
                    // unless the skin defines the option.
                    this.marqueeProgressBarControl.Height = SplashFormSkinElement.Properties.GetRoundScaledInteger(EditorsSkins.OptSplashScreenProgressBarHeight, IsHandleCreated ? ScaleDPI.ScaleHorizontal(16) : ScaleUtils.ScaleValue(16), ScaleDPI.ScaleFactorHorz);
                }
                this.footerLabelControl.ForeColor = SplashFormSkinElement.GetForeColor(ObjectState.Normal);
                this.loadingLabelControl.ForeColor = SplashFormSkinElement.GetForeColor(ObjectState.Normal);
                // GetColor returns the second argument, the control's current color, when the skin
                // lacks the option.
                this.topTablePanel.BackColor = SplashFormSkinElement.Properties.GetColor(EditorsSkins.OptSplashScreenTopPanelBackColor, topTablePanel.BackColor);
                // The logo, footer label and footer table take the bottom panel's back color so
                // that the footer area blends with the panel.
                this.pictureEdit.BackColor = this.footerLabelControl.BackColor = this.footerTablePanel.BackColor = this.bottomPanelControl.BackColor;
                this.titleLabelControl.ForeColor = SplashFormSkinElement.Properties.GetColor(EditorsSkins.OptSplashScreenTitleForeColor, titleLabelControl.ForeColor);
                this.subTitleLabelControl.ForeColor = SplashFormSkinElement.Properties.GetColor(EditorsSkins.OptSplashScreenSubtitleForeColor, subTitleLabelControl.ForeColor);
            }
        }
        /// <summary>
        /// Indexes the editors skin of the current look-and-feel by SkinSplashForm. The result may
        /// be null, which UpdateLookAndFeel checks for.
        /// </summary>
        protected override SkinElement SplashFormSkinElement {
            get {
                return EditorsSkins.GetSkin(TargetLookAndFeel)[EditorsSkins.SkinSplashForm];
            }
        }
        protected override void UpdateRegion() { }
        /// <summary>
        /// Skin colors are applied again first, and Invalidate then repaints the border that
        /// DrawContent draws.
        /// </summary>
        protected override void OnTargetLookAndFeelStyleChanged() {
            base.OnTargetLookAndFeelStyleChanged();
            UpdateLookAndFeel();
            Invalidate();
        }
        private void bottomPanelControl_SizeChanged(object sender, EventArgs e) {
            // Keeps equal left and right margins equal to the bar's X position. With a panel 496
            // wide and X at 73, the bar becomes 350 wide, and the loading label takes the same
            // width.
            marqueeProgressBarControl.Width = bottomPanelControl.Width - marqueeProgressBarControl.Location.X * 2;
            loadingLabelControl.Width = marqueeProgressBarControl.Width;
        }
        protected override void DrawContent(GraphicsCache cache, Skin skin) {
            var r = ClientRectangle;
            // Adds 0 at 100% scaling and 1 at 200%, where ScaleHorizontal(1) is 2.
            r.Width += cache.ScaleDPI.ScaleHorizontal(1) - 1;
            r.Height += cache.ScaleDPI.ScaleVertical(1) - 1;
            // The top border color of the common text-border element is used. The fixed grey is
            // the fallback when the element is missing, or, below, when the color is empty or
            // transparent.
            var borderColor = CommonSkins.GetSkin(TargetLookAndFeel)[CommonSkins.SkinTextBorder]?.Border.GetTop() ?? Color.FromArgb(255, 87, 87, 87);
            if(borderColor == Color.Empty || borderColor == Color.Transparent) {
                borderColor = Color.FromArgb(255, 87, 87, 87);
            }
            Pen pen = cache.GetPen(borderColor, cache.ScaleDPI.ScaleHorizontal(1));
            // Inset keeps the scaled-width stroke inside the rectangle, so it is not clipped at
            // the client edge.
            pen.Alignment = PenAlignment.Inset;
            cache.DrawRectangle(pen, r);
        }
        public string Title {
            get { return this.titleLabelControl.Text; }
            set { this.titleLabelControl.Text = value; }
        }
        public string Subtitle {
            get { return this.subTitleLabelControl.Text; }
            set { this.subTitleLabelControl.Text = value; }
        }
        public string Footer {
            get { return this.footerLabelControl.Text; }
            set {
                this.footerLabelControl.Text = value;
            }
        }
        public string LoadingText {
            get { return this.loadingLabelControl.Text; }
            set { this.loadingLabelControl.Text = value; }
        }
        public object Logotype {
            get { return pictureEdit.EditValue; }
            set { pictureEdit.EditValue = value; }
        }
        public Size SvgImageSize {
            get { return pictureEdit.SvgImageSize; }
            set { pictureEdit.SvgImageSize = value; }
        }
        public override void ProcessCommand(Enum cmd, object arg) {
            // The base class handles its own commands first, and any enum that is not
            // SkinSplashScreenCommand stops here.
            base.ProcessCommand(cmd, arg);
            if(cmd.GetType() != typeof(SkinSplashScreenCommand))
                return;
            switch((SkinSplashScreenCommand)cmd) {
                case SkinSplashScreenCommand.UpdateTitle:
                    Title = (string)arg;
                    break;
                case SkinSplashScreenCommand.UpdateSubtitle:
                    Subtitle = (string)arg;
                    break;
                case SkinSplashScreenCommand.UpdateFooter:
                    Footer = (string)arg;
                    break;
                case SkinSplashScreenCommand.UpdateLoadingText:
                    LoadingText = (string)arg;
                    break;
                case SkinSplashScreenCommand.UpdateLogoImage:
                    Logotype = arg;
                    break;
                case SkinSplashScreenCommand.UpdateSvgImageSize:
                    // Unboxing needs a boxed Size, so a null or other-typed arg throws here; the
                    // string casts above accept null.
                    SvgImageSize = (Size)arg;
                    break;
            }
        }
        private void pictureEdit_EditValueChanged(object sender, EventArgs e) {
            // The logo takes space only when a value is set, and assigning Logotype = null hides
            // it again.
            this.pictureEdit.Visible = this.pictureEdit.EditValue != null;
        }
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The top table has four rows: 52 absolute, two relative rows for title and subtitle, and
        /// 48 absolute. The bottom panel, fixed at 160 high, holds the loading label, the progress
        /// bar and a footer table split 60/40 between the footer text and the logo.
        /// </summary>
        private void InitializeComponent() {
            this.topTablePanel = new CYMENEX.Utils.Layout.TablePanel();
            this.subTitleLabelControl = new CYMENEX.XtraEditors.LabelControl();
            this.titleLabelControl = new CYMENEX.XtraEditors.LabelControl();
            this.loadingLabelControl = new CYMENEX.XtraEditors.LabelControl();
            this.marqueeProgressBarControl = new CYMENEX.XtraEditors.MarqueeProgressBarControl();
            this.bottomPanelControl = new CYMENEX.XtraEditors.PanelControl();
            this.footerTablePanel = new CYMENEX.Utils.Layout.TablePanel();
            this.footerLabelControl = new CYMENEX.XtraEditors.LabelControl();
            this.pictureEdit = new CYMENEX.XtraSplashScreen.SkinSplashScreen.SkinSplashPictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.topTablePanel)).BeginInit();
            this.topTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanelControl)).BeginInit();
            this.bottomPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footerTablePanel)).BeginInit();
            this.footerTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // topTablePanel
            // 
            this.topTablePanel.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 5F)});
            this.topTablePanel.Controls.Add(this.subTitleLabelControl);
            this.topTablePanel.Controls.Add(this.titleLabelControl);
            this.topTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topTablePanel.Location = new System.Drawing.Point(1, 1);
            this.topTablePanel.Margin = new System.Windows.Forms.Padding(0);
            this.topTablePanel.Name = "topTablePanel";
            this.topTablePanel.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 52F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 26F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 26F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 48F)});
            this.topTablePanel.Size = new System.Drawing.Size(496, 206);
            this.topTablePanel.TabIndex = 0;
            // 
            // subTitleLabelControl
            // 
            this.subTitleLabelControl.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.subTitleLabelControl.Appearance.Options.UseFont = true;
            this.subTitleLabelControl.Appearance.Options.UseTextOptions = true;
            this.subTitleLabelControl.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.subTitleLabelControl.Appearance.TextOptions.WordWrap = CYMENEX.Utils.WordWrap.Wrap;
            this.subTitleLabelControl.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.topTablePanel.SetColumn(this.subTitleLabelControl, 0);
            this.subTitleLabelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subTitleLabelControl.Location = new System.Drawing.Point(3, 109);
            this.subTitleLabelControl.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.subTitleLabelControl.Name = "subTitleLabelControl";
            this.subTitleLabelControl.Padding = new System.Windows.Forms.Padding(50, 0, 50, 0);
            this.topTablePanel.SetRow(this.subTitleLabelControl, 2);
            this.subTitleLabelControl.Size = new System.Drawing.Size(490, 21);
            this.subTitleLabelControl.TabIndex = 1;
            this.subTitleLabelControl.Text = "Subtitle";
            // 
            // titleLabelControl
            // 
            this.titleLabelControl.Appearance.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabelControl.Appearance.Options.UseFont = true;
            this.titleLabelControl.Appearance.Options.UseTextOptions = true;
            this.titleLabelControl.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
            this.titleLabelControl.Appearance.TextOptions.WordWrap = CYMENEX.Utils.WordWrap.Wrap;
            this.titleLabelControl.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.topTablePanel.SetColumn(this.titleLabelControl, 0);
            this.titleLabelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleLabelControl.Location = new System.Drawing.Point(0, 79);
            this.titleLabelControl.Margin = new System.Windows.Forms.Padding(0);
            this.titleLabelControl.Name = "titleLabelControl";
            this.titleLabelControl.Padding = new System.Windows.Forms.Padding(50, 0, 50, 0);
            this.topTablePanel.SetRow(this.titleLabelControl, 1);
            this.titleLabelControl.Size = new System.Drawing.Size(496, 30);
            this.titleLabelControl.TabIndex = 0;
            this.titleLabelControl.Text = "Title";
            // 
            // loadingLabelControl
            // 
            this.loadingLabelControl.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingLabelControl.Appearance.Options.UseFont = true;
            this.loadingLabelControl.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.Vertical;
            this.loadingLabelControl.Location = new System.Drawing.Point(72, 31);
            this.loadingLabelControl.Name = "loadingLabelControl";
            this.loadingLabelControl.Size = new System.Drawing.Size(351, 13);
            this.loadingLabelControl.TabIndex = 10;
            this.loadingLabelControl.Text = "Loading...";
            // 
            // marqueeProgressBarControl
            // 
            this.marqueeProgressBarControl.EditValue = 0;
            this.marqueeProgressBarControl.Location = new System.Drawing.Point(73, 50);
            this.marqueeProgressBarControl.Name = "marqueeProgressBarControl";
            this.marqueeProgressBarControl.Size = new System.Drawing.Size(350, 16);
            this.marqueeProgressBarControl.TabIndex = 9;
            // 
            // bottomPanelControl
            // 
            this.bottomPanelControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.bottomPanelControl.Appearance.Options.UseBackColor = true;
            this.bottomPanelControl.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bottomPanelControl.Controls.Add(this.footerTablePanel);
            this.bottomPanelControl.Controls.Add(this.loadingLabelControl);
            this.bottomPanelControl.Controls.Add(this.marqueeProgressBarControl);
            this.bottomPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanelControl.Location = new System.Drawing.Point(1, 207);
            this.bottomPanelControl.Margin = new System.Windows.Forms.Padding(0);
            this.bottomPanelControl.MaximumSize = new System.Drawing.Size(0, 160);
            this.bottomPanelControl.MinimumSize = new System.Drawing.Size(0, 160);
            this.bottomPanelControl.Name = "bottomPanelControl";
            this.bottomPanelControl.Size = new System.Drawing.Size(496, 160);
            this.bottomPanelControl.TabIndex = 3;
            this.bottomPanelControl.SizeChanged += new System.EventHandler(this.bottomPanelControl_SizeChanged);
            // 
            // footerTablePanel
            // 
            this.footerTablePanel.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 60F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 40F)});
            this.footerTablePanel.Controls.Add(this.footerLabelControl);
            this.footerTablePanel.Controls.Add(this.pictureEdit);
            this.footerTablePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerTablePanel.Location = new System.Drawing.Point(0, 72);
            this.footerTablePanel.Name = "footerTablePanel";
            this.footerTablePanel.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 26F)});
            this.footerTablePanel.Size = new System.Drawing.Size(496, 88);
            this.footerTablePanel.TabIndex = 13;
            // 
            // footerLabelControl
            // 
            this.footerLabelControl.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelControl.Appearance.Options.UseFont = true;
            this.footerLabelControl.Appearance.Options.UseTextOptions = true;
            this.footerLabelControl.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.footerLabelControl.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Bottom;
            this.footerLabelControl.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
            this.footerLabelControl.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.footerTablePanel.SetColumn(this.footerLabelControl, 0);
            this.footerLabelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footerLabelControl.Location = new System.Drawing.Point(3, 3);
            this.footerLabelControl.Name = "footerLabelControl";
            this.footerLabelControl.Padding = new System.Windows.Forms.Padding(20, 0, 0, 20);
            this.footerTablePanel.SetRow(this.footerLabelControl, 0);
            this.footerLabelControl.Size = new System.Drawing.Size(292, 82);
            this.footerLabelControl.TabIndex = 0;
            this.footerLabelControl.Text = "Copyright ©\r\nAll Rights Reserved.";
            // 
            // pictureEdit
            // 
            this.footerTablePanel.SetColumn(this.pictureEdit, 1);
            this.pictureEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureEdit.Location = new System.Drawing.Point(301, 3);
            this.pictureEdit.Name = "pictureEdit";
            this.pictureEdit.Properties.AllowFocused = false;
            this.pictureEdit.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit.Properties.Padding = new System.Windows.Forms.Padding(0, 0, 20, 20);
            this.pictureEdit.Properties.PictureAlignment = System.Drawing.ContentAlignment.BottomRight;
            this.pictureEdit.Properties.ShowMenu = false;
            this.pictureEdit.Properties.SizeMode = CYMENEX.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.footerTablePanel.SetRow(this.pictureEdit, 0);
            this.pictureEdit.Size = new System.Drawing.Size(192, 82);
            this.pictureEdit.TabIndex = 1;
            this.pictureEdit.Visible = false;
            this.pictureEdit.EditValueChanged += new System.EventHandler(this.pictureEdit_EditValueChanged);
            // 
            // SkinSplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 368);
            this.Controls.Add(this.topTablePanel);
            this.Controls.Add(this.bottomPanelControl);
            this.Name = "SkinSplashScreen";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Text = "SkinSplashScreen";
            ((System.ComponentModel.ISupportInitialize)(this.topTablePanel)).EndInit();
            this.topTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanelControl)).EndInit();
            this.bottomPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.footerTablePanel)).EndInit();
            this.footerTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Creates the repository item below, which in turn creates the view info that supplies the
        /// skinned SVG palette.
        /// </summary>
        [System.ComponentModel.ToolboxItem(false)]
        public class SkinSplashPictureEdit : PictureEdit {
            protected override CYMENEX.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore() {
                return new SkinSplashPictureEditRepositoryItem();
            }
        }
        public class SkinSplashPictureEditRepositoryItem : RepositoryItemPictureEdit {
            public override BaseEditViewInfo CreateViewInfo() {
                return new SkinSplashPictureEditViewInfo(this);
            }
        }
        public class SkinSplashPictureEditViewInfo : PictureEditViewInfo {
            public SkinSplashPictureEditViewInfo(RepositoryItem item) : base(item) { }
            /// <summary>
            /// Uses the "Normal" state palette of the splash-form skin element, so SVG logo colors
            /// follow the splash skin rather than the default picture-edit palette.
            /// </summary>
            protected internal override ISvgPaletteProvider GetSvgPalette() {
                return SvgPaletteHelper.GetElementSvgPalette(LookAndFeel, "Normal", SkinProductId.Editors, EditorsSkins.SkinSplashForm);
            }
        }
    }
}
