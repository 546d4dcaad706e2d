/*
 * Design-time helpers for editing component properties. ObjectPickerControl is a borderless panel
 * with a list box for drop-down editing: selecting a row updates the edit value, and a mouse-up or
 * Enter closes the drop-down through the editor's edSvc, while Escape first restores the original
 * value. DesignerServiceWrapper registers a service with a designer host and counts references, so
 * repeated installs share one instance and only the last release removes it. UndoEngineHelper
 * turns an undo engine off for the span of a using block. EditorContextHelper acts as the context
 * and editor service a UITypeEditor needs, runs such editors, and wraps property sets in designer
 * transactions with change notifications.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Design {
	/// <summary>
	/// Kept off the toolbox; derived pickers fill the list and may override drawing and sizing.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class ObjectPickerControl : Panel {
		protected ListBox listBox;
		/// <summary>
		/// fEditValue tracks the current choice; originalValue keeps the value passed in so Escape
		/// can bring it back.
		/// </summary>
		protected object fEditValue, originalValue;
		protected ObjectPickerEditor mainEditor;

		protected ObjectPickerControl(ObjectPickerEditor editor, object editValue) {
			this.mainEditor = editor;
			this.originalValue = this.fEditValue = editValue;
			this.BorderStyle = BorderStyle.None;
			this.listBox = new ListBox();
			this.listBox.Dock = DockStyle.Fill;
			this.listBox.BorderStyle = BorderStyle.None;
			// A click changes the selection first and then, on mouse-up, closes the drop-down, so
			// the clicked row becomes the result.
			this.listBox.MouseUp += new MouseEventHandler(lbMouseUp);
			this.listBox.SelectedIndexChanged += new EventHandler(lbSelectedIndexChanged);
			this.Controls.Add(this.listBox);
			// This virtual property is read while the derived constructor has not yet run, so an
			// override should not rely on derived fields.
			if(SupportCustomDrawItem) {
				// In fixed owner-draw mode every row shares ItemHeight and DrawItem is raised once
				// per visible row.
				this.listBox.DrawMode = DrawMode.OwnerDrawFixed;
				this.listBox.DrawItem += new DrawItemEventHandler(lbDrawItem);
			}
		}
		/// <summary>
		/// The order matters: background first, then the derived content, then the focus rectangle
		/// on top so it stays visible.
		/// </summary>
		void lbDrawItem(object sender, DrawItemEventArgs e) {
			e.DrawBackground();
			CustomDrawItem(e);
			e.DrawFocusRectangle();
		}
		protected virtual void CustomDrawItem(System.Windows.Forms.DrawItemEventArgs e) {
		}
		protected static void DrawImageItemText(DrawItemEventArgs e, string itemText, Size imageSize) {
			DrawImageItemText(e, itemText, imageSize, false);
		}
		/// <summary>
		/// The text starts five pixels to the right of the image. For example, with bounds X=0,
		/// width 200 and a 16-pixel image, the text occupies x=21 with width 179. The text is
		/// centred vertically, and noWrap keeps it to one line, ending in an ellipsis if it is too
		/// long.
		/// </summary>
		protected static void DrawImageItemText(DrawItemEventArgs e, string itemText, Size imageSize, bool noWrap) {
			Rectangle textRect = new Rectangle(e.Bounds.X + imageSize.Width + 5, e.Bounds.Y, e.Bounds.Width - imageSize.Width - 5, e.Bounds.Height);
			using(StringFormat format = new StringFormat()) {
				format.LineAlignment = StringAlignment.Center;
				if(noWrap) {
					format.FormatFlags |= StringFormatFlags.NoWrap;
					format.Trimming = StringTrimming.EllipsisCharacter;
				}
				// e.ForeColor follows the row's selected state, so highlighted rows get the
				// matching text colour.
				using(Brush realForeBrush = new SolidBrush(e.ForeColor)) {
					e.Graphics.DrawString(itemText, e.Font, realForeBrush, textRect, format);
				}
			}
		}
		/// <summary>
		/// The image is placed at the row's top-left corner, moved one pixel right and down, at the
		/// given size; ImageCollection resolves the index against the given collection.
		/// </summary>
		protected static void DrawImageItemImage(DrawItemEventArgs e, object imageCollection, int imageIndex, Size imageSize) {
			using(GraphicsCache cache = new GraphicsCache(e.Graphics)) {
				Rectangle itemRect = new Rectangle(e.Bounds.Location, imageSize);
				itemRect.Offset(1, 1);
				ImageCollection.DrawImageListImage(cache, imageCollection, imageIndex, itemRect);
			}
		}
		protected static void DrawImageItemImage(DrawItemEventArgs e, Image image, Size imageSize) {
			using(GraphicsCache cache = new GraphicsCache(e.Graphics)) {
				Rectangle itemRect = new Rectangle(e.Bounds.Location, imageSize);
				itemRect.Offset(1, 1);
				cache.Paint.DrawImage(cache.Graphics, image, itemRect);
			}
		}
		/// <summary>
		/// By default the picker is seven rows high.
		/// </summary>
		protected virtual int DefaultVisibleItemsCount {
			get { return 7; }
		}
		protected virtual int DefaultVisibleWidth {
			// Zero requests no particular width; derived pickers override this to ask for one.
			get { return 0; }
		}
		/// <summary>
		/// Call this after ItemHeight is final; for example, 18-pixel rows times 7 give a height of
		/// 126.
		/// </summary>
		public virtual void Initialize() {
			this.Size = new Size(DefaultVisibleWidth, this.listBox.ItemHeight * DefaultVisibleItemsCount);
		}
		protected virtual bool SupportCustomDrawItem { get { return false; } }
		public object EditValue {
			get { return fEditValue; }
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			// Focus is passed on to the list box so arrow keys work as soon as the picker is
			// shown.
			this.listBox.Focus();
		}
		/// <summary>
		/// Enter keeps the current choice and Escape restores the original one. Both close the
		/// drop-down and return true to mark the key handled, and other keys go to the base class.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
			if(keyData == Keys.Return) {
				mainEditor.edSvc.CloseDropDown();
				return true;
			}
			if(keyData == Keys.Escape) {
				this.fEditValue = originalValue;
				mainEditor.edSvc.CloseDropDown();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
		void lbSelectedIndexChanged(object sender, EventArgs e) {
			// The selected list item itself becomes the value, or null when nothing is selected.
			this.fEditValue = listBox.SelectedItem;
		}
		void lbMouseUp(object sender, MouseEventArgs e) {
			mainEditor.edSvc.CloseDropDown();
		}
	}
	/// <summary>
	/// Base for a shared designer service. The static methods look the service up by type in the
	/// host, and each install or uninstall moves a reference count. The instance's virtual hooks
	/// run only when the first install registers it and when the count drops to zero.
	/// </summary>
	public abstract class DesignerServiceWrapper {
		Type serviceTypeCore;
		int refCount;
		IDesignerHost hostCore;
		/// <summary>
		/// If the host already holds a wrapper for this type, its count goes up. Otherwise the
		/// factory result is added to the host and installed, which sets the count to 1. A null
		/// host, or a factory result that is not a wrapper, leaves the host unchanged.
		/// </summary>
		public static void InstallService(IDesignerHost host, Type serviceType, DesignerServiceWrapperCreator createMethod) {
			if(host == null)
				return;
			DesignerServiceWrapper wrapper = host.GetService(serviceType) as DesignerServiceWrapper;
			if(wrapper != null) {
				wrapper.AddRef();
			}
			else {
				wrapper = createMethod() as DesignerServiceWrapper;
				if(wrapper != null) {
					host.AddService(serviceType, wrapper);
					// The service is added to the host before InstallServiceCore runs, so the core
					// step can already find it there.
					wrapper.InstallService(serviceType, host);
				}
			}
		}
		public static void UnInstallService(IDesignerHost host, Type serviceType) {
			if(host == null)
				return;
			DesignerServiceWrapper service = host.GetService(serviceType) as DesignerServiceWrapper;
			if(service != null) {
				service.Release();
			}
		}
		/// <summary>
		/// Example: after two installs the count is 2. The first Release leaves 1 and returns; the
		/// second reaches 0, removes the service from the host, runs the uninstall hook and clears
		/// the host.
		/// </summary>
		protected internal void Release() {
			refCount--;
			if(refCount >= 1) return;
			if(hostCore != null) {
				hostCore.RemoveService(serviceTypeCore);
				UnInstallService();
			}
			hostCore = null;
		}
		protected internal void AddRef() {
			refCount++;
		}
		protected abstract void UnInstallService();
		public IDesignerHost Host { get { return hostCore; } }
		/// <summary>
		/// Type, host and count are set before the core step, so if InstallServiceCore throws, the
		/// exception is discarded and the wrapper stays registered with a count of 1.
		/// </summary>
		protected void InstallService(Type serviceType, IDesignerHost host) {
			serviceTypeCore = serviceType;
			hostCore = host;
			AddRef();
			try {
				InstallServiceCore();
			}
			catch {
			}
		}
		protected abstract void InstallServiceCore();
	}
	/// <summary>
	/// Meant for a using block: the constructor saves the engine's Enabled state and turns it off,
	/// and Dispose puts back the saved state rather than forcing true, so nested helpers leave an
	/// outer disabled state as it was.
	/// </summary>
	public class UndoEngineHelper : IDisposable {
		public UndoEngineHelper(IComponent view) {
			UndoEngine = GetUndoEngine(view);
			DisableUndoEngine();
		}
		IUndoEngine UndoEngine;
		bool undoEngineSaveState;
		public static IUndoEngine GetUndoEngine(IComponent component) {
			if(component == null) return null;
			// The component's designer is the object cast here; a component with no designer of
			// that type gives null, and every later step then does nothing.
			return EditorContextHelper.GetDesigner(component) as IUndoEngine;
		}
		public void Dispose() {
			EnableUndoEngine();
			// With the engine cleared, a second Dispose does nothing.
			UndoEngine = null;
		}
		protected void DisableUndoEngine() {
			if(UndoEngine == null) return;
			undoEngineSaveState = UndoEngine.Enabled;
			UndoEngine.Enabled = false;
		}
		protected void EnableUndoEngine() {
			if(UndoEngine == null) return;
			UndoEngine.Enabled = undoEngineSaveState;
		}
	}
	public class EditorContextHelper : System.Windows.Forms.Design.IWindowsFormsEditorService, System.ComponentModel.ITypeDescriptorContext, System.IServiceProvider {
		readonly Func<IDesigner, Form, bool> editViaModalDesigner;

		/// <summary>
		/// objectToChange defaults to the designer's component. When no property is given, the
		/// component's default property is used only if its type is a collection; otherwise no
		/// target property is set.
		/// </summary>
		public EditorContextHelper(IDesigner designer, PropertyDescriptor prop, object objectToChange = null, Func<IDesigner, Form, bool> editViaModalDesigner = null) {
			this.editViaModalDesigner = editViaModalDesigner;
			this.objectToChange = objectToChange ?? designer.Component;
			this.designerCore = designer;
			this.targetProperty = prop;
			if(prop == null) {
				prop = TypeDescriptor.GetDefaultProperty(designer.Component);
				if(prop != null && typeof(System.Collections.ICollection).IsAssignableFrom(prop.PropertyType)) {
					this.targetProperty = prop;
				}
			}
		}
		/// <summary>
		/// The host's designer is preferred; if there is none, a component implementing
		/// IDesignerProvider supplies its own. A component without a site gives null.
		/// </summary>
		public static object GetDesigner(IComponent component) {
			if(component != null && component.Site != null) {
				IDesignerHost host = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));
				IDesigner designer = null;
				if(host != null)
					designer = host.GetDesigner(component);
				if(designer != null)
					return designer;
				var provider = component as IDesignerProvider;
				if(provider != null) {
					return provider.GetDesigner();
				}
			}
			return null;
		}
		/// <summary>
		/// A designer that is a service provider answers alone, even with null; the component's
		/// site is asked only when the designer is not one.
		/// </summary>
		public static object GetServiceFromDesigner(IDesigner designer, IComponent component, Type serviceType) {
			if(designer == null)
				designer = GetDesigner(component) as IDesigner;
			IServiceProvider provider = designer as IServiceProvider;
			if(provider != null)
				return provider.GetService(serviceType);
			if(component != null && component.Site != null)
				return component.Site.GetService(serviceType);
			return null;
		}
		public static void SetPropertyValue(IDesigner designer, object component, string property, object value) {
			SetPropertyValue(designer, component, property, value, null);
		}
		public static void SetPropertyValue(IServiceProvider provider, object component, string property, object value) {
			SetPropertyValue(provider, component, property, value, null);
		}
		public static void SetPropertyValue(IDesigner designer, object component, string property, object value, object notifyComponent) {
			if(designer == null || designer.Component == null || designer.Component.Site == null)
				return;
			SetPropertyValue(designer.Component.Site, component, property, value, notifyComponent);
		}
		/// <summary>
		/// The set happens only if the provider offers both a host and a change service and the
		/// component has a property of that name; otherwise nothing happens. The order is changing,
		/// set, changed, then commit inside one named transaction. notifyComponent then gets an
		/// extra changed event with the same descriptor.
		/// </summary>
		public static void SetPropertyValue(IServiceProvider provider, object component, string property, object value, object notifyComponent) {
			if(provider == null)
				return;
			IDesignerHost host = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
			IComponentChangeService service = provider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			PropertyDescriptor prop = TypeDescriptor.GetProperties(component)[property];
			if(host != null && service != null && prop != null) {
				using(var transaction = CreateTransaction(host, String.Format("Set property '{0}'", property))) {
					service.OnComponentChanging(component, prop);
					prop.SetValue(component, value);
					service.OnComponentChanged(component, prop, null, null);
					transaction.Commit();
					if(notifyComponent != null) {
						service.OnComponentChanged(notifyComponent, prop, null, null);
					}
				}
			}
		}
		public static void FireChanged(IDesigner designer, object component) {
			if(designer == null || designer.Component == null || designer.Component.Site == null)
				return;
			FireChanged(designer.Component.Site, component);
		}
		/// <summary>
		/// With no member passed, the event reports a change to the component as a whole.
		/// </summary>
		public static void FireChanged(IServiceProvider provider, object component) {
			if(provider == null)
				return;
			IComponentChangeService service = provider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(service != null) {
				service.OnComponentChanged(component, null, null, null);
			}
		}
		/// <summary>
		/// Builds a context for the named property and runs that property's UITypeEditor through
		/// it.
		/// </summary>
		public static object EditValue(IDesigner designer, object objectToChange, string propName) {
			if(TryInvokeNetDesignPropertyEditor(designer, objectToChange, propName)) {
				return null;
			}
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(objectToChange)[propName];
			EditorContextHelper context = new EditorContextHelper(designer, descriptor, objectToChange);
			return EditValueCore(objectToChange, descriptor, context);
		}
		/// <summary>
		/// editViaModalDesigner takes over any dialog the editor opens; setting the force flag
		/// skips the first attempt and goes straight to the context.
		/// </summary>
		public static object EditValue(IDesigner designer, object objectToChange, string propName, Func<IDesigner, Form, bool> editViaModalDesigner, bool forceEditThrowContextHelper = false) {
			if(!forceEditThrowContextHelper) {
				if(TryInvokeNetDesignPropertyEditor(designer, objectToChange, propName)) {
					return null;
				}
			}
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(objectToChange)[propName];
			EditorContextHelper context = new EditorContextHelper(designer, descriptor, objectToChange, editViaModalDesigner);
			return EditValueCore(objectToChange, descriptor, context);
		}
		static bool TryInvokeNetDesignPropertyEditor(IDesigner designer, object objectToChange, string propName) {
			return false;
		}
		/// <summary>
		/// The property must supply a UITypeEditor. The context is passed both as descriptor
		/// context and as service provider. The result is compared to the old value by reference
		/// and written back only if it differs; a CheckoutException on the write is discarded and
		/// the result is still returned.
		/// </summary>
		static object EditValueCore(object objectToChange, PropertyDescriptor descriptor, EditorContextHelper context) {
			System.Drawing.Design.UITypeEditor editor = descriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor)) as System.Drawing.Design.UITypeEditor;
			object value = descriptor.GetValue(objectToChange);
			object result = editor.EditValue(context, context, value);
			if(result != value) {
				try {
					descriptor.SetValue(objectToChange, result);
				}
				catch(System.ComponentModel.Design.CheckoutException) {
				}
			}
			return result;
		}
		#region ITypeDescriptorContext Members
		/// <summary>
		/// Drop-down requests are ignored here, so only dialog-style editors take effect through
		/// this context.
		/// </summary>
		void IWindowsFormsEditorService.CloseDropDown() {
		}
		IContainer ITypeDescriptorContext.Container {
			// The container of the designer's component site, or null when any link in that chain
			// is missing.
			get { return designerCore != null && designerCore.Component != null && designerCore.Component.Site != null ? designerCore.Component.Site.Container : null; }
		}
		void ITypeDescriptorContext.OnComponentChanged() {
			IComponentChangeService service = ChangeService;
			if(service != null)
				service.OnComponentChanged(objectToChange, targetProperty, null, null);
		}
		/// <summary>
		/// Returns false only for the canceled checkout, which tells the editor to drop the change;
		/// other checkout errors are rethrown.
		/// </summary>
		bool ITypeDescriptorContext.OnComponentChanging() {
			try {
				IComponentChangeService service = ChangeService;
				if(service != null)
					service.OnComponentChanging(objectToChange, targetProperty);
			}
			catch(System.ComponentModel.Design.CheckoutException cex) {
				if(cex == System.ComponentModel.Design.CheckoutException.Canceled) {
					return false;
				}
				throw;
			}
			return true;
		}
		object ITypeDescriptorContext.Instance {
			get { return objectToChange; }
		}
		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor {
			get { return targetProperty; }
		}
		#endregion
		#region IWindowsFormsEditorService Members
		void IWindowsFormsEditorService.DropDownControl(Control control) {
		}
		/// <summary>
		/// A given delegate decides the outcome, with true mapped to OK and false to Cancel.
		/// Otherwise the dialog is shown through IUIService if available, and if not, modally with
		/// the component as owner when it is a window.
		/// </summary>
		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog) {
			if(this.editViaModalDesigner != null) {
				if(!this.editViaModalDesigner(this.designerCore, dialog))
					return DialogResult.Cancel;
				return DialogResult.OK;
			}
			System.Windows.Forms.Design.IUIService uiService = ((System.IServiceProvider)this).GetService(typeof(System.Windows.Forms.Design.IUIService)) as System.Windows.Forms.Design.IUIService;
			if(uiService != null) {
				return uiService.ShowDialog(dialog);
			}
			else {
				return dialog.ShowDialog(designerCore != null && designerCore.Component != null
					? designerCore.Component as IWin32Window : null);
			}
		}
		#endregion
		#region System.IServiceProvider Members
		/// <summary>
		/// This object answers for the descriptor context and editor service itself, so editors
		/// find it; other requests go to the designer's component site.
		/// </summary>
		object IServiceProvider.GetService(Type serviceType) {
			if(serviceType == typeof(System.ComponentModel.ITypeDescriptorContext) ||
				serviceType == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) {
				return this;
			}
			if(designerCore != null && designerCore.Component != null && designerCore.Component.Site != null)
				return designerCore.Component.Site.GetService(serviceType);
			return null;
		}
		#endregion
		/// <summary>
		/// The service is looked up once and cached; a null result is not cached, so later calls
		/// look it up again.
		/// </summary>
		IComponentChangeService ChangeService {
			get {
				if(changeService == null) {
					changeService = (IComponentChangeService)((IServiceProvider)this).GetService(typeof(IComponentChangeService));
				}
				return changeService;
			}
		}
		IComponentChangeService changeService;
		IDesigner designerCore;
		readonly object objectToChange;
		PropertyDescriptor targetProperty;
		/// <summary>
		/// A null host yields a wrapper around nothing whose Commit, Cancel and Dispose do nothing,
		/// so callers can always use it in a using block.
		/// </summary>
		public static IDesignerTransaction CreateTransaction(IDesignerHost host, string name) {
			return new DesignerTransactionWrapper(host != null ? host.CreateTransaction(name) : null);
		}
		public static IDesignerTransaction CreateTransaction(IDesignerHost host) {
			return new DesignerTransactionWrapper(host != null ? host.CreateTransaction() : null);
		}
		public interface IDesignerTransaction : IDisposable {
			void Commit();
			void Cancel();
		}
		sealed class DesignerTransactionWrapper : IDesignerTransaction {
			readonly DesignerTransaction transaction;
			public DesignerTransactionWrapper(DesignerTransaction transaction) {
				this.transaction = transaction;
			}
			void IDesignerTransaction.Cancel() {
				if(this.transaction != null)
					this.transaction.Cancel();
			}
			void IDesignerTransaction.Commit() {
				if(this.transaction != null)
					this.transaction.Commit();
			}
			void IDisposable.Dispose() {
				if(this.transaction != null)
					((IDisposable)this.transaction).Dispose();
			}
		}
	}
}
