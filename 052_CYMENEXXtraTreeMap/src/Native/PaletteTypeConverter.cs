/*
 * Type converter that designers use for Palette. In a property grid it shows only the ScaleMode
 * property, and for code serialization it turns a palette into an InstanceDescriptor. A predefined
 * palette is described by a static property of Palette whose name is built from the palette's list
 * name. A custom palette is described by the constructor that takes a Color array, with the
 * palette's colours as the argument. Other conversions go to ExpandableObjectConverter.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System;
    using CYMENEX.XtraTreeMap.Native;
    using CYMENEX.XtraTreeMap.Internal;
    using CYMENEX.Utils;
    using System.ComponentModel.Design.Serialization;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PaletteTypeConverter : ExpandableObjectConverter {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            // Only the ScaleMode descriptor is kept from the base property set.
            PropertyDescriptor defaultProperty = base.GetProperties(context, value, attributes).Find("ScaleMode", false);
            return new PropertyDescriptorCollection(new PropertyDescriptor[] { defaultProperty });
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");
            Palette palette = value as Palette;
            if (palette != null && destinationType == typeof(InstanceDescriptor)) {
                MemberInfo member = null;
                object[] args = null;
                if (palette.IsPredefined) {
                    // Builds the property name from the list name plus "Palette" with spaces
                    // removed, so a list name "A B" maps to a property "ABPalette".
                    string paletteName = (Palettes.ListPalettes[palette] + "Palette").Replace(" ", "");
                    member = typeof(Palette).GetProperty(paletteName);
                } else {
                    member = typeof(Palette).GetConstructor(new Type[] { typeof(Color[]) });
                    Color[] arr = palette.ToArray();
                    args = new object[] { arr };
                }
                // When no matching property or constructor is found, conversion falls back to the
                // base converter.
                if (member != null)
                    return new InstanceDescriptor(member, args);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
