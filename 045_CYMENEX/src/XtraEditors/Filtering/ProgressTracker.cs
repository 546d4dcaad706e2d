/*
 * Decides whether a progress panel is worth showing for a given item count and, once it is shown,
 * keeps it on screen long enough to avoid a brief flicker. One static stopwatch is shared by all
 * callers: EnsureProgressPanel starts or clears it, and CompleteVisibleProgress reads it.
 */
using System.Diagnostics;
using System.Threading;
using CYMENEX.XtraWaitForm;
using CYMENEX.Utils.Animation;

namespace CYMENEX.XtraEditors.Filtering {
	static class ProgressTracker {
		const int MaxItems = 50;
		const int MinDelay = 150;
		const int MaxDelay = 500;
		static readonly Stopwatch progressTracker = new Stopwatch();
		public static bool EnsureProgressPanel(ref ProgressPanel progress, int? count) {
			// A null count counts as zero, so below 50 items any existing panel is disposed and
			// the stopwatch is cleared.
			if(count.GetValueOrDefault() < MaxItems) {
				progressTracker.Reset();
				DestroyProgressPanel(ref progress);
				return false;
			}
			progressTracker.Restart();
			if(progress == null) {
				progress = new ProgressPanel() {
					AnimationDelay = MinDelay,
					Dock = System.Windows.Forms.DockStyle.Fill,
					ShowCaption = false,
					ShowDescription = false,
					ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter,
					WaitAnimationType = default(WaitingAnimatorType)
				};
			}
			return progress != null;
		}
		public static void DestroyProgressPanel(ref ProgressPanel progress) {
			progress?.Dispose();
			progress = null;
		}
		public static void CompleteVisibleProgress() {
			progressTracker.Stop();
			// Runs between 150 and 500 ms are padded to 500 ms on the calling thread; for example,
			// 200 ms elapsed sleeps 300 ms. A cleared stopwatch reads 0, so it never sleeps.
			if(progressTracker.ElapsedMilliseconds > MinDelay && progressTracker.ElapsedMilliseconds < MaxDelay)
				Thread.Sleep(MaxDelay - (int)progressTracker.ElapsedMilliseconds);
		}
	}
}
