/*
 * Lets the object that owns an edited property trim the sub-properties a property grid shows for
 * an expandable appearance value, when that owner implements the filter interface.
 */
using System;
using System.ComponentModel;
namespace CYMENEX.Utils
{        
    public class AppearanceObjectConverter : ExpandableObjectConverter
    {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                if (context != null)
                {
                    ISupportAppearanceObjectPropertiesFilter component = context.Instance as ISupportAppearanceObjectPropertiesFilter;
                    // Without a context or a filtering owner, the unfiltered descriptor list is
                    // returned.
                    if (component != null)
                        return component.FilterPropertyDescriptorCollection(context, base.GetProperties(context, value, attributes));
                }
                return base.GetProperties(context, value, attributes);
            }
    }
}
