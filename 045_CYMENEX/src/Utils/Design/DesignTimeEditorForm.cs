/*
 * Builds a design-time editor window: a filled content frame above a fixed bottom bar that holds a
 * product label and a Close button. The window takes its look and feel from a service found
 * through the edited component's site, or from a stored designer skin name. A caption drop-down
 * lets the user pick a designer skin. Picking one stores the name, refreshes the root look and
 * feel and hides the form; once the modal loop exits and the application goes idle, the editor is
 * reopened through the component's designer via a helper bound by reflection. The border painter
 * places a contextual title beside the caption text and draws divider lines over the bottom bar,
 * and the caption button collection puts the skin drop-down first.
 */
#region Using Namespaces
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
#endregion

namespace CYMENEX.Utils.Design {
	/// <summary>
	/// Derived editors reach the layout through the protected fields: pnlFrame is the content area
	/// and btnsPanel (also public as ButtonsPanel) is the right-aligned button strip.
	/// </summary>
	public class DesignTimeEditorForm : XtraDesignForm {
		protected CYMENEX.XtraEditors.Internal.StackPanelControl btnsPanel;
		protected CYMENEX.XtraEditors.LabelControl productLabel;
		protected internal CYMENEX.XtraEditors.SidePanel pnlBottom;
		/// <summary>
		/// Object being edited, set by InitEditingObject. It is the service source used when a skin
		/// is picked and the component whose designer ReopenFormCore uses to show the editor again.
		/// </summary>
		protected object editingComponentCore;
		protected CYMENEX.XtraEditors.SimpleButton closeButton;
		protected System.Windows.Forms.Panel pnlMainForm;
		protected CYMENEX.XtraEditors.PanelControl pnlFrame;
		/// <summary>
		/// Layout stays suspended while InitializeComponent builds the controls.
		/// ResumeLayout(false) resumes it without forcing an immediate layout pass.
		/// </summary>
		public DesignTimeEditorForm() {
			SuspendLayout();
			InitializeComponent();
			ResumeLayout(false);
		}
		public bool LockDispose { get { return false; } }
		/// <summary>
		/// The edited object is cleared only when no style change is pending, so ReopenFormCore,
		/// which runs later on idle, can still reach its designer. The popup handler is detached
		/// only on explicit disposal.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(LockDispose)
				return;
			if(!isStyleChanging)
				editingComponentCore = null;
			if(disposing) {
				UnsubscribeOnStyleSelectorItemClick();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Returns null unless the current painter is DesignTimeEditorFormBorderPainter, so callers
		/// must handle a missing collection.
		/// </summary>
		protected CYMENEX.Skins.XtraForm.FormCaptionButtonCollection CaptionButtons { get { return FormPainter is DesignTimeEditorFormBorderPainter ? ((DesignTimeEditorFormBorderPainter)FormPainter).CaptionButtons : null; } }
		/// <summary>
		/// The skin selector is the Custom-kind caption button. This is null when there is no
		/// collection, no such button, or the button is not a drop-down.
		/// </summary>
		protected FormCaptionDropdownButton StyleSelector { get { return CaptionButtons == null ? null : CaptionButtons[CYMENEX.Skins.XtraForm.FormCaptionButtonKind.Custom] as FormCaptionDropdownButton; } }
		/// <summary>
		/// Setting the same value does nothing; any change rebuilds the caption buttons through
		/// SetShowStyleSelectorButtonCore.
		/// </summary>
		public virtual bool ShowStyleSelectorButton {
			get { return showStyleSelectorButtonCore; }
			set {
				if(showStyleSelectorButtonCore == value)
					return;
				SetShowStyleSelectorButtonCore(value);
			}
		}

		/// <summary>
		/// After the base value changes, OnShowAssemblyVersionChanged copies it to the product
		/// label's visibility; an unchanged value skips both steps.
		/// </summary>
		public override bool ShowAssemblyVersion {
			get {
				return base.ShowAssemblyVersion;
			}
			set {
				if(ShowAssemblyVersion == value)
					return;
				base.ShowAssemblyVersion = value;
				OnShowAssemblyVersionChanged();
			}
		}

		protected virtual int StyleSelectorWidth { get { return 150; } }
		protected virtual System.Windows.Forms.Padding MainPadding { get { return System.Windows.Forms.Padding.Empty; } }
		protected virtual System.Windows.Forms.Padding FramePadding { get { return new System.Windows.Forms.Padding(24, 24, 24, 24); } }
		/// <summary>
		/// Read only when InitializeComponent builds the layout, so a later change of skin state
		/// does not re-pad the bottom bar.
		/// </summary>
		protected virtual System.Windows.Forms.Padding BottomPanelPadding {
			get {
				return UseDefaultSkin
					? new System.Windows.Forms.Padding(20, 15, 24, 9)
					: new System.Windows.Forms.Padding(20, 13, 24, 12);
			}
		}
		protected internal virtual System.Drawing.Image LicenseImage { get { return FormPainter is DesignTimeEditorFormBorderPainter ? ((DesignTimeEditorFormBorderPainter)FormPainter).LicenseImage : null; } }
		public virtual string ContextualTitle { get; set; }
		protected override string AssemblyName {
			get {
				return "Version " + GetType().Assembly.GetName().Version;
			}
		}
		/// <summary>
		/// Created lazily. When RegistryStorePath is null or empty the store stays null, and
		/// because the null-coalescing assignment is evaluated again, CreatePropertyStore runs on
		/// every access.
		/// </summary>
		protected PropertyStore Store { get { return storeCore ?? (storeCore = CreatePropertyStore()); } }
		public bool UseDefaultSkin { get { return RegistryDesignerSkinHelper.CanUseDefaultControlDesignersSkin; } }


		protected virtual string RegistryStorePath { get { return null; } }
		public CYMENEX.XtraEditors.Internal.StackPanelControl ButtonsPanel { get { return btnsPanel; } }
		protected override CYMENEX.Skins.XtraForm.FormPainter CreateFormBorderPainter() { return new DesignTimeEditorFormBorderPainter(this, LookAndFeel); }
		/// <summary>
		/// Runs from the base constructor path, so the virtual paddings and AssemblyName read here
		/// call derived overrides before derived constructors have run. WinForms docks children
		/// from the last added to the first, so pnlBottom takes the bottom edge before pnlFrame
		/// fills the rest, and productLabel docks left before btnsPanel fills the remaining width.
		/// </summary>
		void InitializeComponent() {
			this.btnsPanel = new CYMENEX.XtraEditors.Internal.StackPanelControl();
			this.closeButton = new CYMENEX.XtraEditors.SimpleButton();
			this.productLabel = new CYMENEX.XtraEditors.LabelControl();
			this.pnlFrame = new CYMENEX.XtraEditors.PanelControl();
			this.pnlBottom = new CYMENEX.XtraEditors.SidePanel();
			this.pnlMainForm = new System.Windows.Forms.Panel();
			this.pnlMainForm.SuspendLayout();
			this.SuspendLayout();
			this.pnlFrame.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlFrame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFrame.Padding = this.FramePadding;
			this.pnlFrame.TabIndex = 15;
			this.pnlFrame.Name = "pnlFrame";
			this.closeButton.Size = new System.Drawing.Size(90, 30);
			this.closeButton.Click += new System.EventHandler(this.OnCloseButtonClick);
			this.closeButton.Text = "Close";
			this.pnlBottom.Padding = this.BottomPanelPadding;
			this.pnlBottom.Height = 55;
			this.pnlBottom.AllowResize = false;
			this.pnlBottom.AllowSnap = false;
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Controls.Add(this.btnsPanel);
			this.pnlBottom.Controls.Add(this.productLabel);
			this.pnlBottom.Name = "pnlFrame";
			this.btnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnsPanel.ItemIndent = 5;
			this.btnsPanel.Padding = new System.Windows.Forms.Padding(24, 0, 0, 0);
			this.btnsPanel.ContentAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnsPanel.AutoSizeMode = CYMENEX.XtraEditors.Internal.StackPanelAutoSizeMode.None;
			this.btnsPanel.Controls.Add(this.closeButton);
			this.btnsPanel.Name = "buttonsPanel";
			this.productLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.productLabel.AutoSizeMode = CYMENEX.XtraEditors.LabelAutoSizeMode.None;
			this.productLabel.Width = 200;
			this.productLabel.Text = this.AssemblyName;
			this.pnlMainForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMainForm.Location = new System.Drawing.Point(0, 0);
			this.pnlMainForm.Padding = this.MainPadding;
			this.pnlMainForm.Controls.Add(this.pnlFrame);
			this.pnlMainForm.Controls.Add(this.pnlBottom);
			this.pnlMainForm.Name = "pnlMainForm";
			this.Controls.Add(this.pnlMainForm);
			this.MinimizeBox = false;
			this.Padding = new System.Windows.Forms.Padding(0);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Name = "BaseDesignerForm";
			this.ShowInTaskbar = false;
			this.Controls.SetChildIndex(this.pnlMainForm, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.pnlMainForm.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Base design settings are applied only in design mode; at run time the call is skipped
		/// entirely.
		/// </summary>
		protected override void InitializeDesignSettings() {
			if(!DesignTimeTools.IsDesignMode) return;
			base.InitializeDesignSettings();
		}

		/// <summary>
		/// The event handler is attached before Hide, because hiding a modal form ends its loop and
		/// raises LeaveThreadModal. The sequence is LeaveThreadModal, then Idle, then
		/// ReopenFormCore. isStyleChanging keeps Dispose from clearing the edited object in
		/// between.
		/// </summary>
		protected virtual void ReopenForm() {
			isStyleChanging = true;
			StorePropertiesBeforeReopen();
			System.Windows.Forms.Application.LeaveThreadModal += OnLeaveThreadModal;
			Hide();
		}
		/// <summary>
		/// StoreProperties is the derived hook that fills the store; Store.Store then persists it.
		/// With no store, neither step runs.
		/// </summary>
		protected virtual void StorePropertiesBeforeReopen() {
			if(Store == null)
				return;
			StoreProperties();
			Store.Store();
		}
		protected virtual void OnShowAssemblyVersionChanged() {
			if(productLabel != null)
				productLabel.Visible = ShowAssemblyVersion;
		}
		/// <summary>
		/// One-shot handler that detaches itself. Reopening waits for the next Idle so the previous
		/// modal loop has fully unwound first.
		/// </summary>
		protected virtual void OnLeaveThreadModal(object sender, EventArgs ea) {
			System.Windows.Forms.Application.LeaveThreadModal -= OnLeaveThreadModal;
			System.Windows.Forms.Application.Idle += OnApplicationIdle;
		}
		void OnApplicationIdle(object sender, EventArgs e) {
			System.Windows.Forms.Application.Idle -= OnApplicationIdle;
			ReopenFormCore();
		}
		/// <summary>
		/// State is cleared before any check, so a failed lookup leaves no pending reopen. A
		/// component with a site, a designer host and a designer is required; the helper call
		/// itself does nothing if the helper method could not be bound.
		/// </summary>
		protected void ReopenFormCore() {
			var comp = editingComponentCore as System.ComponentModel.IComponent;
			editingComponentCore = null;
			isStyleChanging = false;
			if(comp == null || comp.Site == null) return;
			var host = comp.Site.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
			if(host == null) return;
			var d = host.GetDesigner(comp);
			DesignerActionListHelperWrapper.InvokeDesignerEditorForm(this, d);
		}
		/// <summary>
		/// The handler is detached before the rebuild because UpdateStyleSelector can replace the
		/// caption buttons, and StyleSelector may then return a different button, which is
		/// subscribed afterwards.
		/// </summary>
		protected virtual void SetShowStyleSelectorButtonCore(bool value) {
			UnsubscribeOnStyleSelectorItemClick();
			showStyleSelectorButtonCore = value;
			UpdateStyleSelector();
			SubscribeOnStyleSelectorItemClick();
		}
		void SubscribeOnStyleSelectorItemClick() {
			if(StyleSelector != null) StyleSelector.Popup.ItemClick += OnStyleSelectorItemClick;
		}
		void UnsubscribeOnStyleSelectorItemClick() {
			if(StyleSelector != null) StyleSelector.Popup.ItemClick -= OnStyleSelectorItemClick;
		}
		/// <summary>
		/// The item's Tag carries the skin name, for example "Auto" for Default. The service is
		/// looked up through the edited object, or through the form when nothing is being edited.
		/// </summary>
		void OnStyleSelectorItemClick(object sender, CYMENEX.Utils.Menu.DXMenuItemEventArgs e) {
			RegistryDesignerSkinHelper.SelectedDesignerSkinName = e.Item.Tag as string;
			var lookAndFeelService = this.GetService<CYMENEX.LookAndFeel.DesignService.ILookAndFeelService>(editingComponentCore ?? this, null);
			lookAndFeelService?.UpdateRootLookAndFeel();
			ReopenForm();
		}
		protected virtual void UpdateStyleSelector() {
			if(FormPainter is DesignTimeEditorFormBorderPainter)
				((DesignTimeEditorFormBorderPainter)FormPainter).UpdateCaptionButtons();
			InitStyles();
		}
		/// <summary>
		/// Rebuilds the menu on each call. The entry whose Tag equals the stored name gets a check
		/// mark. With no stored name the result is "Auto", so Default is checked; a stored name
		/// matching no Tag leaves every entry unchecked.
		/// </summary>
		protected void InitStyles() {
			if(StyleSelector == null) return;
			var selectedStyle = GetSelectedStyleName();
			StyleSelector.Popup.Items.Clear();
			StyleSelector.Popup.Items.Add(new CYMENEX.Utils.Menu.DXMenuCheckItem("Default") { Tag = "Auto" });
			StyleSelector.Popup.Items.Add(new CYMENEX.Utils.Menu.DXMenuCheckItem("Visual Studio Blue") { Tag = (string)CYMENEX.LookAndFeel.SkinSvgPalette.Bezier.VS2019Blue, BeginGroup = true });
			StyleSelector.Popup.Items.Add(new CYMENEX.Utils.Menu.DXMenuCheckItem("Visual Studio Light") { Tag = (string)CYMENEX.LookAndFeel.SkinSvgPalette.Bezier.VSLight });
			StyleSelector.Popup.Items.Add(new CYMENEX.Utils.Menu.DXMenuCheckItem("Visual Studio Dark") { Tag = (string)CYMENEX.LookAndFeel.SkinSvgPalette.Bezier.VSDark });
			StyleSelector.Popup.Items.Add(new CYMENEX.Utils.Menu.DXMenuCheckItem("CYMENEX Design") { Tag = (string)CYMENEX.LookAndFeel.SkinSvgPalette.Bezier.Twenty, BeginGroup = true });
			var checkItem = StyleSelector.Popup.Items.FirstOrDefault(x => object.Equals(x.Tag, selectedStyle)) as CYMENEX.Utils.Menu.DXMenuCheckItem;
			if(checkItem != null)
				checkItem.Checked = true;
		}
		string GetSelectedStyleName() {
			string styleName;
			return RegistryDesignerSkinHelper.TryGetDesignerSkinName(out styleName)
				? styleName
				: "Auto";
		}
		public virtual void InitEditingObject(object editingObject) {
			editingComponentCore = editingObject;
			InitLookAndFeel(editingObject);
		}
		/// <summary>
		/// Outside design mode the default look and feel is used and no skin name is read.
		/// Otherwise the stored name wins over DefaultDesignerSkinPaletteName. The flag is reset so
		/// OnLoad can tell whether SetStyle succeeded.
		/// </summary>
		public virtual void InitLookAndFeel(object targetObject, System.IServiceProvider serviceProvider = null) {
			if(!DesignTimeTools.IsDesignMode) {
				this.LookAndFeel.UseDefaultLookAndFeel = true;
				return;
			}
			string defaultSkinName;
			if(!RegistryDesignerSkinHelper.TryGetDesignerSkinName(out defaultSkinName))
				defaultSkinName = DefaultDesignerSkinPaletteName;
			lookAndFeelInitialized = false;
			InitLookAndFeelFromEnvironment(targetObject, serviceProvider, defaultSkinName);
		}
		bool lookAndFeelInitialized;
		/// <summary>
		/// lookAndFeelInitialized becomes true only when SetStyle reports success; otherwise OnLoad
		/// tries again with the form as target.
		/// </summary>
		protected virtual void InitLookAndFeelFromEnvironment(object targetObject, IServiceProvider serviceProvider,
														  string defaultSkinName) {
			var lookAndFeelService = this.GetService<CYMENEX.LookAndFeel.DesignService.ILookAndFeelService>(targetObject, serviceProvider);
			if(LookAndFeel.SetStyle(lookAndFeelService, defaultSkinName))
				lookAndFeelInitialized = true;
		}
		/// <summary>
		/// The component's Site is tried first; the explicit provider is used only when the target
		/// is not a component, so a component without a Site ignores it. Finally the form's own
		/// GetService is used as a fallback.
		/// </summary>
		TService GetService<TService>(object targetObject, IServiceProvider serviceProvider) where TService : class {
			var site = targetObject is System.ComponentModel.IComponent ? ((System.ComponentModel.IComponent)targetObject).Site : serviceProvider;
			return (site == null ? null : site.GetService(typeof(TService)) as TService) ?? GetService(typeof(TService)) as TService;
		}
		protected virtual PropertyStore CreatePropertyStore() {
			return string.IsNullOrEmpty(RegistryStorePath) ? null : new PropertyStore(RegistryStorePath);
		}
		/// <summary>
		/// Requires the painter to be DesignTimeEditorFormBorderPainter; with any other painter the
		/// cast throws InvalidCastException.
		/// </summary>
		internal System.Drawing.Point GetClientRectOffset() {
			return ((DesignTimeEditorFormBorderPainter)FormPainter).GetClientRectOffset();
		}

		protected virtual void StoreProperties() { }
		protected virtual void RestoreProperties() { }
		/// <summary>
		/// Look and feel is initialized before the base load so the first paint already uses the
		/// chosen skin.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			if(!lookAndFeelInitialized)
				InitLookAndFeel(this);
			UpdateProductInfo();
			base.OnLoad(e);
		}
		/// <summary>
		/// Hiding resets the flag, so the next load resolves the look and feel again; ReopenForm
		/// relies on this after a skin change.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e) {
			if(!Visible)
				lookAndFeelInitialized = false;
			base.OnVisibleChanged(e);
		}
		/// <summary>
		/// Returns null when neither an argument nor an edited object is available.
		/// </summary>
		protected virtual CYMENEX.Utils.About.ProductInfo QueryProductInfo(object editingObject = null) {
			editingObject = editingObject ?? editingComponentCore;
			if(editingObject == null)
				return null;
			Type type = editingObject.GetType();
			byte[] keyToken = type.Assembly.GetName().GetPublicKeyToken();
			System.Text.StringBuilder keyValue = new System.Text.StringBuilder();
			// Each token byte becomes two lowercase hex digits; for example, bytes 0x0a and 0xff
			// give "0aff". An unsigned assembly yields an empty token and so an empty string.
			for(int i = 0; i < keyToken.Length; i++)
				keyValue.AppendFormat("{0:x2}", keyToken[i]);
			string productName = "XtraEditors";
			Type lookupType = GetType();
			// For an assembly without a token, the product name is the last dotted segment of its
			// product attribute (for example "A.B.Grid" gives "Grid"), or the type name if there
			// is no attribute. The edited type then replaces the form type for the lookup.
			if(keyValue.ToString() == "") {
				productName = type.Assembly.GetCustomAttribute<System.Reflection.AssemblyProductAttribute>()?.Product?.Split('.').LastOrDefault() ?? type.Name;
				lookupType = type;
			}
			return new CYMENEX.Utils.About.ProductInfo(productName, lookupType, CYMENEX.Utils.About.ProductKind.XtraEditors, CYMENEX.Utils.About.ProductInfoStage.BeforeGetKey);
		}
		PropertyStore storeCore;
		bool showStyleSelectorButtonCore;
		bool isStyleChanging;
		/// <summary>
		/// The license image is shown in the bottom label with a 10-pixel gap, because the
		/// caption's own license image drawing is overridden to do nothing.
		/// </summary>
		protected virtual void UpdateProductLabelImage() {
			if(LicenseImage == null)
				return;
			productLabel.Appearance.Image = LicenseImage;
			productLabel.ImageAlignToText = XtraEditors.ImageAlignToText.LeftCenter;
			productLabel.IndentBetweenImageAndText = 10;
		}
		protected virtual void OnCloseButtonClick(object sender, EventArgs e) {
			Close();
		}
		/// <summary>
		/// On message 0xa1, if the skin selector button is hot, its popup is opened before the base
		/// handling runs.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message msg) {
			if(msg.Msg == 0xa1)
				if(StyleSelector != null && StyleSelector.State == CYMENEX.Utils.Drawing.ObjectState.Hot) 
					StyleSelector.ShowPopup();
			base.WndProc(ref msg);
		}
		/// <summary>
		/// At run time the product label is hidden. In design mode ProductInfo is queried once and
		/// then reused.
		/// </summary>
		void UpdateProductInfo() {
			if(!DesignTimeTools.IsDesignMode) {
				productLabel.Visible = false;
				return;
			}
			if(ProductInfo == null)
				ProductInfo = QueryProductInfo();
			UpdateProductLabelImage();
		}

