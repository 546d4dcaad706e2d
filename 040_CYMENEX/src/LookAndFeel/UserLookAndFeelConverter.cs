/*
 * Type converter that lets a UserLookAndFeel expand into its properties in a designer property
 * grid. When the look-and-feel belongs to a DefaultLookAndFeel component, it hides
 * UseDefaultLookAndFeel and any non-browsable properties.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace CYMENEX.LookAndFeel
{
	public class UserLookAndFeelConverter : ExpandableObjectConverter
	{
		private static readonly string UseDefaultLookAndFeelProperty = "UseDefaultLookAndFeel";

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object _value, Attribute[] attributes)
		{
			PropertyDescriptorCollection res = base.GetProperties(context, _value, attributes);
			UserLookAndFeel ulf = _value as UserLookAndFeel;
			if (ulf != null && ulf.OwnerControl is DefaultLookAndFeel)
			{
				ArrayList list = new ArrayList();
				foreach (PropertyDescriptor desc in res)
				{
					// Only this filtered branch drops non-browsable descriptors; for any other
					// owner, the base collection is returned unchanged.
					if (desc.IsBrowsable && !object.Equals(desc.Name, UseDefaultLookAndFeelProperty))
					{
						list.Add(desc);
					}
				}
				res = new PropertyDescriptorCollection(list.ToArray(typeof(PropertyDescriptor)) as PropertyDescriptor[]);
			}
			return res;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

	}
}
