/*
 * Shows one view-model-backed window at a time for an owner and tracks it until it closes. Show
 * builds the view through CreateAndInitializeView and wraps it in an IWindow from CreateWindow or
 * the factory. It then registers the window in the static weak-reference list kept by Window,
 * wires Closing and Closed to MVVMContext, and shows it modally or modelessly. currentWindow is
 * the shared state that Title, WindowState, Activate, Close, Hide and Restore act on; it is
 * cleared when the window closes or a modal dialog returns. DefaultWindowFactory resolves a
 * factory type by reflection and otherwise hands out a FakeWindow that only shows an error message
 * box.
 */
namespace CYMENEX.Utils.MVVM.Services {

	using CYMENEX.Utils;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.ComponentModel;

	public class WindowService: ViewServiceBase {
		readonly IWindowFactory factoryCore;
		/// <summary>
		/// The window from the last successful Show; null means no window is open, which is how
		/// IsWindowAlive decides.
		/// </summary>
		IWindow currentWindow;
		/// <summary>
		/// Title kept while no window exists; it becomes the first caption of the next window and
		/// is what Title returns when none is alive.
		/// </summary>
		string titleCore;
		/// <summary>
		/// Defaults StartPosition to CenterParent; callers get instances through the Create
		/// overloads, which pass these three arguments via DynamicServiceSource.
		/// </summary>
		protected WindowService(IWin32Window owner, string title, IWindowFactory factory) {
			StartPosition = FormStartPosition.CenterParent;
			Owner = owner;
			Title = title;
			factoryCore = factory;
		}
		public static WindowService CreateXtraFormService(IWin32Window owner, string title = null) {
			return Create(owner, title, DefaultWindowFactory.XtraFormFactory.Value);
		}
		public static WindowService CreateFlyoutWindowService(IWin32Window owner, string title = null) {
			return Create(owner, title, DefaultWindowFactory.FlyoutWindowFactory.Value);
		}
		public static WindowService CreateRibbonWindowService(IWin32Window owner, string title = null) {
			return Create(owner, title, DefaultWindowFactory.RibbonWindowFactory.Value);
		}
		/// <summary>
		/// A null factoryMethod gives a factory whose windows are FakeWindow instances.
		/// </summary>
		public static WindowService Create(IWin32Window owner, string title = null, Func<IWindow> factoryMethod = null) {
			return Create(owner, title, DefaultWindowFactory.FromMethod(factoryMethod));
		}
		public static WindowService Create(IWin32Window owner, DefaultWindowServiceType type, string title = null) {
			return Create(owner, title, DefaultWindowFactory.GetFactory(type));
		}
		/// <summary>
		/// Every window the resulting factory creates is a new HtmlWindow built from the same
		/// template and settings callback.
		/// </summary>
		public static WindowService Create(IWin32Window owner, Utils.Html.HtmlTemplate htmlTemplate, string title = null, Action<XtraEditors.DirectXFormBase> htmlFormSettings = null) {
			return Create(owner, title, () => new DefaultWindowFactory.HtmlWindow(htmlTemplate, htmlFormSettings));
		}
		/// <summary>
		/// Passes the resolved window-service and document-owner interface types to
		/// DynamicServiceSource together with the constructor arguments.
		/// </summary>
		public static WindowService Create(IWin32Window owner, string title = null, IWindowFactory factory = null) {
			IMVVMServiceTypesResolver resolver = MVVMTypesResolver.Instance as IMVVMServiceTypesResolver;
			return DynamicServiceSource.Create<WindowService, IWin32Window, string, IWindowFactory>(new Type[] { resolver.GetIWindowServiceType(), resolver.GetIDocumentOwnerType() }, owner, title, factory);
		}
		public IWin32Window Owner { get; private set; }
		/// <summary>
		/// A null factory falls back to the XtraForm factory.
		/// </summary>
		protected IWindowFactory Factory { get { return factoryCore ?? DefaultWindowFactory.Default; } }
		public FormStartPosition StartPosition { get; set; }
		public Action<IWindow> WindowStyle { get; set; }
		public WindowShowMode ShowMode { get; set; }
		public bool IsWindowAlive { get { return currentWindow != null; } }
		public string Title {
			get {
				if(IsWindowAlive) return currentWindow.Title;
				return titleCore;
			}
			set {
				titleCore = value;
				if(IsWindowAlive) currentWindow.Title = value;
			}
		}
		public int WindowState {
			// Returns -1 when no window is alive, otherwise the numeric FormWindowState, e.g. 2
			// for a maximized window.
			get { return (int?)currentWindow?.WindowState ?? -1; }
			set {
				// With no window alive the value is dropped, not kept for the next window.
				if(IsWindowAlive) currentWindow.WindowState = (FormWindowState)value;
			}
		}
		public void Show(string documentType, object viewModel, object parameter, object parentViewModel) {
			// While a window is open, only the window whose content has viewModel as its view
			// model is refreshed and shown again; any other view model is ignored and no second
			// window is opened.
			if(IsWindowAlive) {
				IWindow window = Window.FromContent(viewModel);
				if(window == currentWindow) {
					Control content = window.Content;
					UpdateViewControl(content, parameter, parentViewModel);
					if(WindowStyle != null) ApplyStyle(window);
					window.Show(Owner, content);
				}
				return;
			}
			// Nothing is created at design time or without a factory.
			if(Factory != null && !Utils.Design.DesignTimeTools.IsDesignMode) {
				Control content = CreateAndInitializeView(documentType, viewModel, parameter, parentViewModel);
				// Registering lets FromContent, and so Close(object, bool), find this window later
				// by its view model.
				IWindow window = Window.Register(CreateWindow(content));
				window.Closing += Window_Closing;
				window.Closed += Window_Closed;
				window.StartPosition = StartPosition;
				// A stored title wins; otherwise the title MVVMContext attaches to the content is
				// used.
				window.Title = Title ?? MVVMContext.GetTitle(content) as string;
				if(WindowStyle != null) ApplyStyle(window);
				currentWindow = window;
				// ShowDialog blocks until the dialog closes; the handlers are then detached and
				// currentWindow cleared, and the using block disposes the window unless
				// GetDialogDisposable returned null.
				if(ShowMode == WindowShowMode.Modal) {
					using(IDisposable dialogResult = GetDialogDisposable(window)) {
						window.ShowDialog(Owner, content);
						window.Closing -= Window_Closing;
						window.Closed -= Window_Closed;
						currentWindow = null;
					}
				}
				else {
					// The form is either the window itself or its content; centering on the parent
					// is redone in form_Load once the form has loaded.
					Form form = (window as Form ?? window.Content as Form);
					if(form != null && form.StartPosition == FormStartPosition.CenterParent) {
						form.Load += form_Load;
					}
					window.Show(Owner, content);
				}
			}
		}