		/// <summary>
		/// Fallback skin name used when no designer skin name is stored. It is public static and
		/// mutable, so one assignment affects every editor created afterwards.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public static string DefaultDesignerSkinPaletteName = CYMENEX.LookAndFeel.SkinSvgPalette.Bezier.VS2019Blue.ToString();
	}
	/// <summary>
	/// Paints the editor's frame and caption, adds the contextual title after the caption text, and
	/// suppresses the caption's version, license image and divider.
	/// </summary>
	public class DesignTimeEditorFormBorderPainter : XtraDesignFormPainter {
		/// <summary>
		/// ThreadStatic gives each UI thread its own collection, loaded from resources on its first
		/// access in that thread.
		/// </summary>
		[ThreadStatic]
		static SvgImageCollection licenseSvgImages;
		CYMENEX.Utils.AppearanceDefault defaultTextAppearance;
		public DesignTimeEditorFormBorderPainter(System.Windows.Forms.Control owner, CYMENEX.Skins.ISkinProvider skinProvider) : base(owner, skinProvider) {
		}
		protected override CYMENEX.Skins.XtraForm.FormCaptionButtonCollection CreateFormCaptionButtonCollection() {
			return new DesignTimeEditorFormCaptionButtonCollection(this);
		}
		public DesignTimeEditorForm DesignerForm { get { return Owner as DesignTimeEditorForm; } }
		public CYMENEX.Skins.XtraForm.FormCaptionButtonCollection CaptionButtons { get { return Buttons; } }
		public string ContextualTitle { get { return GetContextualTitle(); } }
		public bool UseDefaultSkin {
			get { return DesignerForm.UseDefaultSkin; }
		}
		public System.Drawing.Rectangle ContextualTitleBounds { get; set; }
		protected virtual string GetContextualTitle() {
			return DesignerForm.ContextualTitle;
		}
		protected internal void UpdateCaptionButtons() {
			Buttons.CreateButtons(this.GetVisibleButtons());
		}
		public SvgImageCollection LicenseSvgImages {
			get {
				if(licenseSvgImages == null)
					licenseSvgImages = SvgImageCollection.FromResources("CYMENEX.Utils.Resources", typeof(XtraDesignForm).Assembly);
				return licenseSvgImages;
			}
		}
		ISvgPaletteProvider GetSvgPalette() { return CYMENEX.Utils.Svg.SvgPaletteHelper.GetSvgPalette(Provider, CYMENEX.Utils.Drawing.ObjectState.Normal); }

