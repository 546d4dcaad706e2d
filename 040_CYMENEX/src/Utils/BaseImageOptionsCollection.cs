/*
 * Keeps a set of image options keyed by unique names and turns each item's change notifications
 * into collection-level events. Subclasses supply the item type through
 * CreateImageOptionsInstance. CreateImageOptions checks the name, builds the item, subscribes to
 * its Changing and Changed events and stores it. While an update is open (a BeginUpdate not yet
 * matched by EndUpdate), item notifications are dropped, and the closing EndUpdate raises a single
 * Changed instead. Assign, Reset and Dispose act on every stored item, and Dispose also detaches
 * outside handlers before destroying the items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.Utils {
	/// <summary>
	/// The attached converter shows the collection as expandable in a property grid, one row per
	/// public property of the derived type.
	/// </summary>
	[TypeConverter(typeof(ImageOptionsCollectionConverter))]
	public abstract class BaseImageOptionsCollection<TImageOptions> :
		IEnumerable,
		IEnumerable<TImageOptions>,
		IImageOptionsCollection,
		IDisposable where TImageOptions : ImageOptions {
		/// <summary>
		/// Items by name. CreateImageOptions rejects empty and duplicate names before adding, while
		/// the Options property hands this dictionary directly to derived and internal code.
		/// </summary>
		readonly Dictionary<string, TImageOptions> options;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; any non-zero value suppresses item notifications and
		/// Changed.
		/// </summary>
		int lockUpdate;
		bool isDisposed;
		public BaseImageOptionsCollection() {
			options = new Dictionary<string, TImageOptions>();
		}
		/// <summary>
		/// Returns null rather than throwing when no item has that name; a null name makes the
		/// dictionary lookup throw ArgumentNullException.
		/// </summary>
		public TImageOptions this[string optionsName] => options.TryGetValue(optionsName, out TImageOptions value) ? value : null;
		[Browsable(false)]
		public bool IsDisposed => isDisposed;
		public virtual void BeginUpdate() {
			lockUpdate++;
		}
		/// <summary>
		/// Closes an update without raising Changed, so changes made during it go unreported.
		/// </summary>
		public virtual void CancelUpdate() {
			lockUpdate--;
		}
		/// <summary>
		/// Only the call that brings the depth back to zero raises Changed. With nested updates at
		/// depth 2, the first EndUpdate drops it to 1 and stays silent.
		/// </summary>
		public virtual void EndUpdate() {
			if(--lockUpdate == 0)
				OnChanged();
		}
		protected bool IsLockUpdate => lockUpdate != 0;
		/// <summary>
		/// Copies settings only for names already in this collection; names found only in source
		/// are ignored, and no items are added or removed. The surrounding update turns all item
		/// changes into one Changed at the end.
		/// </summary>
		public void Assign(BaseImageOptionsCollection<TImageOptions> source) {
			if(source == null)
				return;
			BeginUpdate();
			try {
				foreach(var key in Options.Keys) {
					var sourceOptions = source[key];
					if(sourceOptions != null) {
						options[key].Assign(sourceOptions);
					}
				}
			}
			finally {
				EndUpdate();
			}
		}
		/// <summary>
		/// False for an empty collection, since Any finds no item.
		/// </summary>
		public virtual bool ShouldSerialize() => options.Values.Any(x => x.ShouldSerialize());
		/// <summary>
		/// Resets every item inside one update, so subscribers get a single Changed instead of one
		/// per item.
		/// </summary>
		public virtual void Reset() {
			BeginUpdate();
			try {
				options.Values.ForEach(x => x.Reset());
			}
			finally {
				EndUpdate();
			}
		}
		/// <summary>
		/// Throws ArgumentException for an empty or duplicate name before the subclass factory
		/// runs, so no item is created for a rejected name.
		/// </summary>
		internal protected TImageOptions CreateImageOptions(string name) {
			ValidateName(name);
			var result = CreateImageOptionsInstance(name);
			InitializeImageOptions(result, name);
			return result;
		}
		/// <summary>
		/// An override that skips SubscribeEvents leaves the item's changes out of ItemChanging,
		/// ItemChanged and Changed.
		/// </summary>
		protected virtual void InitializeImageOptions(TImageOptions imageOptions, string name) {
			SubscribeEvents(imageOptions);
			options[name] = imageOptions;
		}
		protected abstract TImageOptions CreateImageOptionsInstance(string name);
		protected internal abstract TImageOptions DefaultOptions { get; }
		protected virtual bool AllowDisableSvgImageSizeProperty => true;
		/// <summary>
		/// Unsubscribes and disposes each item before emptying the dictionary.
		/// </summary>
		protected void DestroyOptions() {
			options.Values.ForEach(x => DestroyOptionsInstance(x));
			options.Clear();
		}
		protected virtual void DestroyOptionsInstance(TImageOptions options) {
			if(options != null) {
				UnsubscribeEvents(options);
				options.Dispose();
			}
		}
		void ValidateName(string name) {
			if(string.IsNullOrEmpty(name) || options.ContainsKey(name)) {
				throw new ArgumentException(null, nameof(name));
			}
		}
		protected virtual void SubscribeEvents(TImageOptions options) {
			options.Changing += OnImageOptionsChanging;
			options.Changed += OnImageOptionsChanged;
		}
		protected virtual void UnsubscribeEvents(TImageOptions options) {
			options.Changing -= OnImageOptionsChanging;
			options.Changed -= OnImageOptionsChanged;
		}
		/// <summary>
		/// Both handlers cast sender to TImageOptions; they are attached only by SubscribeEvents,
		/// which receives items of this collection's type.
		/// </summary>
		void OnImageOptionsChanging(object sender, ImageOptionsChangingEventArgs e) {
			if(IsLockUpdate)
				return;
			OnItemChanging(new ImageOptionsCollectionItemChangingEventArgs((TImageOptions)sender, e.PropertyName));
		}
		void OnImageOptionsChanged(object sender, ImageOptionsChangedEventArgs e) {
			if(IsLockUpdate)
				return;
			OnItemChanged(new ImageOptionsCollectionItemChangedEventArgs((TImageOptions)sender, e.PropertyName));
		}
		[Browsable(false)]
		public event EventHandler Changed;
		protected virtual void OnChanged() {
			if(IsLockUpdate)
				return;
			Changed?.Invoke(this, EventArgs.Empty);
		}
		[Browsable(false)]
		public event ImageOptionsCollectionItemChangingEventHandler ItemChanging;
		protected virtual void OnItemChanging(ImageOptionsCollectionItemChangingEventArgs e) {
			ItemChanging?.Invoke(this, e);
		}
		[Browsable(false)]
		public event ImageOptionsCollectionItemChangedEventHandler ItemChanged;
		/// <summary>
		/// An item change also raises the collection-wide Changed, after the item-specific event.
		/// </summary>
		protected virtual void OnItemChanged(ImageOptionsCollectionItemChangedEventArgs e) {
			ItemChanged?.Invoke(this, e);
			OnChanged();
		}
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		IEnumerator<TImageOptions> IEnumerable<TImageOptions>.GetEnumerator() => GetEnumerator();
		IEnumerator<TImageOptions> GetEnumerator() => (IEnumerator<TImageOptions>)options.Values.GetEnumerator();
		ImageOptions IImageOptionsCollection.DefaultOptions => DefaultOptions;
		bool IImageOptionsCollection.AllowDisableSvgImageSizeProperty => AllowDisableSvgImageSizeProperty;
		protected internal Dictionary<string, TImageOptions> Options => options;
		/// <summary>
		/// Handlers are cleared first, so no outside subscriber is called while the items are
		/// destroyed; IsDisposed becomes true only afterwards.
		/// </summary>
		public virtual void Dispose() {
			Changed = null;
			ItemChanged = null;
			ItemChanging = null;
			DestroyOptions();
			isDisposed = true;
		}
		public override string ToString() => string.Empty;
	}
	/// <summary>
	/// Collection whose items are plain ImageOptions instances; derived classes still provide
	/// DefaultOptions.
	/// </summary>
	public abstract class BaseImageOptionsCollection :
		BaseImageOptionsCollection<ImageOptions> {
		public BaseImageOptionsCollection() {
		}
		protected override ImageOptions CreateImageOptionsInstance(string name) {
			return new ImageOptions();
		}
	}
	/// <summary>
	/// Collection whose items take their images from an image list owner; every created item gets
	/// the owner passed here.
	/// </summary>
	public abstract class BaseImageListImageOptionsCollection :
		BaseImageOptionsCollection<ImageListImageOptions> {
		readonly IImageListOwner owner;
		public BaseImageListImageOptionsCollection(IImageListOwner owner) {
			Guard.ArgumentNotNull(owner, "@owner");
			this.owner = owner;
		}
		protected override ImageListImageOptions CreateImageOptionsInstance(string name) {
			return new ImageListImageOptions(owner);
		}
		protected internal IImageListOwner Owner => owner;
	}
	/// <summary>
	/// Item options whose image collection is the owner's Images, read on each call rather than
	/// captured at construction.
	/// </summary>
	public class ImageListImageOptions : ImageCollectionImageOptions {
		readonly IImageListOwner owner;
		public ImageListImageOptions(IImageListOwner owner) {
			Guard.ArgumentNotNull(owner, "@owner");
			this.owner = owner;
		}
		protected override object GetImageCollection() {
			return owner.Images;
		}
	}
}