		/// <summary>
		/// A popup kept alive on hide (DestroyOnHide false) is not disposed after the dialog; every
		/// other window is returned to be disposed.
		/// </summary>
		IDisposable GetDialogDisposable(IWindow window) {
			IPopupWindow popupWindow = window as IPopupWindow;
			if(popupWindow != null && !popupWindow.DestroyOnHide) return null;
			return window;
		}

		/// <summary>
		/// Runs inside ViewModelInjectionPolicy for the view model, parameter and parent. A factory
		/// implementing IViewModelHostWindowFactory builds the whole host control itself, and a
		/// null result from it is returned as null; otherwise the base view-locator path is used.
		/// </summary>
		protected override Control CreateAndInitializeView(string viewType, object viewModel, object parameter, object parentViewModel, UI.IViewLocator viewLocator) {
			using(ViewModelInjectionPolicy.Enter(viewModel, parameter, parentViewModel)) {
				IViewModelHostWindowFactory hostWindowFactory = Factory as IViewModelHostWindowFactory;
				if(hostWindowFactory != null) {
					System.Windows.Forms.Control hostWindow = hostWindowFactory.CreateAndInitializeView(viewModel, parameter, parentViewModel);
					if(hostWindow != null) {
						InitializeViewControl(hostWindow, viewModel, parameter, parentViewModel);
					}
					return hostWindow;
				}
				return base.CreateAndInitializeView(viewType, viewModel, parameter, parentViewModel, viewLocator);
			}
		}

		/// <summary>
		/// Unsubscribes itself so it runs once per form. Example: owner at (100,100) sized 800x600
		/// and form 400x300 gives location (100+400-200, 100+300-150) = (300,250).
		/// </summary>
		private void form_Load(object sender, EventArgs e) {
			Form form = sender as Form;
			if(form != null) {
				form.Load -= form_Load;
				Form popweb = form.Owner;
				if(popweb != null) form.Location = new Point(popweb.Left + popweb.Width / 2 - form.Width / 2, popweb.Top + popweb.Height / 2 - form.Height / 2);
			}
		}

