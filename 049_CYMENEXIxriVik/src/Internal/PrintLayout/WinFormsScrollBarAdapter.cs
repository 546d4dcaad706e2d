/*
 * Connects a platform-neutral scroll bar adapter to a WinForms scroll bar that only holds int
 * values. It scales the adapter's wider logical range by a factor and translates scroll events,
 * page steps, and raw reads and writes between the two scales.
 */
using System;
using CYMENEX.Office.Internal;
using CYMENEX.Portable;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Internal.PrintLayout {
	public class WinFormsScrollBarAdapter : CYMENEX.Office.Internal.IPlatformSpecificScrollBarAdapter {
		public virtual void OnScroll(CYMENEX.Office.Internal.ScrollBarAdapter adapter, object sender, PortableScrollEventArgs e) {
			// The delta is taken before synchronizing because synchronization may move the raw
			// value. The rebuilt event keeps the same step from the synchronized position, and the
			// NewValue a handler leaves is copied back to the original event.
			int deltaValue = e.NewValue - adapter.GetRawScrollBarValue();
			if (adapter.EnsureSynchronizedCore()) {
				PortableScrollEventArgs scrollArgs = new PortableScrollEventArgs(e.Type, adapter.GetRawScrollBarValue(), adapter.GetRawScrollBarValue() + deltaValue, e.ScrollOrientation);
				adapter.RaiseScroll(scrollArgs);
				e.NewValue = scrollArgs.NewValue;
			} else
				adapter.RaiseScroll(e);
		}
		public virtual void ApplyValuesToScrollBarCore(CYMENEX.Office.Internal.ScrollBarAdapter adapter) {
			// Ranges above Int32.MaxValue are shrunk: a Maximum of 3 × Int32.MaxValue + 5 gives 1
			// / (1 + 3) = 0.25, so the scroll bar Maximum lands near 0.75 × Int32.MaxValue.
			if (adapter.Maximum > Int32.MaxValue)
				adapter.Factor = 1.0 / (1L + (adapter.Maximum / Int32.MaxValue));
			else
				adapter.Factor = 1.0f;
			adapter.ScrollBar.BeginUpdate();
			try {
				adapter.ScrollBar.Minimum = (int)Math.Round(adapter.Factor * adapter.Minimum);
				adapter.ScrollBar.Maximum = (int)Math.Round(adapter.Factor * adapter.Maximum);
				adapter.ScrollBar.LargeChange = (int)Math.Round(adapter.Factor * adapter.LargeChange);
				adapter.ScrollBar.Value = (int)Math.Round(adapter.Factor * adapter.Value);
				adapter.ScrollBar.Enabled = adapter.Enabled;
			} finally {
				// EndUpdate sits in finally so the update is closed even if an assignment throws.
				adapter.ScrollBar.EndUpdate();
			}
		}
		public int GetRawScrollBarValue(CYMENEX.Office.Internal.ScrollBarAdapter adapter) {
			return adapter.ScrollBar.Value;
		}
		public bool SetRawScrollBarValue(CYMENEX.Office.Internal.ScrollBarAdapter adapter, int value) {
			if (adapter.ScrollBar.Value != value) {
				adapter.ScrollBar.Value = value;
				// The logical value is recovered by dividing by the factor, so with a factor of
				// 0.25 a raw 100 stores 400.
				adapter.Value = (long)Math.Round(value / adapter.Factor);
				return true;
			}
			return false;
		}
		public virtual int GetPageUpRawScrollBarValue(CYMENEX.Office.Internal.ScrollBarAdapter adapter) {
			return Math.Max(adapter.ScrollBar.Minimum, adapter.ScrollBar.Value - adapter.ScrollBar.LargeChange);
		}
		public virtual int GetPageDownRawScrollBarValue(CYMENEX.Office.Internal.ScrollBarAdapter adapter) {
			// A WinForms scroll bar reaches at most Maximum − LargeChange + 1 through user
			// scrolling; with Maximum 100 and LargeChange 10, a page down from 85 stops at 91.
			return Math.Min(adapter.ScrollBar.Maximum - adapter.ScrollBar.LargeChange + 1, adapter.ScrollBar.Value + adapter.ScrollBar.LargeChange);
		}
		public virtual PortableScrollEventArgs CreateLastScrollEventArgs(CYMENEX.Office.Internal.ScrollBarAdapter adapter) {
			return new PortableScrollEventArgs(PortableScrollEventType.Last, adapter.ScrollBar.Maximum - adapter.ScrollBar.LargeChange + 1);
		}
	}
}
