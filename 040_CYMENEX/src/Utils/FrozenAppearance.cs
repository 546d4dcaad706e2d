/*
 * An AppearanceObject with no owner or parent whose change notifications are all silenced. Event
 * accessors discard handlers, OnChanged and OnPaintChanged do nothing, and the options object
 * raises nothing. OnSizeChanged still clears the cache. Constructors fill the values inside an
 * update block closed with CancelUpdate. FrozenAppearancesPool creates a fixed set of instances up
 * front and hands them out through Get. A pooled instance's Dispose resets it and marks its slot
 * free for reuse.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Utils;
using CYMENEX.Data;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils {
	[Browsable(false)]
	public class FrozenAppearance : AppearanceObject {
		public FrozenAppearance() : base((IAppearanceOwner)null, (AppearanceObject)null, "", false) { }
		public FrozenAppearance(AppearanceObject appearance) : base((IAppearanceOwner)null, (AppearanceObject)null, "", false) {
			BeginUpdate();
			Assign(appearance);
			CancelUpdate();
		}
		public FrozenAppearance(AppearanceDefault defaultAppearance) : base((IAppearanceOwner)null, (AppearanceObject)null, "", false) {
			BeginUpdate();
			Assign(defaultAppearance);
			CancelUpdate();
		}
		public FrozenAppearance(AppearanceObject appearance, AppearanceDefault defaultAppearance) : base((IAppearanceOwner)null, (AppearanceObject)null, "", false) {
			BeginUpdate();
			// AppearanceHelper.Combine fills this instance from the given appearance and the
			// defaults.
			AppearanceHelper.Combine(this, appearance, defaultAppearance);
			CancelUpdate();
		}
		protected internal sealed override void OnPaintChanged() { }
		protected internal sealed override void OnChanged() {
		}
		protected internal sealed override void OnSizeChanged() {
			// A size change is the only notification with an effect here; it drops cached values.
			ClearCache();
		}
		protected override AppearanceOptions CreateOptions() {
			return new FrozenOptions();
		}
		sealed class FrozenOptions : AppearanceOptions {
			protected sealed override void RaiseOnChanged(BaseOptionChangedEventArgs e) {
			}
			protected sealed override void RaisePropertyChanged(string propertyName) {
			}
			protected internal sealed override void AddChangedCoreHandler(BaseOptionChangedEventHandler handler) {
			}
			protected internal sealed override void RemoveChangedCoreHandler(BaseOptionChangedEventHandler handler) {
			}
		}
		/// <summary>
		/// Handlers are silently dropped, so code that subscribes to a frozen appearance is never
		/// called back.
		/// </summary>
		public sealed override event EventHandler Changed {
			add {
			}
			remove {
			}
		}
		public sealed override event EventHandler PaintChanged {
			add {
			}
			remove {
			}
		}
		public sealed override event EventHandler SizeChanged {
			add {
			}
			remove {
			}
		}
	}
	[Browsable(false)]
	public sealed class FrozenAppearancesPool : IDisposable {
		/// <summary>
		/// Parallel to items by index: 1 means handed out, 0 means free.
		/// </summary>
		readonly FrozenAppearance[] items;
		readonly byte[] flags;
		/// <summary>
		/// Kept between Get calls, so each search starts where the last one ended.
		/// </summary>
		int index;
		public FrozenAppearancesPool(int capacity) {
			this.items = new FrozenAppearance[capacity];
			this.flags = new byte[capacity];
			for(int i = 0; i < items.Length; i++) {
				items[i] = new FrozenAppearancePooled(this, i);
			}
		}
		void IDisposable.Dispose() {
			for(int i = 0; i < items.Length; i++) {
				items[i].Dispose();
			}
			System.GC.SuppressFinalize(this);
		}
		public FrozenAppearance Get() {
			int flag = 0;
			// Returns the free slot at index without advancing; the next Get sees it taken and
			// moves on. Example with capacity 3, every slot taken, index 1: the scan checks 2,
			// wraps to 0 (flag becomes 1), checks 1 and 2, then wraps again and returns a new
			// instance.
			while(!IsFree(index)) {
				index++;
				if(index >= flags.Length) {
					index = 0;
					// That fallback instance is not pooled; its Dispose leaves the flags
					// untouched.
					if(flag++ == 1)
						return new FrozenAppearance();
				}
			}
			return Pop(index);
		}
		bool IsFree(int index) {
			return flags[index] == 0;
		}
		FrozenAppearance Pop(int current) {
			// Only the pooled Dispose sets the flag back to 0.
			this.flags[current] = 1;
			return items[current];
		}
		sealed class FrozenAppearancePooled : FrozenAppearance {
			readonly FrozenAppearancesPool pool;
			readonly int index;
			internal FrozenAppearancePooled(FrozenAppearancesPool pool, int index) {
				this.pool = pool;
				this.index = index;
			}
			public sealed override void Dispose() {
				BeginUpdate();
				// Reset runs inside an update block so nothing fires. Clearing the flag afterwards
				// lets Get hand this same object out again, so a caller must stop using it after
				// Dispose.
				Reset();
				CancelUpdate();
				pool.flags[index] = 0;
			}
			/// <summary>
			/// FrozenAppearance.FrozenOptions is private to that class, so this nested type
			/// declares its own silent options.
			/// </summary>
			protected sealed override AppearanceOptions CreateOptions() {
				return new FrozenOptions();
			}
			sealed class FrozenOptions : AppearanceOptions {
				protected override void RaiseOnChanged(BaseOptionChangedEventArgs e) {
				}
				protected override void RaisePropertyChanged(string propertyName) {
				}
				protected internal override void AddChangedCoreHandler(BaseOptionChangedEventHandler handler) {
				}
				protected internal override void RemoveChangedCoreHandler(BaseOptionChangedEventHandler handler) {
				}
			}
		}
	}
}
