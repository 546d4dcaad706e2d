/*
 * Cycles the image shown by a source on a Windows Forms timer. Attaching creates the timer, sets
 * the index to 0, copies the interval, shows the first image at once if StartImmediately is set,
 * and starts the timer. Each tick advances the index, wraps it past the end and queues SetImage.
 * Detaching stops and disposes the timer. The images are Properties.Images merged with the
 * source's SourceImages through Union, so an image in both lists appears once. A change to
 * Interval only updates the timer. Any other property change also restarts from index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.Utils.Behaviors.Common {
	#region bannerBehaviors.cs
	public abstract class BannerBehaviorBase<TBannerBehaviorSource, TBannerBehaviorProperties> : Behavior<TBannerBehaviorSource>
		where TBannerBehaviorSource : class, IBannerBehaviorSource
		where TBannerBehaviorProperties : class, IBannerBehaviorProperties {
		Timer timerCore;
		protected int CurrentImageIndex;
		public TBannerBehaviorProperties Properties { get { return base.Properties as TBannerBehaviorProperties; } }
		protected Timer Timer { get { return timerCore; } }
		protected BannerBehaviorBase(Type behaviorSourceType)
			: base(behaviorSourceType) { }
		protected override void AttachBehaviorSource(TBannerBehaviorSource source) {
			// The timer must exist before UpdateCurrentImageAndInterval runs, because
			// UpdateInterval writes Timer.Interval.
			timerCore = new Timer();
			Timer.Tick += OnTimerTick;
			UpdateCurrentImageAndInterval();
			if (CanSetImage() && Properties.StartImmediately)
				SetImage(BehaviorSource);
			Timer.Start();
		}
		protected override void DetachBehaviorSource(TBannerBehaviorSource source) {
			Timer.Stop();
			Timer.Tick -= OnTimerTick;
			DisposeHelper.Dispose(ref timerCore);
		}
		void OnTimerTick(object sender, EventArgs e) {
			NextImage();
		}
		/// <summary>
		/// Despite its name, this is the image count, or -1 when both lists are null. With index 0,
		/// CanSetImage is therefore false for a null list and for an empty one.
		/// </summary>
		protected int MaxImageIndex {
			get {
				var images = UnionImages;
				if (images == null) return -1;
				return images.Count();
			}
		}
		IEnumerable<System.Drawing.Image> UnionImages {
			get {
				if (Properties.Images == null && BehaviorSource.SourceImages == null) return null;
				if (Properties.Images == null) return BehaviorSource.SourceImages;
				if (BehaviorSource.SourceImages == null) return Properties.Images;
				return Properties.Images.Union(BehaviorSource.SourceImages);
			}
		}
		/// <summary>
		/// Example: with 3 images, index 2 becomes 3, which is not below 3, so it wraps to 0. With
		/// no images it also resets to 0, and nothing is queued.
		/// </summary>
		void NextImage() {
			if (++CurrentImageIndex >= MaxImageIndex)
				CurrentImageIndex = 0;
			if (CanSetImage())
				QueueUpdate(SetImage);
		}
		protected virtual bool CanSetImage() {
			return CurrentImageIndex < MaxImageIndex;
		}
		protected virtual void SetImage(TBannerBehaviorSource source) {
			// ElementAtOrDefault yields null instead of throwing when the index is past the end.
			source.Image = UnionImages.ElementAtOrDefault(CurrentImageIndex);
		}
		protected override void OnPropertyChanged(string propertyName) {
			if (propertyName == "Interval") UpdateInterval();
			else base.OnPropertyChanged(propertyName);
		}
		protected override void OnPropertiesChanged() {
			UpdateCurrentImageAndInterval();
			if (CanSetImage())
				QueueUpdate(SetImage);
		}
		void UpdateCurrentImageAndInterval() {
			CurrentImageIndex = 0;
			UpdateInterval();
		}
		void UpdateInterval() {
			Timer.Interval = Properties.Interval;
		}
	}
	#endregion
}
