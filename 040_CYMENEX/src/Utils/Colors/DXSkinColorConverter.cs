/*
 * A color type converter that handles skin colors itself and passes every other case to the base
 * color converter. When writing, a skin color becomes its Name as a string. For code serialization
 * it becomes an InstanceDescriptor naming a public static Color property, found by reflection in
 * DXSkinColors.ForeColors, FillColors or IconColors, whose value has the same name. When reading,
 * a string that starts with '@', after optional surrounding single quotes are removed, is resolved
 * through DXSkinColors.GetDXSkinColor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;

namespace CYMENEX.Utils.Colors
{
    public class DXSkinColorConverter : CYMENEX.Utils.Design.ColorConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is Color)
            {
                Color color = (Color)value;
                if (Skin.IsDXSkinColor(color))
                {
                    if (destinationType == typeof(string))
                    {
                        // The name is written unchanged, so reading it back takes the skin-color
                        // path only if it begins with '@'.
                        return color.Name;
                    }
                    if (destinationType == typeof(InstanceDescriptor))
                    {
                        // The descriptor has no arguments, so serialized code simply reads that
                        // static property. If no property matches, control falls through to the
                        // base converter.
                        MemberInfo propertyInfoFromDXSkinColors = TryGetPropertyInfoFromDXSkinColors(color);
                        if (propertyInfoFromDXSkinColors != null)
                        {
                            return new InstanceDescriptor(propertyInfoFromDXSkinColors, null);
                        }
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Searches ForeColors, then FillColors, then IconColors, and returns the first public
        /// static Color property whose current value has the same Name. Returns null when nothing
        /// matches. ARGB values are not compared, and properties of other types are skipped.
        /// </summary>
        private static MemberInfo TryGetPropertyInfoFromDXSkinColors(Color color)
        {
            Type destType = typeof(DXSkinColors.ForeColors);
            BindingFlags bindingAttr = BindingFlags.Static | BindingFlags.Public;
            MemberInfo member = null;
            foreach (PropertyInfo info2 in destType.GetProperties(bindingAttr))
            {
                if (info2.PropertyType == typeof(Color))
                {
                    if (color.Name == ((Color)info2.GetValue(null, null)).Name)
                    {
                        member = info2;
                        break;
                    }
                }
            }
            if (member == null)
            {
                destType = typeof(DXSkinColors.FillColors);
                bindingAttr = BindingFlags.Static | BindingFlags.Public;
                foreach (PropertyInfo info3 in destType.GetProperties(bindingAttr))
                {
                    if (info3.PropertyType == typeof(Color))
                    {
                        if (color.Name == ((Color)info3.GetValue(null, null)).Name)
                        {
                            member = info3;
                            break;
                        }
                    }
                }
            }
            if (member == null)
            {
                destType = typeof(DXSkinColors.IconColors);
                bindingAttr = BindingFlags.Static | BindingFlags.Public;
                foreach (PropertyInfo info4 in destType.GetProperties(bindingAttr))
                {
                    if (info4.PropertyType == typeof(Color))
                    {
                        if (color.Name == ((Color)info4.GetValue(null, null)).Name)
                        {
                            member = info4;
                            break;
                        }
                    }
                }
            }
            return member;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string str = (string)value;
                // Quotes are stripped only when both ends have one. TrimStart and TrimEnd remove
                // every repeated quote, so ''@Primary'' becomes @Primary.
                if (str.StartsWith("'", StringComparison.Ordinal) && str.EndsWith("'", StringComparison.Ordinal))
                {
                    str = str.TrimStart('\'').TrimEnd('\'');
                }
                if (str.StartsWith("@", StringComparison.Ordinal))
                {
                    // TrimStart drops every leading '@', so @Primary and @@Primary both look up
                    // Primary.
                    return DXSkinColors.GetDXSkinColor(str.TrimStart('@'));
                }
            }
            // When the string does not start with '@', the base converter gets the original value,
            // surrounding quotes included.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
