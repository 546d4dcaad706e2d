/*
 * Supplies type descriptors for SvgImageItem. While the item's control is in customization mode
 * and the item is not a simple text item, the Text property is hidden. Otherwise the default
 * descriptor is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors {
	class SvgImageItemTypeDescriptionProvider : TypeDescriptionProvider {
		/// <summary>
		/// Captured once at type initialization and passed as the parent provider, so
		/// base.GetTypeDescriptor returns its descriptor.
		/// </summary>
		static readonly TypeDescriptionProvider defaultProvider = TypeDescriptor.GetProvider(typeof(SvgImageItem));
		public SvgImageItemTypeDescriptionProvider() : base(defaultProvider) { }
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
			ICustomTypeDescriptor descriptor = base.GetTypeDescriptor(objectType, instance);
			SvgImageItem item = instance as SvgImageItem;
			var control = item?.Control;
			// Items with no control fall through to the unmodified descriptor.
			if(control != null && control.CustomizationMode) {
				return new CustomSvgImageItemTypeDescriptor(descriptor, item);
			} else {
				return descriptor;
			}
		}
		class CustomSvgImageItemTypeDescriptor : CustomTypeDescriptor {
			SvgImageItem instance;
			public CustomSvgImageItemTypeDescriptor(ICustomTypeDescriptor originalTypeDescriptor, SvgImageItem instance) : base(originalTypeDescriptor) {
				this.instance = instance;
			}
			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
				// A null instance or a simple text item keeps Text; any other item gets a new
				// collection without it.
				if(instance == null || instance.IsSimpleTextItem) return base.GetProperties(attributes);
				return new PropertyDescriptorCollection(
					base.GetProperties(attributes).OfType<PropertyDescriptor>()
					.Where(p => p.Name != "Text")
					.ToArray());
			}
		}
	}
}
