/*
 * Stores HTML templates as a collection that also takes part in data binding and design-time
 * siting. Every insert, remove, replace and clear goes through the overridden Collection hooks.
 * These keep item property-change subscriptions in step, add items to or remove them from the
 * site's container, and raise Changed and ListChanged. A property change on an item raises Changed
 * and, in design mode, notifies the component change service. Sorting, searching, indexes and
 * AddNew throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.Utils.Html {
	[DXToolboxItem(true)]
	[ToolboxTabName("DX.24.1: Components")]
	[ToolboxBitmap(typeof(CYMENEX.Utils.ToolBoxIcons.ToolboxIconsRootNS), "HtmlTemplateCollection.bmp")]
	[Description("The external storage for HTML & CSS templates. Add this component to create web-inspired templates at design time and pass these templates to other WinForms control and painters.")]
	[Designer("CYMENEX.Utils.Design.HtmlTemplateCollectionDesigner, CYMENEX.Design, Culture=neutral", typeof(IDesigner))]
	[TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
	[DesignerSerializer("CYMENEX.Utils.Design.HtmlTemplateCollectionCodeDomSerializer, CYMENEX.Design, Culture=neutral", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=4.0.0.0, Culture=neutral")]
	public class HtmlTemplateCollection : System.Collections.ObjectModel.Collection<HtmlTemplate>, IBindingList, IComponent { 
		/// <summary>
		/// Created on first use by the Events property.
		/// </summary>
		EventHandlerList events;
		ISite site;
		private static readonly object eventDisposed = new object();
		static readonly object changed = new object();
		static readonly object listChanged = new object();
		/// <summary>
		/// Index of the item last found by OnChildPropertyChanged, kept to avoid searching again
		/// for repeated edits.
		/// </summary>
		private int lastChangeIndexCore = -1;
		public HtmlTemplateCollection() {
			Initialize();
		}
		/// <summary>
		/// Collection&lt;T&gt; wraps the given list rather than copying it; existing items are only
		/// subscribed, not added to a container, because InsertItem is not called for them.
		/// </summary>
		public HtmlTemplateCollection(IList<HtmlTemplate> list) : base(list) {
			Initialize();
		}
		private void Initialize() {
			foreach(HtmlTemplate t in Items)
				SubscribeOnPropertyChanged(t);
		}
		[Browsable(false)]
		public IList<HtmlTemplate> Items { get { return this; } }
		[Browsable(false)]
		public int Count { get { return base.Count; } }
		/// <summary>
		/// Template and styles are set before Add, so InsertItem and the events it raises already
		/// see a filled item.
		/// </summary>
		public virtual HtmlTemplate AddTemplate(string template = null, string styles = null) { 
			HtmlTemplate result = CreateTemplate();
			result.Template = template;
			result.Styles = styles;
			Add(result);
			return result;
		}
		/// <summary>
		/// Each template goes through Add, so n templates raise n Changed and n ItemAdded
		/// notifications.
		/// </summary>
		public void AddRange(HtmlTemplate[] templates) { 
			foreach(HtmlTemplate template in templates)
				Add(template);
		}
		protected virtual HtmlTemplate CreateTemplate() { 
			return new HtmlTemplate();
		}
		protected EventHandlerList Events {
			get {
				if(events == null) events = new EventHandlerList();
				return events;
			}
		}
		public void Dispose() {
			Dispose(true);
		}
		/// <summary>
		/// Disposes and removes every item, then takes this collection out of its container, then
		/// raises Disposed, all under a lock on this collection.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if(disposing) {
				lock(this) {
					ClearItemsAdnDispose();
					if(site != null && site.Container != null) site.Container.Remove(this);
					if(Events != null) {
						EventHandler handler = (EventHandler)Events[eventDisposed];
						if(handler != null) handler(this, EventArgs.Empty);
					}
				}
			}
		}
		#region IBindingList impl
		/// <summary>
		/// New items cannot be made through binding, which matches AddNew throwing.
		/// </summary>
		bool IBindingList.AllowNew { get { return false; } }
		bool IBindingList.AllowEdit { get { return true; } }
		bool IBindingList.AllowRemove { get { return true; } }
		bool IBindingList.SupportsChangeNotification { get { return true; } }
		bool IBindingList.SupportsSearching { get { return false; } }
		bool IBindingList.SupportsSorting { get { return false; } }
		bool IBindingList.IsSorted { get { return false; } }
		PropertyDescriptor IBindingList.SortProperty { get { return null; } }
		ListSortDirection IBindingList.SortDirection { get { return ListSortDirection.Ascending; } }
		public event EventHandler Changed {
			add { Events.AddHandler(changed, value); }
			remove { Events.RemoveHandler(changed, value); }
		}
		event ListChangedEventHandler IBindingList.ListChanged {
			add { Events.AddHandler(listChanged, value); }
			remove { Events.RemoveHandler(listChanged, value); }
		}
		/// <summary>
		/// A Reset with index -1 tells bound consumers to reread the whole list.
		/// </summary>
		public void ResetBindings() {
			RaiseListChanged(ListChangedType.Reset, -1);
		}
		public HtmlTemplateCollection Clone() {
			HtmlTemplateCollection newItems = new HtmlTemplateCollection();
			if(Count == 0) 
				return newItems;
			foreach(HtmlTemplate item in this)
				newItems.Add(new HtmlTemplate(item));
			return newItems;
		}
		private void RaiseChanged() {
			EventHandler handler = Events[changed] as EventHandler;
			if(handler != null) handler(this, EventArgs.Empty);
		}
		private void RaiseListChanged(ListChangedType type, int index) {
			ListChangedEventHandler handler = Events[listChanged] as ListChangedEventHandler;
			if(handler != null) handler(this, new ListChangedEventArgs(type, index));
		}
		/// <summary>
		/// Items are removed from the container and disposed before ClearItems unsubscribes them
		/// and raises Reset.
		/// </summary>
		protected void ClearItemsAdnDispose() {
			foreach(HtmlTemplate item in Items) {
				RemoveFromContainer(item);
				item.Dispose();
			}
			ClearItems();
		}
		/// <summary>
		/// Unsubscribing must happen before base.ClearItems, because the items are no longer
		/// reachable afterwards.
		/// </summary>
		protected override void ClearItems() {
			foreach(HtmlTemplate t in Items)
				UnsubscribeOnPropertyChanged(t);
			base.ClearItems();
			RaiseChanged();
			RaiseListChanged(ListChangedType.Reset, -1);
		}
		protected override void InsertItem(int index, HtmlTemplate item) {
			// The base insert runs first, so the index in ItemAdded already holds the item.
			base.InsertItem(index, item); 
			SubscribeOnPropertyChanged(item);
			AddToContainer(item);
			RaiseChanged();
			RaiseListChanged(ListChangedType.ItemAdded, index);
		}
		protected override void RemoveItem(int index) {
			// The item is read before base.RemoveItem, because afterwards the index refers to the
			// next item.
			HtmlTemplate item = this[index];
			UnsubscribeOnPropertyChanged(item);
			RemoveFromContainer(item);
			base.RemoveItem(index);
			RaiseChanged();
			RaiseListChanged(ListChangedType.ItemDeleted, index);
		}
		/// <summary>
		/// Only the subscriptions move from the old item to the new one; neither item is added to
		/// or removed from the container here.
		/// </summary>
		protected override void SetItem(int index, HtmlTemplate item) {
			UnsubscribeOnPropertyChanged(this[index]);
			base.SetItem(index, item);
			SubscribeOnPropertyChanged(item);
			RaiseChanged();
			RaiseListChanged(ListChangedType.ItemChanged, index);
		}
		void SubscribeOnPropertyChanged(HtmlTemplate item) {
			INotifyPropertyChanged pc = item as INotifyPropertyChanged;
			if(pc == null) 
				return;
			// Items that do not implement INotifyPropertyChanged are never subscribed, so edits to
			// them raise no Changed.
			pc.PropertyChanged += new PropertyChangedEventHandler(OnChildPropertyChanged);
		}
		void UnsubscribeOnPropertyChanged(HtmlTemplate item) {
			INotifyPropertyChanged pc = item as INotifyPropertyChanged;
			if(pc == null) 
				return;
			// A new delegate with the same target and method compares equal, so this removes the
			// handler added in SubscribeOnPropertyChanged.
			pc.PropertyChanged -= new PropertyChangedEventHandler(OnChildPropertyChanged);
		}
		void OnChildPropertyChanged(object sender, PropertyChangedEventArgs e) {
			HtmlTemplate item = sender as HtmlTemplate;
			// Without a template sender or a property name, only Changed is raised and no
			// design-time notification is sent.
			if(item == null || e == null || string.IsNullOrEmpty(e.PropertyName)) {
				RaiseChanged();
				return;
			}
			int index = lastChangeIndexCore;
			// For example, when the item at index 3 is edited twice, the first call runs IndexOf
			// and stores 3; the second finds this[3] equal to the item and skips the search.
			if(index < 0 || index >= Count || !this[index].Equals(item)) {
				index = IndexOf(item);
				lastChangeIndexCore = index;
			}
			// A sender no longer in the collection is unsubscribed, but Changed is still raised
			// for this event.
			if(index == -1) {
				UnsubscribeOnPropertyChanged(item);
			}
			FireChanged(item);
			RaiseChanged();
		}
		object IBindingList.AddNew() {
			throw new NotSupportedException();
		}
		void IBindingList.AddIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}
		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) {
			throw new NotSupportedException();
		}
		int IBindingList.Find(PropertyDescriptor property, object key) {
			throw new NotSupportedException();
		}
		void IBindingList.RemoveIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}
		void IBindingList.RemoveSort() {
			throw new NotSupportedException();
		}
		#endregion IBindingList impl
		void AddToContainer(HtmlTemplate template) {
			// Acts only when this collection is sited and the template is not yet sited in any
			// container.
			if(Container == null || template.Site != null) 
				return;
			try {
				Container.Add(template);
				// If the container sited the template, the designer is told it is changing, its
				// new-component initialization runs, and the change is reported; exceptions are
				// swallowed, so the template stays in the collection even if siting fails.
				if (template.Site != null) {
					FireChanging(template);
					((GetService(typeof(IDesignerHost)) as IDesignerHost)?.GetDesigner((IComponent)template) as IComponentInitializer)?.InitializeNewComponent(null);
					FireChanged(template);
				}
			} 
			catch { }
		}
		/// <summary>
		/// This only acts on sited templates, so templates with no site are left as they are.
		/// </summary>
		void RemoveFromContainer(HtmlTemplate template) {
			if(Container == null || template.Site == null) return;
			// Exceptions from the container are ignored, so removing an item from the collection
			// always goes ahead.
			try { Container.Remove(template); } catch { }
		}
		/// <summary>
		/// Clears, adds one fresh template per source item, and then copies the source items by
		/// index; for a three-item source this raises one Reset, then three ItemAdded, then each
		/// Assign's own property notifications.
		/// </summary>
		public virtual void Assign(HtmlTemplateCollection collection) {
			Clear();
			for(int n = 0; n < collection.Count; n++) Add(CreateTemplate());
			for(int n = 0; n < Count; n++) this[n].Assign((HtmlTemplate)collection[n]);
		}
		#region IComponent Members
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public event EventHandler Disposed { add { Events.AddHandler(eventDisposed, value); } remove { Events.RemoveHandler(eventDisposed, value); } }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISite Site { get { return site; } set { site = value; } }
		#endregion
		#region IContainer support
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IContainer Container { get { return Site != null ? Site.Container : null; } }
		#endregion
		protected virtual object GetService(Type service) {
			return Site != null ? Site.GetService(service) : null;
		}
		#region IDesignerHostSupport
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool DesignMode { 
			get {
				// An unsited collection is never in design mode, so FireChanged and FireChanging
				// do nothing for it.
				return Site != null && Site.DesignMode;
			}
		}
		void FireChanged(object component) {
			if(!DesignMode) return;
			(GetService(typeof(IComponentChangeService)) as IComponentChangeService)?.OnComponentChanged(component, null, null, null);
		}
		void FireChanging(object component) {
			if(!DesignMode) return;
			(GetService(typeof(IComponentChangeService)) as IComponentChangeService)?.OnComponentChanging(component, null);
		}
		#endregion
	}
}
