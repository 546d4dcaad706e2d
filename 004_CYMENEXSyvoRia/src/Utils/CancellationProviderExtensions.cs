/*
 * Derives a cancellation provider's check interval from an item count.
 */
using System;
using System.Linq;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Utils {
	static class CancellationProviderExtensions {
		public static void SetupCheckInterval(this CancellationProvider provider, int itemsCount) {
			// One item in a hundred, kept between 10 and 1000: 50000 items give 500, while 300
			// items give 3, raised to 10.
			provider.CheckInterval = Math.Max(10, Math.Min(itemsCount / 100, 1000));
		}
	}
}
