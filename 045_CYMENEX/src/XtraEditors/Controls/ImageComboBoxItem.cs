/*
 * An image combo box item that pairs a display description and a value with an image index. Edits
 * to Description or ImageIndex are reported through the internal Changed event. Its images come
 * from the owning repository item assigned to Properties: large images are used when present,
 * otherwise small images. With no owner it has no images. Description also serves as the caption
 * and as the ToString text.
 */
namespace CYMENEX.XtraEditors.Controls {
	using CYMENEX.Utils;
	using CYMENEX.Utils.Design;
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using CYMENEX.XtraEditors.Repository;

	[TypeConverter("CYMENEX.XtraEditors.Design.ImageComboBoxItemTypeConverter, CYMENEX.XtraEditors.Design")]
	public class ImageComboBoxItem : ComboBoxItem, ICaptionSupport {
		/// <summary>
		/// Chains through the (description, value) overload, so a new item has an empty
		/// description, a null value and image index -1.
		/// </summary>
		public ImageComboBoxItem() : this(string.Empty, null) { }
		public ImageComboBoxItem([Localizable(true)]string description, object value, int imageIndex) : base(value) {
			// Only the constructor turns a null description into an empty string; the Description
			// setter stores whatever it is given.
			this.description = description ?? string.Empty;
			this.imageIndex = imageIndex;
			properties = null;
		}
		public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
		/// <summary>
		/// The description is the value formatted as text, so a value of 5 gives "5" and a null
		/// value gives an empty string.
		/// </summary>
		public ImageComboBoxItem(object value, int imageIndex) : this(string.Format("{0}", value), value, imageIndex) { }
		public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
		/// <summary>
		/// Overload resolution picks the (string, object, int) constructor, so the index becomes
		/// the boxed value and the null description becomes empty.
		/// </summary>
		public ImageComboBoxItem(int imageIndex) : this(null, imageIndex, imageIndex) { }
		public ImageComboBoxItem(object value) : this(value, -1) { }
		public ImageComboBoxItem(string description) : this(description, description, -1) { }

		string ICaptionSupport.Caption { get { return Description; } }

		string description;

		protected internal event EventHandler Changed;
		int imageIndex;
		RepositoryItemImageComboBox properties;
		protected internal RepositoryItemImageComboBox Properties {
			get { return properties; }
			set { properties = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Images {
			// Large images take priority over small ones, and null is returned when the item has
			// no owning repository item.
			get { return Properties != null ? (Properties.LargeImages != null ? Properties.LargeImages : Properties.SmallImages) : null; }
		}
		/// <summary>
		/// Falls back to the enum's default member while the item has no owner.
		/// </summary>
		internal SvgImageColorizationMode SvgImageColorizationMode { get { return Properties?.SvgImageColorizationMode ?? default(SvgImageColorizationMode); } }
		/// <summary>
		/// Description and ImageIndex are copied through their setters, so each one that differs
		/// raises Changed; a null source is ignored.
		/// </summary>
		public virtual void Assign(ImageComboBoxItem pi) {
			if(pi == null) return;
			Description = pi.Description;
			Value = pi.Value;
			ImageIndex = pi.ImageIndex;
		}
		[ImageList("Images"), Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)), DefaultValue(-1), Description("Gets or sets the index of the image associated with the item."), DXCategory("Appearance")]
		public int ImageIndex {
			get { return imageIndex; }
			set {
				// The equality check keeps Changed from firing when the same index is assigned
				// again.
				if(ImageIndex == value) return;
				imageIndex = value;
				OnChanged();
			}
		}
		[DefaultValue(""), Description("Gets or sets the item’s display text."), DXCategory("Appearance")]
		public string Description {
			get { return description; }
			set {
				if(Description == value) return;
				description = value;
				OnChanged();
			}
		}
		public override string ToString() {
			// An empty description falls back to the base item's text.
			if(Description != "") return Description;
			return base.ToString();
		}
		/// <summary>
		/// Raises only the local Changed event; the base implementation is not called.
		/// </summary>
		protected override void OnChanged() {
			if(Changed != null) Changed(this, EventArgs.Empty);
		}
	}
}
