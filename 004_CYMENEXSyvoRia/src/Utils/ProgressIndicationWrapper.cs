/*
 * Drives a progress indicator on a 0 to 100 scale in one of two ways: per item against
 * ItemsToExport, or once per second as a cycling count. Call Begin before IncrementByTime, because
 * Begin sets the timestamp that the one-second throttle compares against.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
	public class ProgressIndicationWrapper {
		#region Properties
		public int ItemCount { get; set; }
		public int ItemsToExport { get; set; }
		#endregion
		#region Fields
		readonly ProgressIndication progressIndication;
		DateTime lastTime;
		readonly TimeSpan step = TimeSpan.FromSeconds(1);
		#endregion
		public ProgressIndicationWrapper(ProgressIndication progressIndication) {
			Guard.ArgumentNotNull(progressIndication, "progressIndication");
			this.progressIndication = progressIndication;
		}
		public void Begin(string displayName) {
			progressIndication.Begin(displayName, 0, 100, 0);
			lastTime = DateTime.Now;
		}
		public void End() {
			progressIndication.End();
		}
		public void Increment() {
			// Stopping at ItemsToExport keeps progress at or below 100, and a zero total is
			// skipped, which avoids a division by zero. Item 3 of 8 sets 37.
			if (ItemsToExport > 0 && ItemCount < ItemsToExport) {
				ItemCount = ItemCount + 1;
				progressIndication.SetProgress(100 * ItemCount / ItemsToExport);
			}
		}
		public void IncrementByTime() {
			DateTime now = DateTime.Now;
			if (now.Subtract(lastTime) >= step) {
				lastTime = now;
				if (ItemsToExport > 0) {
					ItemCount = ItemCount + 1;
					// Once the count passes the total, it wraps to zero and the bar starts over.
					if (ItemCount > ItemsToExport)
						ItemCount = 0;
					progressIndication.SetProgress(100 * ItemCount / ItemsToExport);
				}
			}
		}
	}
}
