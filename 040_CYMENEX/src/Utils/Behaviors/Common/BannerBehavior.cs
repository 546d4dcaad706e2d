/*
 * Creates a banner behavior for a given source type, with BannerBehaviorProperties as its settings
 * object. The constructor writes the interval, the start flag and the images between BeginUpdate
 * and CancelUpdate. Clone and the static Create factory both produce new instances of this class.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.Behaviors.Common {
	#region bannerBehaviors.cs
	[DisplayName("Banner Behavior")]
	public sealed class BannerBehavior : BannerBehaviorBase<IBannerBehaviorSource, BannerBehaviorProperties> {
		public BannerBehavior(Type bannerBehaviorSourceType, 
			int interval = BannerBehaviorProperties.DefaultInterval, bool startImmediately = BannerBehaviorProperties.DefaultIStartImmediately, Image[] images = null)
			: base(bannerBehaviorSourceType) {
			Properties.BeginUpdate();
			Properties.Interval = interval;
			Properties.StartImmediately = startImmediately;
			Properties.Images = images;
			Properties.CancelUpdate();
		}
		/// <summary>
		/// Only the source type is passed on, so the clone starts with the constructor defaults:
		/// interval 10000, StartImmediately true and no images.
		/// </summary>
		protected sealed override Behavior Clone() {
			return new BannerBehavior(BehaviorSourceType);
		}
		protected sealed override BehaviorProperties CreateProperties() {
			return new BannerBehaviorProperties();
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static BannerBehavior Create(Type bannerBehaviorSourceType,
			int interval = BannerBehaviorProperties.DefaultInterval, bool startImmediately = BannerBehaviorProperties.DefaultIStartImmediately, params Image[] images) {
			// After the behavior type and the source type, the arguments follow the order of the
			// constructor's parameters.
			return (BannerBehavior)Create(typeof(BannerBehavior), bannerBehaviorSourceType, 
				interval, startImmediately, images);
		}
	}
	#endregion
}
