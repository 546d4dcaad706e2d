/*
 * Hides the per-part time settings (Allow, Min and Max for days through milliseconds, plus
 * TimeEditStyle) from the property listing of a RepositoryItemTimeSpanEdit when its mask type is
 * TimeSpan or TimeSpanAdvancingCaret. For any other mask type, the base expandable-object
 * properties come back as they are.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
namespace CYMENEX.XtraEditors.Repository {
    public class RepositoryItemTimeSpanEditConverter : ExpandableObjectConverter {
        /// <summary>
        /// Entries are compared with each property's DisplayName, not its Name, using an exact,
        /// case-sensitive match.
        /// </summary>
        string[] IgnoredProperties = new[] { "AllowEditDays", "AllowEditHours", "AllowEditMinutes", "AllowEditSeconds", "AllowEditMilliseconds", "MaxDays", "MaxHours", "MaxMinutes", "MaxSeconds", "MaxMilliseconds", "MinDays", "MinHours", "MinMinutes", "MinSeconds", "MinMilliseconds", "TimeEditStyle", };
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            // The cast throws InvalidCastException when value is some other type.
            RepositoryItemTimeSpanEdit repItem = (RepositoryItemTimeSpanEdit)value;
            PropertyDescriptorCollection baseProperties = base.GetProperties(context, value, attributes);
            if (repItem.Mask.MaskType == XtraEditors.Mask.MaskType.TimeSpan || repItem.Mask.MaskType == XtraEditors.Mask.MaskType.TimeSpanAdvancingCaret) {
                // Building a fresh collection keeps the base order of the remaining properties and
                // leaves baseProperties itself unmodified.
                var res = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor item in baseProperties) {
                    if (!IgnoredProperties.Contains(item.DisplayName)) res.Add(item);
                }
                return res;
            }
            else {
                return baseProperties;
            }
        }
    }
}
