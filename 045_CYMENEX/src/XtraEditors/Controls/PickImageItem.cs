/*
 * A legacy item type kept as an obsolete subclass of ImageComboBoxItem with the same constructor
 * shapes.
 */
namespace CYMENEX.XtraEditors.Controls {
	using System;

	[Obsolete("Use the ImageComboBoxItem item instead.")]
	public class PickImageItem : ImageComboBoxItem {
		public PickImageItem() : this("", null) { }
		public PickImageItem(string description, object value, int imageIndex) : base(description, value, imageIndex) { }
		public PickImageItem(string description, object value) : this(description, value, -1) { }
		/// <summary>
		/// These overloads pass null for a missing description or value instead of deriving one
		/// from the other as ImageComboBoxItem does; the base turns a null description into an
		/// empty string.
		/// </summary>
		public PickImageItem(object value, int imageIndex) : this(null, value, imageIndex) { }
		public PickImageItem(string description, int imageIndex) : this(description, null, imageIndex) { }
		public PickImageItem(int imageIndex) : this(null, null, imageIndex) { }
		public PickImageItem(object value) : this(null, value, -1) { }
		public PickImageItem(string description) : this(description, null, -1) { }
	}
}