		/// <summary>
		/// Takes the first image whose name starts with the status; First throws when none matches.
		/// The render factor is half the DPI scale, for example 1.5 gives 0.75.
		/// </summary>
		protected override System.Drawing.Image GetLicenseImage(string licenseStatus) {
			var bitmap = LicenseSvgImages.ImageInfos.First(x => x.Name.StartsWith(licenseStatus)).Bitmap;
			float factor = CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor / 2;
			return bitmap.Render(GetSvgPalette(), factor, CYMENEX.Utils.DefaultBoolean.Default, CYMENEX.Utils.DefaultBoolean.Default);
		}

		/// <summary>
		/// Under the default skin, a line is drawn across the left and right frame edges level with
		/// the top of the bottom bar. For example, caption bottom 30 plus panel top 400 gives y =
		/// 430.
		/// </summary>
		protected override void DrawBorders(CYMENEX.Utils.Drawing.GraphicsCache cache, bool doubleBuffer) {
			base.DrawBorders(cache, doubleBuffer);
			if(!UseDefaultSkin)
				return;
			var pnlContentBounds = DesignerForm.pnlBottom.Bounds;
			int bottom = CaptionBounds.Bottom + pnlContentBounds.Top;
			DrawBorder(cache, new System.Drawing.Point(FrameLeft.X, bottom), new System.Drawing.Point(FrameLeft.Right, bottom));
			DrawBorder(cache, new System.Drawing.Point(FrameRight.X, bottom), new System.Drawing.Point(FrameRight.Right, bottom));
		}
		protected virtual void DrawBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, System.Drawing.Point p1, System.Drawing.Point p2) {
			cache.Graphics.DrawLine(cache.GetPen(GetBorderColor()), p1, p2);
		}
		/// <summary>
		/// Uses the common skin's side-panel border color, falling back to the grid skin's border
		/// color.
		/// </summary>
		protected virtual System.Drawing.Color GetBorderColor() {
			return CYMENEX.Skins.CommonSkins.GetSkin(Provider).Properties.GetColor(CYMENEX.Skins.CommonSkins.SkinSidePanelBorderColor, CYMENEX.Skins.GridSkins.GetSkin(Provider)[CYMENEX.Skins.GridSkins.SkinBorder].Border.All);
		}
		protected override void DrawText(CYMENEX.Utils.Drawing.GraphicsCache cache) {
			base.DrawText(cache);
			if(string.IsNullOrEmpty(ContextualTitle)) return;
			using(var App = GetContextualTextAppearance()) {
				cache.DrawString(ContextualTitle, App.GetFont(), App.GetForeBrush(cache), ContextualTitleBounds, App.GetStringFormat());
			}
		}
		/// <summary>
		/// With a contextual title, a cached default appearance is frozen with ellipsis trimming so
		/// long captions shorten. The cache is dropped on activation changes and resets.
		/// </summary>
		protected override AppearanceObject GetTextAppearance() {
			if(string.IsNullOrEmpty(ContextualTitle))
				return base.GetTextAppearance();
			if(defaultTextAppearance == null)
				defaultTextAppearance = this.GetDefaultAppearanceCore(false);
			return new FrozenAppearance(defaultTextAppearance) { TextOptions = { Trimming = Trimming.EllipsisCharacter } };
		}
		protected override void OnWindowActiveChanged() {
			defaultTextAppearance = null;
			base.OnWindowActiveChanged();
		}
		public override void ResetDefaultAppearance() {
			defaultTextAppearance = null;
			base.ResetDefaultAppearance();
		}
		protected virtual AppearanceObject GetContextualTextAppearance() {
			return base.GetTextAppearance();
		}
		public System.Drawing.Point GetClientRectOffset() {
			System.Drawing.Point formLocation = DesignerForm.Location;
			System.Drawing.Point clientLocation = DesignerForm.PointToScreen(DesignerForm.ClientRectangle.Location);
			return new System.Drawing.Point(clientLocation.X - formLocation.X, clientLocation.Y - formLocation.Y);
		}
		/// <summary>
		/// The caption height is the larger of the two texts, for example 18 and 22 give 22. Only
		/// the title's width is kept here; its position is set during arrangement.
		/// </summary>
		protected override System.Drawing.Size CalcCaptionSize(CYMENEX.Utils.Drawing.GraphicsCache cache, AppearanceObject appearance) {
			System.Drawing.Size size = base.CalcCaptionSize(cache, appearance);
			System.Drawing.Size totalSize;
			using(var App = GetContextualTextAppearance())
				totalSize = CalcTextSize(ContextualTitle, cache, App);
			int height = Math.Max(size.Height, totalSize.Height);
			ContextualTitleBounds = new System.Drawing.Rectangle(System.Drawing.Point.Empty, new System.Drawing.Size(totalSize.Width, height));
			return new System.Drawing.Size(size.Width, height);
		}
		/// <summary>
		/// The block width is the caption text, a 5-pixel gap and the title. The block is centered
		/// in the caption, but X never goes left of the left margin.
		/// </summary>
		protected override void CalcCaptionTextRectangle(System.Drawing.Rectangle restBounds, System.Drawing.Size textSize) {
			int width = textSize.Width + 5 + ContextualTitleBounds.Width;
			var textBlockBounds = CYMENEX.Utils.PlacementHelper.Arrange(new System.Drawing.Size(width, textSize.Height), this.CaptionBounds, System.Drawing.ContentAlignment.MiddleCenter);
			textBlockBounds.X = Math.Max(this.Margins.Left, textBlockBounds.X);
			CalcCaptionTextBlockElements(textBlockBounds, textSize, restBounds);
		}
		/// <summary>
		/// Example: rest width 300 and X 120 leave 180. A 100-pixel text takes 100, leaving 80. The
		/// gap leaves 75, so a 60-pixel title keeps 60 and starts 5 pixels right of the text.
		/// Widths never go negative.
		/// </summary>
		protected virtual void CalcCaptionTextBlockElements(System.Drawing.Rectangle textBlockBounds, System.Drawing.Size textSize, System.Drawing.Rectangle restBounds) {
			int availableWidth = Math.Max(0, restBounds.Width - textBlockBounds.X);
			int textWidth = Math.Min(availableWidth, textSize.Width);
			availableWidth -= textWidth;
			TextBounds = new System.Drawing.Rectangle(textBlockBounds.Location, new System.Drawing.Size(textWidth, textSize.Height));
			availableWidth = Math.Max(0, availableWidth - 5);
			ContextualTitleBounds = new System.Drawing.Rectangle(TextBounds.Right + 5, TextBounds.Y, Math.Min(availableWidth, ContextualTitleBounds.Width), ContextualTitleBounds.Height);
		}
		/// <summary>
		/// The version, license image and divider are not drawn in the caption; the bottom bar's
		/// product label shows the version text and license image instead.
		/// </summary>
		protected override void DrawAssemblyVersion(CYMENEX.Utils.Drawing.GraphicsCache cache) {
		}
		protected override void DrawLicenseImage(CYMENEX.Utils.Drawing.GraphicsCache cache) {
		}
		protected override void DrawDivider(CYMENEX.Utils.Drawing.GraphicsCache cache) {
		}
	}
	/// <summary>
	/// The helper type is resolved from the design assembly once, in the static constructor, and
	/// its static methods are bound by name into delegates. If the assembly, type or method is
	/// missing, the delegate stays null and calls do nothing; a signature mismatch makes
	/// CreateDelegate throw.
	/// </summary>
	public static class DesignerActionListHelperWrapper {
		static Action<string, IDesigner> InvokeDesignerActionMethod;
		static Action<DesignTimeEditorForm, IDesigner> InvokeDesignerEditorMethod;
		static DesignerActionListHelperWrapper() {
			var designerActionListHelperType = GetHelperType();
			InvokeDesignerActionMethod = GetInvokeDesignerActionMethod(designerActionListHelperType);
			InvokeDesignerEditorMethod = GetInvokeDesignerEditorFormMethod(designerActionListHelperType);
		}
		public static void InvokeDesignerEditorForm(DesignTimeEditorForm editor, IDesigner designer) {
			if(InvokeDesignerEditorMethod != null)
				InvokeDesignerEditorMethod(editor, designer);
		}
		public static void InvokeDesignerAction(string name, IDesigner designer) {
			if(InvokeDesignerActionMethod != null)
				InvokeDesignerActionMethod(name, designer);
		}
		static Action<string, IDesigner> GetInvokeDesignerActionMethod(Type helperType) {
			if(helperType == null) return null;
			var mInfo = helperType.GetMethod("InvokeActionMethod");
			if(mInfo == null) return null;
			return (Action<string, IDesigner>)Delegate.CreateDelegate(typeof(Action<string, IDesigner>), mInfo);
		}
		static Action<DesignTimeEditorForm, IDesigner> GetInvokeDesignerEditorFormMethod(Type helperType) {
			if(helperType == null) return null;
			var mInfo = helperType.GetMethod("InvokeDesignerEditorForm");
			if(mInfo == null) return null;
			return (Action<DesignTimeEditorForm, IDesigner>)Delegate.CreateDelegate(typeof(Action<DesignTimeEditorForm, IDesigner>), mInfo);
		}
		static Type GetHelperType() {
			Assembly assembly = CYMENEX.Data.Utils.DXAssemblies.Design;
			return assembly == null ? null : CYMENEX.Data.Internal.SafeTypeResolver.GetKnownType(assembly, "CYMENEX.Utils.Design.DesignerActionListHelper");
		}
	}
	/// <summary>
	/// The drop-down button is created once and reused. Each CreateButtons call inserts it at index
	/// 0, ahead of the base buttons, while the form's ShowStyleSelectorButton is true.
	/// </summary>
	public class DesignTimeEditorFormCaptionButtonCollection : CYMENEX.Skins.XtraForm.FormCaptionButtonCollection {
		FormCaptionDropdownButton dropdownButton;
		public DesignTimeEditorFormCaptionButtonCollection(DesignTimeEditorFormBorderPainter painter)
			: base(painter) {
			dropdownButton = CreateDropDownButton();
		}
		protected virtual FormCaptionDropdownButton CreateDropDownButton() {
			return new FormCaptionDropdownButton(Form);
		}
		public DesignTimeEditorForm Form { get { return ((Owner is DesignTimeEditorFormBorderPainter) ? ((DesignTimeEditorFormBorderPainter)Owner).DesignerForm : null); } }
		public override void CreateButtons(Skins.XtraForm.FormCaptionButtonKind visibleButtons) {
			base.CreateButtons(visibleButtons);
			if(Form.ShowStyleSelectorButton) Insert(0, dropdownButton);
		}
	}
}
