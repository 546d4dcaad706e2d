/*
 * A designer page for picking a mask manager type from a list, plus static helpers that fill the
 * MaskManager registry before that list is shown. EnsureMaskManagerRegistration first finds
 * auto-installable MaskManager subclasses in loaded, non-dynamic, non-system assemblies and
 * registers them by name. It then registers design-time descriptions and help for the base type
 * and the built-in managers. The editor attaches a view model through an MVVM context, binding the
 * list's data to DisplayInfos, its selected value to SelectedTypeInfo and the description label to
 * MaskTypeDescriptionAndHelpLink.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.Data.Mask;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.MVVM;
using CYMENEX.Utils.Registrator;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Mask.Design {
	[ToolboxItem(false)]
	[DXBrowsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MaskManagerTypeEditor : MaskSettingsForm.PropertyEditorBase {
		IContainer components;
		MVVMContext mvvmContext;
		BindingSource displayInfoBindingSource;
		TablePanel rootPanel;
		LabelControl lblDescription;
		MaskTypeInfosListBox lbTypeInfos;
		LabelControl lblMaskType;
		/// <summary>
		/// User managers are discovered before the design info is loaded and the built-in managers
		/// are described. options must not be null, because its ServiceProvider is read without a
		/// check.
		/// </summary>
		public static void EnsureMaskManagerRegistration(MaskSettingsViewModelOptions options) {
			DiscoverUserMaskManagers(options.ServiceProvider);
			MaskSettingsForm.DesignInfo designInfo = MaskSettingsForm.LoadDesignInfo();
			RegisterMaskManagerInfo(designInfo);
			RegisterMaskManagerInfo(typeof(NumericMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(DateTimeMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(TimeSpanMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(DateOnlyMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(TimeOnlyMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(SimpleMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(RegularMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(RegExpMaskManager), designInfo);
			RegisterMaskManagerInfo(typeof(DateTimeOffsetMaskManager), designInfo);
		}
		/// <summary>
		/// Registers only a description for the base MaskManager type, passing null as the second
		/// argument.
		/// </summary>
		private static void RegisterMaskManagerInfo(MaskSettingsForm.DesignInfo designInfo) {
			MaskSettingsForm.DesignInfo.MaskManagerInfo info = designInfo.GetMaskManagerInfo(typeof(MaskManager));
			MaskManager.RegisterMaskManagerInfo(typeof(MaskManager), null, info.Description);
		}
		/// <summary>
		/// Registers each type twice: first with its description alone, then with specifiers,
		/// placeholders and the help texts from the design info, plus a final false argument.
		/// </summary>
		private static void RegisterMaskManagerInfo(Type maskManagerType, MaskSettingsForm.DesignInfo designInfo) {
			MaskSettingsForm.DesignInfo.MaskManagerInfo info = designInfo.GetMaskManagerInfo(maskManagerType);
			MaskManager.RegisterMaskManagerInfo(maskManagerType, null, info.Description);
			MaskManager.RegisterMaskManagerInfo(maskManagerType,
				info.GetSpecifiers(),
				info.GetPlaceholders(),
				info.Help,
				info.StandardSpecifiersHelp,
				info.CustomPlaceholdersHelp,
				info.AdvancedSettingsHelp,
				false
			);
		}
		public static void DiscoverUserMaskManagers(IServiceProvider serviceProvider) {
			EnsureRootComponentTypeName(serviceProvider);
			// Only assemblies already loaded into the app domain are scanned, so managers in
			// assemblies loaded later are not found by this call.
			Type[] userMaskManagerTypes = LoadUserMaskManagers(AppDomain.CurrentDomain.GetAssemblies());
			foreach (Type userMaskManagerType in userMaskManagerTypes)
				RegisterUserMaskManagerType(userMaskManagerType);
		}
		/// <summary>
		/// Null or empty input gives an empty array. If reading an assembly throws, the types it
		/// added before the failure are kept and the scan moves on to the next assembly.
		/// </summary>
		static Type[] LoadUserMaskManagers(Assembly[] assemblies) {
			if (assemblies == null || assemblies.Length == 0) return Type.EmptyTypes;
			List<Type> userMaskManagerTypes = new List<Type>();
			HashSet<string> userAssemblies = new HashSet<string>();
			foreach (Assembly asm in assemblies) {
				if (asm.IsDynamic)
					continue;
				if (RegistratorHelper.IsSystemAssembly(asm))
					continue;
				try {
					userAssemblies.Add(AssemblyHelper.GetPartialName(asm));
					LoadUserMaskManagers(userMaskManagerTypes, asm);
				}
				catch {
				}
			}
			return userMaskManagerTypes.ToArray();
		}
		/// <summary>
		/// Keeps only subclasses of MaskManager, not the base type itself, that
		/// MaskManager.IsAutoInstallMaskManagerType accepts.
		/// </summary>
		static void LoadUserMaskManagers(List<Type> userMaskManagerTypes, Assembly asm) {
			foreach (Type type in GetTypes(asm)) {
				if (type == null) continue;
				if (!type.IsSubclassOf(typeof(MaskManager))) continue;
				if (!MaskManager.IsAutoInstallMaskManagerType(type)) continue;
				userMaskManagerTypes.Add(type);
			}
		}
		/// <summary>
		/// When some types fail to load, returns the partial array, where failed entries are null,
		/// and the caller skips them.
		/// </summary>
		static Type[] GetTypes(Assembly asm) {
			try {
				return asm.GetTypes();
			}
			catch (ReflectionTypeLoadException ex) {
				return ex.Types;
			}
		}
		/// <summary>
		/// One string serves as both the key and the description, e.g. "MyLib,
		/// MyLib.Masks.PhoneMaskManager".
		/// </summary>
		static void RegisterUserMaskManagerType(Type userMaskManagerType) {
			string description = GetAssemblyShortName(userMaskManagerType.Assembly) + ", " + userMaskManagerType.FullName;
			MaskManager.RegisterMaskManagerType(description, userMaskManagerType, description);
		}
		/// <summary>
		/// An unreadable assembly name gives an empty string, so the description then starts with
		/// ", ".
		/// </summary>
		static string GetAssemblyShortName(Assembly assembly) {
			try {
				return assembly.GetName().Name;
			}
			catch {
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns null when there is no host or the lookup throws. EnsureRootComponentTypeName
		/// ignores the result, so only the lookup through the host takes place.
		/// </summary>
		static Type EnsureRootComponentType(IDesignerHost designerHost) {
			try {
				return designerHost?.GetType(designerHost.RootComponentClassName);
			}
			catch {
				return null;
			}
		}
		static void EnsureRootComponentTypeName(IServiceProvider serviceProvider) {
			if (serviceProvider != null)
				EnsureRootComponentType(serviceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost);
		}
		public MaskManagerTypeEditor() {
			InitializeComponent();
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MaskManagerTypeViewModel ViewModel {
			// Returns null until a view model exists, instead of asking the context to create one.
			get { return mvvmContext.IsViewModelCreated ? mvvmContext.GetViewModel<MaskManagerTypeViewModel>() : null; }
			set {
				// In design mode the assigned value is dropped. Otherwise the view model is set
				// first, because the bindings are built against the view model the context holds.
				if (!mvvmContext.IsDesignMode) {
					InitializeViewModel(value);
					InitializeBindings();
				}
			}
		}
		void InitializeViewModel(MaskManagerTypeViewModel value) {
			mvvmContext.SetViewModel(typeof(MaskManagerTypeViewModel), value);
		}
		void InitializeBindings() {
			MVVMContextFluentAPI<MaskManagerTypeViewModel> fluentAPI = this.mvvmContext.OfType<MaskManagerTypeViewModel>();
			fluentAPI.SetBinding(displayInfoBindingSource, bs => bs.DataSource, x => x.DisplayInfos, null, null);
			fluentAPI.SetBinding(lbTypeInfos, lb => lb.SelectedValue, x => x.SelectedTypeInfo, null, null);
			fluentAPI.SetBinding(lblDescription, lbl => lbl.Text, x => x.MaskTypeDescriptionAndHelpLink);
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			this.components = new Container();
			this.mvvmContext = new MVVMContext(this.components);
			this.rootPanel = new TablePanel();
			this.lbTypeInfos = new MaskTypeInfosListBox();
			this.displayInfoBindingSource = new BindingSource(this.components);
			this.lblMaskType = new LabelControl();
			this.lblDescription = new LabelControl();
			((ISupportInitialize)this.mvvmContext).BeginInit();
			((ISupportInitialize)this.rootPanel).BeginInit();
			this.rootPanel.SuspendLayout();
			((ISupportInitialize)this.lbTypeInfos).BeginInit();
			((ISupportInitialize)this.displayInfoBindingSource).BeginInit();
			this.SuspendLayout();
			// mvvmContext
			this.mvvmContext.ContainerControl = this;
			this.mvvmContext.ViewModelType = typeof(MaskManagerTypeViewModel);
			// rootPanel
			this.rootPanel.Columns.AddRange(new TablePanelColumn[] {
				new TablePanelColumn(TablePanelEntityStyle.Relative, 1F)
			});
			this.rootPanel.Controls.Add(this.lbTypeInfos);
			this.rootPanel.Controls.Add(this.lblMaskType);
			this.rootPanel.Controls.Add(this.lblDescription);
			this.rootPanel.Dock = DockStyle.Fill;
			this.rootPanel.Location = new Point(10, 10);
			this.rootPanel.Margin = new Padding(0);
			this.rootPanel.Name = "rootPanel";
			this.rootPanel.Rows.AddRange(new TablePanelRow[] {
				new TablePanelRow(TablePanelEntityStyle.AutoSize, 1F),
				new TablePanelRow(TablePanelEntityStyle.Relative, 7F),
				new TablePanelRow(TablePanelEntityStyle.Relative, 2F)
			});
			this.rootPanel.Size = new Size(180, 390);
			this.rootPanel.TabIndex = 0;
			// lbTypeInfos
			this.rootPanel.SetColumn(this.lbTypeInfos, 0);
			this.lbTypeInfos.DataSource = this.displayInfoBindingSource;
			this.lbTypeInfos.DisplayMember = "Name";
			this.lbTypeInfos.Dock = DockStyle.Fill;
			this.lbTypeInfos.ItemHeight = 20;
			this.lbTypeInfos.Location = new Point(0, 20);
			this.lbTypeInfos.Margin = new Padding(0);
			this.lbTypeInfos.Name = "lbTypeInfos";
			this.rootPanel.SetRow(this.lbTypeInfos, 1);
			this.lbTypeInfos.Size = new Size(180, 288);
			this.lbTypeInfos.TabIndex = 3;
			this.lbTypeInfos.ValueMember = "Type";
			// displayInfoBindingSource
			this.displayInfoBindingSource.DataSource = typeof(MaskManagerTypeViewModel.DisplayInfo);
			// lblMaskType
			this.rootPanel.SetColumn(this.lblMaskType, 0);
			this.lblMaskType.Location = new Point(0, 1);
			this.lblMaskType.Margin = new Padding(0, 0, 0, 4);
			this.lblMaskType.Name = "lblMaskType";
			this.rootPanel.SetRow(this.lblMaskType, 0);
			this.lblMaskType.Size = new Size(51, 13);
			this.lblMaskType.TabIndex = 1;
			this.lblMaskType.Text = "Mask Type";
			// lblDescription
			this.lblDescription.AllowHtmlString = true;
			this.lblDescription.Appearance.ForeColor = DXSkinColors.ForeColors.DisabledText;
			this.lblDescription.Appearance.Options.UseForeColor = true;
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.VAlignment = VertAlignment.Top;
			this.lblDescription.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = LabelAutoSizeMode.None;
			this.rootPanel.SetColumn(this.lblDescription, 0);
			this.lblDescription.Dock = DockStyle.Fill;
			this.lblDescription.Location = new Point(0, 328);
			this.lblDescription.Margin = new Padding(0, 20, 0, 0);
			this.lblDescription.Name = "lblDescription";
			this.rootPanel.SetRow(this.lblDescription, 2);
			this.lblDescription.Size = new Size(180, 62);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "{MaskDescription}";
			this.lblDescription.HyperlinkClick += new HyperlinkClickEventHandler(this.OnHyperLinkDetailsClick);
			// MaskManagerTypeEditor
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.rootPanel);
			this.Margin = new Padding(0);
			this.Name = "MaskManagerType";
			this.Padding = new Padding(10, 10, 10, 0);
			this.Size = new Size(200, 400);
			((ISupportInitialize)this.mvvmContext).EndInit();
			((ISupportInitialize)this.rootPanel).EndInit();
			this.rootPanel.ResumeLayout(false);
			this.rootPanel.PerformLayout();
			((ISupportInitialize)this.lbTypeInfos).EndInit();
			((ISupportInitialize)this.displayInfoBindingSource).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Until a handle exists, it stores an assigned selection rather than applying it, and
		/// applies that selection when the control is created.
		/// </summary>
		[ToolboxItem(false)]
		internal class MaskTypeInfosListBox : ListBoxControl {
			/// <summary>
			/// Weak, so a pending selection does not keep its TypeInfo alive. If the target is
			/// collected before the handle is created, the selection is set to null.
			/// </summary>
			WeakReference<MaskManager.TypeInfo> initialValueRef;
			public override object SelectedValue {
				get => base.SelectedValue;
				set {
					// Before the handle exists the value is only stored, and a later assignment
					// replaces it.
					if (!IsHandleCreated) {
						initialValueRef = new WeakReference<MaskManager.TypeInfo>(value as MaskManager.TypeInfo);
						return;
					}
					base.SelectedValue = value;
				}
			}
			protected override void OnCreateControl() {
				base.OnCreateControl();
				// Selection-changed notifications stay locked while the data source is activated
				// and the pending value is applied.
				if (!IsLoading) {
					LockSelectionChanged();
					ActivateDataSource();
					if (initialValueRef != null) {
						if (initialValueRef.TryGetTarget(out MaskManager.TypeInfo value))
							OnSetSelectedValue(value);
						else OnSetSelectedValue(null);
						initialValueRef = null;
					}
					UnLockSelectionChanged();
				}
			}
			/// <summary>
			/// Left empty, so the base binding-manager and position handling does not run, and the
			/// selection changes through SelectedValue.
			/// </summary>
			protected override void UpdateBindingManager() {
			}
			protected override void OnPositionChanged(object sender, EventArgs e) {
			}
			protected override BaseStyleControlViewInfo CreateViewInfo() {
				return new MaskTypeInfosListBoxViewInfo(this);
			}
			sealed class MaskTypeInfosListBoxViewInfo : BaseListBoxViewInfo {
				public MaskTypeInfosListBoxViewInfo(BaseListBoxControl owner) : base(owner) { }
				/// <summary>
				/// Uses the skin background element for the view info but does not draw it.
				/// </summary>
				protected override bool UseSkinBackgroundElement { get { return true; } }
				protected override bool DrawSkinBackgroundElement { get { return false; } }
			}
		}
	}
}