		/// <summary>
		/// A Form view is wrapped in a ContentWindow, a view that is itself an IWindow is used
		/// directly, and anything else gets a new window from the factory.
		/// </summary>
		private IWindow CreateWindow(Control content) {
			if(content is Form) return new DefaultWindowFactory.ContentWindow((Form)content);

			return content as IWindow ?? Factory.Create();
		}
		/// <summary>
		/// Looks the window up in the registry rather than using currentWindow. With force,
		/// validation state is reset and this class's Closing handler is removed, so the close
		/// skips MVVMContext.OnClose.
		/// </summary>
		public void Close(object documentContent, bool force) {
			IWindow window = Window.FromContent(documentContent);
			if(window == null) return;
			if(force) {
				ValidationHelper.Reset(window as Control ?? window.Content);
				window.Closing -= Window_Closing;
			}
			window.Close();
		}
		public void Activate() {
			currentWindow?.Activate();
		}
		public void Close() {
			currentWindow?.Close();
		}
		public void Hide() {
			currentWindow?.Hide();
		}
		public void Restore() {
			currentWindow?.Restore();
		}
		/// <summary>
		/// Windows implementing IWindowWithStyle apply the style themselves; others get the
		/// WindowStyle delegate called on them directly.
		/// </summary>
		void ApplyStyle(IWindow window) {
			IWindowWithStyle windowWithStyle = window as IWindowWithStyle;
			if(windowWithStyle != null) windowWithStyle.ApplyStyle(WindowStyle);
			else WindowStyle(window);
		}
		/// <summary>
		/// MVVMContext may cancel the close through e.
		/// </summary>
		void Window_Closing(object sender, CancelEventArgs e) {
			MVVMContext.OnClose(((IWindow)sender).Content, e);
		}
		/// <summary>
		/// Detaches both handlers, tells MVVMContext the content is destroyed, and clears
		/// currentWindow only if this was the tracked window.
		/// </summary>
		void Window_Closed(object sender, EventArgs e) {
			IWindow window = ((IWindow)sender);
			window.Closing -= Window_Closing;
			window.Closed -= Window_Closed;
			MVVMContext.OnDestroy(window.Content);
			if(window == currentWindow) currentWindow = null;
		}
		internal static void RegisterXtraFormService() {
			RegisterWindowService(DefaultWindowFactory.XtraFormFactory.Value);
		}
		internal static void RegisterFlyoutWindowService() {
			RegisterWindowService(DefaultWindowFactory.FlyoutWindowFactory.Value);
		}
		internal static void RegisterRibbonWindowService() {
			RegisterWindowService(DefaultWindowFactory.RibbonWindowFactory.Value);
		}
		/// <summary>
		/// The default service registered with POCOInterfacesProxy has no owner and no title.
		/// </summary>
		static void RegisterWindowService(IWindowFactory factory) {
			POCOInterfacesProxy.Instance.RegisterDefaultService(() => Create((IWin32Window)null, (string)null, factory));
		}
		/// <summary>
		/// Registry of shown windows, held by weak references so collected windows drop out.
		/// </summary>
		internal static class Window {
			internal static IWindow Register(IWindow window) {
				if(window != null) windows.Add(new WeakReference(window));
				return window;
			}
			internal static IWindow FromContent(object documentContent) {
				// Walks backwards so RemoveAt does not skip entries; dead references are pruned
				// during the search and the most recently registered match is returned.
				for(int i = windows.Count; --i >= 0;) {
					IWindow current = (IWindow)windows[i].Target;
					if(current == null) windows.RemoveAt(i);
					else if(MVVMContext.GetViewModel(current.Content) == documentContent) return current;
				}
				return null;
			}
			/// <summary>
			/// Static, so every WindowService instance shares it.
			/// </summary>
			static List<WeakReference> windows = new List<WeakReference>();
		}
		/// <summary>
		/// Each instance resolves a factory type by assembly and type name and forwards Create to
		/// it; each Lazy builds its instance on first use.
		/// </summary>
		private sealed class DefaultWindowFactory: IWindowFactory {
			/// <summary>
			/// Form for HtmlTemplate-based windows: shown content is docked into rootContainer.
			/// </summary>
			internal sealed class HtmlWindow : XtraEditors.DirectXFormBase, IWindow, IDisposable {
				private readonly XtraEditors.DirectXFormContainerControl rootContainer;
				public HtmlWindow(Html.HtmlTemplate htmlTemplate,Action<XtraEditors.DirectXFormBase> htmlFormSettings)
					: base(htmlTemplate) {
					rootContainer = new XtraEditors.DirectXFormContainerControl();
					rootContainer.SuspendLayout();
					SuspendLayout();
					// Offset (1,31) with size DefaultSize minus 2 wide and 32 high leaves a
					// one-pixel margin left, right and bottom below a 31-pixel top strip.
					rootContainer.Location = new System.Drawing.Point(1, 31);
					rootContainer.Name = "rootContainer";
					rootContainer.Size = new System.Drawing.Size(DefaultSize.Width - 2, DefaultSize.Height - 32);
					rootContainer.TabIndex = 1;
					AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
					AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
					Controls.Add(rootContainer);
					MinimizeBox = false;
					MaximizeBox = false;
					// The settings callback runs before layout resumes, so it can still change
					// size and controls.
					if(htmlFormSettings != null) htmlFormSettings(this);
					rootContainer.ResumeLayout(false);
					ResumeLayout(false);
				}
				Control content;
				/// <summary>
				/// Before any Show, the empty rootContainer serves as content.
				/// </summary>
				Control IWindow.Content { get { return content ?? rootContainer; } }
				void IWindow.Show(IWin32Window owner, Control content) {
					this.content = content;
					content.Dock = DockStyle.Fill;
					rootContainer.Controls.Add(content);
					Show(owner);
				}
				DialogResult IWindow.ShowDialog(IWin32Window owner, Control content) {
					this.content = content;
					content.Dock = DockStyle.Fill;
					rootContainer.Controls.Add(content);
					return ShowDialog(owner);
				}
				string IWindow.Title { get { return Text; } set { Text = value; } }
				/// <summary>
				/// Only re-shows a hidden form; WindowState is left as it is.
				/// </summary>
				void IWindow.Restore() {
					if(!Visible) Show();
				}
				FormWindowState IWindow.WindowState { get { return WindowState; } set { WindowState = value; } }
				FormStartPosition IWindow.StartPosition { get { return StartPosition; } set { StartPosition = value; } }
				void IWindow.Activate() { base.Activate(); }
				void IWindow.Hide() {
					base.Hide();
				}
				void IWindow.Close() { base.Close(); }
				event CancelEventHandler IWindow.Closing { add { base.Closing += value; } remove { base.Closing -= value; } }
				event EventHandler IWindow.Closed { add { base.Closed += value; } remove { base.Closed -= value; } }
			}
			IWindowFactory defaultWindowFactory = null;
			internal static readonly Lazy<IWindowFactory> XtraFormFactory = new Lazy<IWindowFactory>(() => new DefaultWindowFactory("CYMENEX.XtraEditors", "CYMENEX.XtraEditors.MVVM.Services.XtraFormFactory"));
			internal static readonly Lazy<IWindowFactory> FlyoutWindowFactory = new Lazy<IWindowFactory>(() => new DefaultWindowFactory("CYMENEX.XtraBars", "CYMENEX.XtraBars.MVVM.Services.FlyoutWindowFactory"));
			internal static readonly Lazy<IWindowFactory> RibbonWindowFactory = new Lazy<IWindowFactory>(() => new DefaultWindowFactory("CYMENEX.XtraBars", "CYMENEX.XtraBars.MVVM.Services.RibbonWindowFactory"));
			internal static IWindowFactory Default { get { return XtraFormFactory.Value; } }
			internal static IWindowFactory GetFactory(DefaultWindowServiceType type) {
				switch(type) {
					case DefaultWindowServiceType.XtraForm: return DefaultWindowFactory.XtraFormFactory.Value;
					case DefaultWindowServiceType.RibbonForm: return DefaultWindowFactory.RibbonWindowFactory.Value;
					case DefaultWindowServiceType.FlyoutForm: return DefaultWindowFactory.FlyoutWindowFactory.Value;
					default: return DefaultWindowFactory.Default;
				}
			}
			/// <summary>
			/// If the assembly or type cannot be resolved, or the instance is not an
			/// IWindowFactory, defaultWindowFactory stays null and Create returns a FakeWindow.
			/// </summary>
			private DefaultWindowFactory(string srAssembly, string srfactoryType) {
				Type factoryType;
				if(TryGetWindowFactoryType(srAssembly, srfactoryType, out factoryType))
					defaultWindowFactory = System.Activator.CreateInstance(factoryType) as IWindowFactory;
			}
			bool TryGetWindowFactoryType(string srAssembly, string srfactoryType, out Type windowFactoryType) {
				windowFactoryType = null;
				// An already loaded assembly is used first; loading is tried only when none is
				// found.
				System.Reflection.Assembly assembly = AssemblyHelper.GetLoadedAssembly(srAssembly) ?? AssemblyHelper.LoadDXAssembly(srAssembly);
				if(assembly != null)
					windowFactoryType = CYMENEX.Data.Internal.SafeTypeResolver.GetKnownType(assembly, srfactoryType, false, null);
				return windowFactoryType != null;
			}
			IWindow IWindowFactory.Create() {
				if(defaultWindowFactory == null) {
					IWindow result = (IWindow)new FakeWindow();
					return result;
				}
				return defaultWindowFactory.Create();
			}
			internal static IWindowFactory FromMethod(Func<IWindow> factoryMethod) {
				return new MethodWindowFactory(factoryMethod);
			}
			private sealed class MethodWindowFactory: IWindowFactory {
				private readonly Func<IWindow> factoryMethod;
				public MethodWindowFactory(Func<IWindow> factoryMethod) {
					this.factoryMethod = factoryMethod;
				}
				IWindow IWindowFactory.Create() {
					if(this.factoryMethod == null) {
						IWindow result = (IWindow)new FakeWindow();
						return result;
					}
					return this.factoryMethod();
				}
			}
			/// <summary>
			/// Window used when no factory is available: Show and ShowDialog display msg with Title
			/// as caption, the other members do nothing, and its events are never raised.
			/// </summary>
			sealed class FakeWindow: IWindow, IDisposable {
				const string msg = "Error creating window. Please provide your window service implementation";
				FormStartPosition startPosition;
				FormWindowState windowState;
				Control IWindow.Content { get { return null; } }
				public string Title { get; set; }
				void IWindow.Show(IWin32Window owner, Control content) {
					MessageBox.Show(owner, msg, Title);
				}
				DialogResult IWindow.ShowDialog(IWin32Window owner, Control content) {
					MessageBox.Show(owner, msg, Title);
					return DialogResult.None;
				}
				void IDisposable.Dispose() {}
				void IWindow.Close() { }
				void IWindow.Activate() { }
				void IWindow.Hide() { }
				void IWindow.Restore() { }
				event CancelEventHandler IWindow.Closing { add { } remove { } }
				event EventHandler IWindow.Closed { add { } remove { } }
				FormStartPosition IWindow.StartPosition { get { return startPosition; } set { startPosition = value; } }
				FormWindowState IWindow.WindowState { get { return windowState; } set { windowState = value; } }
			}
			/// <summary>
			/// Adapts a view that is itself a Form, re-raising FormClosing and FormClosed as
			/// Closing and Closed with this wrapper as sender, so Window_Closing and Window_Closed
			/// can cast the sender to IWindow.
			/// </summary>
			internal sealed class ContentWindow: IWindow, System.IDisposable {
				private readonly Form content;
				public ContentWindow(Form content) {
					this.content = content;
					this.content.FormClosing += Content_FormClosing;
					this.content.FormClosed += Content_FormClosed;
				}
				/// <summary>
				/// Disposing the wrapper unhooks it and disposes the wrapped form.
				/// </summary>
				void IDisposable.Dispose() {
					this.content.FormClosing -= Content_FormClosing;
					this.content.FormClosed -= Content_FormClosed;
					this.content.Dispose();
				}
				public event CancelEventHandler Closing;
				public event EventHandler Closed;
				void Content_FormClosing(object sender, FormClosingEventArgs e) {
					if(Closing != null) Closing(this, e);
				}
				void Content_FormClosed(object sender, FormClosedEventArgs e) {
					if(Closed != null) Closed(this, e);
				}
				Control IWindow.Content { get { return content; } }
				FormWindowState IWindow.WindowState { get { return content.WindowState; } set { content.WindowState = value; } }
				FormStartPosition IWindow.StartPosition { get { return content.StartPosition; } set { content.StartPosition = value; } }
				string IWindow.Title { get { return content.Text; } set { content.Text = value; } }
				void IWindow.Activate() { content.Activate(); }
				void IWindow.Close() { content.Close(); }
				void IWindow.Hide() { content.Hide(); }
				void IWindow.Restore() { content.Show(); }
				/// <summary>
				/// The content argument is ignored because the wrapped form is the content.
				/// </summary>
				void IWindow.Show(IWin32Window owner, Control content) { this.content.Show(owner); }
				DialogResult IWindow.ShowDialog(IWin32Window owner, Control content) { return this.content.ShowDialog(owner); }
			}
		}
		/// <summary>
		/// Modeless is the default value, since it is the first member.
		/// </summary>
		public enum WindowShowMode {
			Modeless,
			Modal
		}
	}
}
