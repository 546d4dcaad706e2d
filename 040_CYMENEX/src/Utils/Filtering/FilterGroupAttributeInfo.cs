/*
 * Wraps a FilterGroupAttribute built from a grouping-or-children string and exposes its editor
 * type as a property that reads and writes the attribute directly.
 */
using CYMENEX.Data.ComponentModel;
using System;
using System.ComponentModel;

namespace CYMENEX.Utils.Filtering
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [TypeConverter(typeof(AttributeInfoTypeConverter))]
    [Browsable(false)]
    public class FilterGroupAttributeInfo : AttributeInfo<FilterGroupAttribute>
    {
        public FilterGroupAttributeInfo(GroupUIEditorType groupUIEditorType, string groupingOrChildren) : base(() => new FilterGroupAttribute(groupingOrChildren))
        {
            // Goes through the property setter, so the value lands on the attribute the base
            // factory supplies.
            EditorType = groupUIEditorType;
        }

        public GroupUIEditorType EditorType
        {
            get
            {
                return Attribute.EditorType;
            }

            set
            {
                Attribute.EditorType = value;
            }
        }

        /// <summary>
        /// Only the editor type is compared; the grouping string is ignored.
        /// </summary>
        protected override bool AttributeFieldsEquals(FilterGroupAttribute defaultAttribute)
        {
            return Equals(EditorType, defaultAttribute.EditorType);
        }
    }
}
