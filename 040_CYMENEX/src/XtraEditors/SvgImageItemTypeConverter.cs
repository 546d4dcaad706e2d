/*
 * Lets designer serialization describe an SvgImageItem as a constructor call. Conversion to
 * InstanceDescriptor is reported as supported and built by reflection; every other conversion is
 * passed to ExpandableObjectConverter.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.IO;
using System.Globalization;

namespace CYMENEX.XtraEditors {
	class SvgImageItemTypeConverter : ExpandableObjectConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if(destinationType == typeof(InstanceDescriptor)) return true;
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(InstanceDescriptor)) return ConvertToInstanceDescriptor(value as SvgImageItem);
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Picks the first public constructor marked with
		/// SvgImageItemSerializableConstructorAttribute and gives it one argument, the TreePath
		/// segments joined with '/', so "a" and "b" become "a/b"; false marks the description as
		/// incomplete.
		/// </summary>
		InstanceDescriptor ConvertToInstanceDescriptor(SvgImageItem item) {
			var ctor = item.GetType().GetConstructors().FirstOrDefault(
				ci => ci.GetCustomAttributes(true).OfType<SvgImageItemSerializableConstructorAttribute>().Any());
			return new InstanceDescriptor(ctor, new[] { string.Join(Path.AltDirectorySeparatorChar.ToString(), item.TreePath) }, false);
		}
	}
}
