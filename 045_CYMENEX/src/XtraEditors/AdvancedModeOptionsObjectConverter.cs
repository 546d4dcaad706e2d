/*
 * Hides the three auto-complete entries from the property grid for an advanced-mode options object
 * unless its owning instance is one of three repository item types. GetProperties starts from the
 * base expandable descriptor list. It returns that list untouched for those owners, and otherwise
 * rebuilds it without the matching entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    ///   <para> A custom converter for the <see cref="TextEditAdvancedModeOptions"/> class. </para>
    /// </summary>
    public class AdvancedModeOptionsObjectConverter : ExpandableObjectConverter
    {
        static readonly string CYMENEXPrefix = "CYMENEX";
        static readonly string AutoCompleteSourceDisplayName = "AutoCompleteSource";
        static readonly string AutoCompleteModeDisplayName = "AutoCompleteMode";
        static readonly string AutoCompleteCustomSourceDisplayName = "AutoCompleteCustomSource";
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            var props = base.GetProperties(context, value, attributes);
            var instance = context?.Instance;
            // Without a property descriptor or an owning instance there is no owner type to test,
            // so the full list is returned.
            if (context?.PropertyDescriptor == null || instance == null)
                return props;
            Type type = instance.GetType();
            string ns = type.Namespace;
            // A type from outside the CYMENEX namespaces is treated as a subclass of a toolkit
            // item, and its base type is compared instead. Only one level is climbed.
            if (ns != null && !ns.StartsWith(CYMENEXPrefix))
                type = type.GetBaseType();
            // These are exact type tests, not inheritance checks. A type inside the CYMENEX
            // namespaces that derives from RepositoryItemTextEdit fails all three and gets the
            // filtered list.
            if (type == typeof(RepositoryItemTextEdit) ||
                type == typeof(RepositoryItemButtonEdit) ||
                type == typeof(RepositoryItemMemoEdit))
                return props;
            var propsList = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor desc in props) {
                string displayName = desc.DisplayName;
                // string.Equals on two strings is ordinal and case-sensitive, so only display
                // names that match one of the three constants exactly are dropped.
                if (string.Equals(displayName, AutoCompleteSourceDisplayName) ||
                    string.Equals(displayName, AutoCompleteModeDisplayName) ||
                    string.Equals(displayName, AutoCompleteCustomSourceDisplayName))
                    continue;
                propsList.Add(desc);
            }
            return new PropertyDescriptorCollection(propsList.ToArray());
        }
    }
}
