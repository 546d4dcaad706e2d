/*
 * Holds the banner settings in the base property store: the timer interval in milliseconds,
 * whether the first image shows right after attaching, and the image list. The constructor
 * registers the defaults by name, and the getters read the values back through GetValue. The
 * Images setter turns null or empty input into one shared empty array. GetSerializerParameters
 * lists the values in the order of BannerBehavior's constructor parameters after the source type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;

namespace CYMENEX.Utils.Behaviors.Common {
	#region bannerBehaviors.cs
	
	public class BannerBehaviorProperties : BehaviorProperties, IBannerBehaviorProperties {
		/// <summary>
		/// 10000 ms: once this is assigned to the timer interval, the banner switches images every
		/// ten seconds by default.
		/// </summary>
		internal const int DefaultInterval = 10000;
		internal const bool DefaultIStartImmediately = true;
		static readonly Image[] EmptyImages = EmptyArray<Image>.Instance;
		public BannerBehaviorProperties()
			: base() {
			SetDefaultValueCore("Interval", DefaultInterval);
			SetDefaultValueCore("StartImmediately", DefaultIStartImmediately);
			// The explicit type argument stores the default as IEnumerable<Image>, the same type
			// the Images getter asks for.
			SetDefaultValueCore<IEnumerable<Image>>("Images", EmptyImages);
		}
		[DefaultValue(DefaultInterval)]
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		public int Interval {
			get { return GetValue<int>("Interval"); }
			set { SetValueCore("Interval", value); }
		}
		[DefaultValue(DefaultIStartImmediately)]
		[XtraEditors.DXCategory("Behavior")]
		[Description("")]
		public bool StartImmediately {
			get { return GetValue<bool>("StartImmediately"); }
			set { SetValueCore("StartImmediately", value); }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeImages() {
			return !IsDefault("Images");
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetImages() {
			Reset("Images");
		}
		[XtraEditors.DXCategory("Appearance")]
		[Description("")]
		[Editor("CYMENEX.Utils.Behavior.Design.BannerBehaviorPropertiesImagesCollectionEditor, CYMENEX.Design, Culture=neutral", typeof(UITypeEditor))]
		[TypeConverter("CYMENEX.Utils.Behavior.Design.BannerBehaviorPropertiesImagesTypeConverter, CYMENEX.Design, Culture=neutral")]
		public virtual IEnumerable<Image> Images {
			get { return GetValue<IEnumerable<Image>>("Images"); }
			set { SetValueCore("Images", CheckValue(value)); }
		}
		protected override Base.IBaseProperties CloneCore() {
			return new BannerBehaviorProperties();
		}
		protected internal override object[] GetSerializerParameters() {
			return new object[] { Interval, StartImmediately, Images == null ? null : Images.ToArray() };
		}
		/// <summary>
		/// Example: null and new Image[0] both become EmptyImages, and any non-empty sequence is
		/// stored as given.
		/// </summary>
		static IEnumerable<Image> CheckValue(IEnumerable<Image> value) {
			if (value == null || !value.Any()) return EmptyImages;
			return value;
		}
	}
	#endregion
}
