/*
 * Design-time support that shows an image options collection as expandable rows in a property grid
 * and hides the SvgImageSize sub-property on every item except the collection's default options.
 * GetProperties wraps each property descriptor of the collection in an item descriptor. That
 * descriptor's converter filters the item's own sub-properties by name. When the collection
 * reports AllowDisableSvgImageSizeProperty as false, no sub-property is hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using CYMENEX.Utils.MVVM;

namespace CYMENEX.Utils {
	public sealed class ImageOptionsCollectionConverter : ExpandableObjectConverter {
		readonly string[] disabledProperties;
		readonly string[] @default;
		public ImageOptionsCollectionConverter() {
			@default = EmptyArray<string>.Instance;
			// The hidden name comes from a property expression, so it follows a rename of
			// SvgImageSize.
			disabledProperties = BuildDisabledProperties();
		}
		static string[] BuildDisabledProperties() {
			var svgImageSizePropertyName = ExpressionHelper.GetPropertyName<ImageOptions, Size>(x => x.SvgImageSize);
			return new[] { svgImageSizePropertyName };
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			Guard.ArgumentMatchType<IImageOptionsCollection>(value, nameof(value));
			var collection = value as IImageOptionsCollection;
			var propertyDescriptors = base
				.GetProperties(context, value, attributes)
				.OfType<PropertyDescriptor>()
				.Select(x => CreatePropertyDescriptor(x, collection))
				.ToArray();
			return new PropertyDescriptorCollection(propertyDescriptors);
		}
		ImageOptionsCollectionItemPropertyDescriptor CreatePropertyDescriptor(PropertyDescriptor pd, IImageOptionsCollection collection) {
			// Example: for a collection whose default item is A and with another item B, A's row
			// keeps SvgImageSize and B's row hides it.
			var disabledProperties = @default;
			if(collection.AllowDisableSvgImageSizeProperty && !IsDefaultOptionsPropertyDescriptor(pd, collection))
				disabledProperties = this.disabledProperties;
			return new ImageOptionsCollectionItemPropertyDescriptor(pd, disabledProperties);
		}
		static bool IsDefaultOptionsPropertyDescriptor(PropertyDescriptor pd, IImageOptionsCollection collection) {
			// Reference comparison: reads the item through the descriptor and checks that it is
			// the very instance returned by DefaultOptions.
			return pd.GetValue(collection) == collection.DefaultOptions;
		}
	}
	/// <summary>
	/// Forwards every member to the wrapped descriptor except Converter, which is replaced so the
	/// item's sub-properties are filtered.
	/// </summary>
	public sealed class ImageOptionsCollectionItemPropertyDescriptor : PropertyDescriptor {
		readonly PropertyDescriptor pd;
		readonly ImageOptionsCollectionItemConverter typeConverter;
		public ImageOptionsCollectionItemPropertyDescriptor(PropertyDescriptor pd, string[] disabledProperties) : base(pd) {
			this.pd = pd;
			typeConverter = new ImageOptionsCollectionItemConverter(disabledProperties);
		}
		public override bool CanResetValue(object component) {
			return pd.CanResetValue(component);
		}
		public override Type ComponentType => pd.ComponentType;
		public override TypeConverter Converter => typeConverter;
		public override bool IsReadOnly => pd.IsReadOnly;
		public override object GetValue(object component) {
			return pd.GetValue(component);
		}
		public override Type PropertyType => pd.PropertyType;
		public override void ResetValue(object component) {
			pd.ResetValue(component);
		}
		public override void SetValue(object component, object value) {
			pd.SetValue(component, value);
		}
		public override bool ShouldSerializeValue(object component) {
			return pd.ShouldSerializeValue(component);
		}
	}
	public sealed class ImageOptionsCollectionItemConverter : ExpandableObjectConverter {
		readonly string[] disabledProperties;
		public ImageOptionsCollectionItemConverter(string[] disabledProperties) {
			this.disabledProperties = disabledProperties;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			return new PropertyDescriptorCollection(base
				.GetProperties(context, value, attributes)
				.OfType<PropertyDescriptor>()
				.Where(IsAllowedProperty)
				.ToArray()
			);
		}
		/// <summary>
		/// Names are compared ordinally, so case must match exactly; an empty array lets every
		/// property through.
		/// </summary>
		bool IsAllowedProperty(PropertyDescriptor pd) {
			if(Array.Exists(disabledProperties, x => EqualityHelper.AreEqual(x, pd.Name))) {
				return false;
			}
			return true;
		}
	}
}
