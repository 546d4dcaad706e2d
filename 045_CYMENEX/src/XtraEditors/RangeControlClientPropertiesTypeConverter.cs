/*
 * Makes a property grid show a client-properties value as an expandable row: the collapsed text
 * comes from Convert.ToString, and the expanded list shows the value's properties.
 */
using System;

using System.ComponentModel;


using System.Globalization;



using CYMENEX.Utils;



namespace CYMENEX.XtraEditors {
    public class RangeControlClientPropertiesTypeConverter : TypeConverter {

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {

            if(destinationType == typeof(string))

                return Convert.ToString(value);            

            return base.ConvertTo(context, culture, value, destinationType);

        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {

            // value must be non-null; its runtime type, not the declared property type, decides
            // which properties are listed.
            return TypeDescriptor.GetProperties(value.GetType(), attributes);

        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context) {

            return true;

        }

    }

}
