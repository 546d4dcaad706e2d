using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Picture = System.Drawing.Image;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.Skins;

namespace CYMENEX.Utils {
	/// <summary>
	/// Provides access to the ImageOptionsCollection of a RatingContextButton object.
	/// </summary>
	public class RatingContextButtonImageOptionsCollection : ContextItemImageOptionsCollection {
		ImageOptions itemChecked;
		/// <summary>
		/// Initializes a new instance of the RatingContextButtonImageOptionsCollection class with the specified owner.
		/// </summary>
		/// <param name="owner"></param>
		public RatingContextButtonImageOptionsCollection(IContextItemChanged owner) : base(owner) {
			this.itemChecked = CreateImageOptions("ItemChecked");
		}
		protected override string ConvertPropertyName(ImageOptionsCollectionItemChangedEventArgs e) {
			// Changes to the ItemChecked image are reported under the CheckedGlyph name, so
			// listeners see one property for the checked image.
			if(e.ImageOptions == ItemChecked && e.PropertyName == "Image") return "CheckedGlyph";
			return base.ConvertPropertyName(e);
		}

		[Description("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageOptions ItemChecked { get { return itemChecked; } }
		bool ShouldSerializeItemChecked() {
			return ItemChecked.ShouldSerialize();
		}
		void ResetItemChecked() {
			ItemChecked.Reset();
		}
	}

	/// <summary>
	/// Represents image and imagelist settings for the RatingContextButton.
	/// </summary>
	public class RatingContextButtonImageOptions : ContextItemImageOptions {
		/// <summary>
		/// Initializes a new instance of the RatingContextButtonImageOptions class with the specified owner.
		/// </summary>
		/// <param name="collection"></param>
		public RatingContextButtonImageOptions(RatingContextButtonImageOptionsCollection collection) : base(collection) { }
		/// <summary>
		/// Gets or sets the image displayed by the RatingContextButton. This is a checked image.
		/// </summary>
		[DXCategory("Appearance")]
		[Description("")]
		[DefaultValue((string)null)]
		[Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
		public Image CheckedImage {
			get { return Collection.ItemChecked.Image; }
			set { Collection.ItemChecked.Image = value; }
		}
		protected RatingContextButtonImageOptionsCollection Collection { get { return (RatingContextButtonImageOptionsCollection)base.Collection; } }
	}


	/// <summary>
	/// Represents a RatingContextButton object, which can be placed inside a ContextButtonPanel.
	/// </summary>
	public class RatingContextButton : ContextItem {
		RatingItemFillPrecision fillPrecision;
		int itemCount;
		decimal editValue;
		public RatingContextButton() {
			this.fillPrecision = RatingItemFillPrecision.Full;
			this.itemCount = 5;
		}
		protected override void AssignProperties(ContextItem item) {
			base.AssignProperties(item);
			RatingContextButton rb = item as RatingContextButton;
			if(rb == null) return;
			// CheckedGlyph, FillPrecision and ItemCount are copied before Rating, and Rating is
			// adjusted at the time it is set, so the copied rating is clamped and rounded against
			// the copied settings.
			this.CheckedGlyph = rb.CheckedGlyph;
			this.FillPrecision = rb.FillPrecision;
			this.ItemCount = rb.ItemCount;
			this.Rating = rb.Rating;
		}

		/// <summary>
		/// Gets an object that provides access to individual image-related property sets for every RatingContextButton visual state.
		/// </summary>
		[DXCategory("Appearance")]
		[Description("Provides access to individual image-related property sets for every RatingContextButton visual state - Normal, Hovered, and Checked.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RatingContextButtonImageOptionsCollection ImageOptionsCollection {
			get { return (RatingContextButtonImageOptionsCollection)base.ImageOptionsCollection; }
		}
		/// <summary>
		/// Creates a RatingContextButtonImageOptionsCollection object.
		/// </summary>
		/// <returns></returns>
		protected override ContextItemImageOptionsCollection CreateImageOptionsCollection() {
			return new RatingContextButtonImageOptionsCollection(this);
		}
		/// <summary>
		/// Get an object providing access to all properties related to the RatingContextButton grading scale glyphs.
		/// </summary>
		[Description("Provides access to all properties related to the RatingContextButton grading scale glyphs.")]
		[DXCategory("Appearance")]
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new RatingContextButtonImageOptions ImageOptions { get { return base.ImageOptions as RatingContextButtonImageOptions; } }
		protected override ContextItemImageOptions CreateImageOptions() {
			return new RatingContextButtonImageOptions(ImageOptionsCollection);
		}
		/// <summary>
		/// Gets or sets the image used to represent checked stars in a RatingContextButton grading scale.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		[DXCategory("Appearance")]
		[DefaultValue((string)null)]
		[Editor("CYMENEX.Utils.Design.DXImageEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
		public Image CheckedGlyph {
			get { return this.ImageOptions.CheckedImage; }
			set { this.ImageOptions.CheckedImage = value; }
		}
		[Browsable(false)]
		public bool HasCheckedGlyph {
			get { return CheckedGlyph != null || ImageOptions.CheckedImage != null; }
		}
		/// <summary>
		/// Gets or sets the rating specified by the current RatingContextButton.
		/// </summary>
		[DXCategory("Behavior")]
		[DefaultValue(0)]
		[Description("Gets or sets the rating specified by the current item.")]
		public decimal Rating {
			get {
				// The stored value is re-adjusted on every read, so later changes to ItemCount or
				// FillPrecision take effect without rewriting it.
				return AdjustRating(this.editValue);
			}
			set {
				// Comparison happens after adjustment, so values that round to the current rating
				// raise no change event.
				value = AdjustRating(value);
				if(Rating == value) return;
				decimal oldrating = Rating;
				this.editValue = value;
				OnItemChanged("Rating", oldrating, Rating);
			}
		}
		protected internal decimal AdjustRating(decimal value) {
			// Clamped to 0..ItemCount first, then rounded down to the precision: Full gives 3.7 to
			// 3, Half gives 3.7 to 3.5 and 3.2 to 3; exact precision keeps the value.
			if(value < 0) return 0;
			if(value > Convert.ToDecimal
(ItemCount)) return Convert.ToDecimal(ItemCount);
			if(FillPrecision == RatingItemFillPrecision.Full) return Decimal.Floor(value);
			if(FillPrecision == RatingItemFillPrecision.Half) {
				if(value - Decimal.Floor(value) < 0.5m) return Decimal.Floor(value);
				return Decimal.Floor(value) + 0.5m;
			}
			return value;
		}
		/// <summary>
		/// Gets or sets whether the rating can be specified with precision up to integers, integers and half-integers, or decimals.
		/// </summary>
		[DXCategory("Appearance")]
		[DefaultValue(RatingItemFillPrecision.Full)]
		[Description("Gets or sets whether the rating can be specified with precision up to integers, integers and half-integers, or decimals.")]
		public RatingItemFillPrecision FillPrecision {
			get { return fillPrecision; }
			set {
				if(fillPrecision == value) return;
				RatingItemFillPrecision oldFillPrecision = fillPrecision;
				fillPrecision = value;
				OnItemChanged("FillPrecision", oldFillPrecision, fillPrecision);
			}
		}
		/// <summary>
		/// Gets or sets the number of points in the grading scale.
		/// </summary>
		[DXCategory("Layout")]
		[DefaultValue(5)]
		[Description("Gets or sets the number of points in the grading scale.")]
		public int ItemCount {
			get { return itemCount; }
			set {
				if(itemCount == value) return;
				int oldItemCount = itemCount;
				itemCount = value;
				OnItemChanged("ItemCount", oldItemCount, itemCount);
			}
		}

		/// <summary>
		/// Calculates the view information for the RatingContextButton.
		/// </summary>
		/// <param name="collectionViewInfo"></param>
		/// <returns></returns>
		protected internal override ContextItemViewInfo CreateViewInfo(ContextItemCollectionViewInfo collectionViewInfo) {
			return new RatingContextButtonViewInfo(this, collectionViewInfo);
		}



		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Picture GetActualCheckedGlyph(ISkinProvider provider = null) {
			// An SVG image, when present, takes precedence and is rendered with the pressed-state
			// palette from the given skin provider.
			if (ImageOptions.HasSvgImage)
				return ImageOptions.GetImage(SvgPaletteHelper.GetSvgPalette(provider, ObjectState.Pressed));
			return ImageOptions.CheckedImage ?? CheckedGlyph;
		}
	}


	/// <summary>
	/// Represents an extended version of the ContextItemHitInfo.
	/// </summary>
	public class RatingContextButtonHitInfo : ContextItemHitInfo {
		decimal ratingHitValue;
		int ratingHitIndex;
		public RatingContextButtonHitInfo(Point hitPoint) : base(hitPoint) { }
		public RatingContextButtonHitInfo(Point hitPoint, ContextItemViewInfo hitViewinfo) : base(hitPoint, hitViewinfo) { }
		/// <summary>
		/// Gets the number of glyphs (checked or unchecked) displayed by the specified RatingContextButton.
		/// </summary>
		public int RatingHitIndex { get { return ratingHitIndex; } }
		/// <summary>
		/// Gets the rating calculated from the RatingContextButton suggested by the current hit.
		/// </summary>
		public decimal RatingHitValue { get { return ratingHitValue; } }
		protected internal virtual void SetRatingHitIndex(int newValue) { ratingHitIndex = newValue; }
		protected internal virtual void SetRatingHitValue(decimal value) { ratingHitValue = value; }
	}
}
