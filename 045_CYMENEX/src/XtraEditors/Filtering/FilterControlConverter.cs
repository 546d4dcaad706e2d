/*
 * Type converter that supplies the drop-down choices for a property holding a filterable data
 * source. It collects the choices from the design container and from the ReferenceConverter base,
 * which is built for IListSource.
 */
using CYMENEX.Data.Filtering.Helpers;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Filtering {
    public class FilterControlConverter : ReferenceConverter {
        public FilterControlConverter() : base(typeof(IListSource)) { }
        protected virtual IContainer GetContainer(ITypeDescriptorContext context) {
            // Returns the context's container, or null when either the context or its container is
            // missing.
            if(context == null) return null;
            if(context.Container != null) return context.Container;
            else return null;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            IContainer cont = GetContainer(context);
            // With no container, the result is null rather than an empty collection.
            if(cont == null) return null;
            ArrayList containerList = new ArrayList();
            // The leading null entry gives the list a "none" choice.
            containerList.Add(null);
            foreach(IComponent value in cont.Components) {
                if(value is IFilteredComponent || value is IFilteredXtraBindingList || value is DataTable || value is IBindingListView) {
                    containerList.Add(value);
                    continue;
                }
                // A provider contributes its own filtered components instead of itself. These are
                // added without any duplicate check.
                if(value is IFilteredComponentsProvider) {
                    IFilteredComponentsProvider provider = (IFilteredComponentsProvider)value;
                    containerList.AddRange(provider.GetFilteredComponents());
                }
            }
            // Merges the base converter's references that match the accepted list types. It skips
            // any that were already collected from the container, so the same table is not listed
            // twice.
            foreach(object value in base.GetStandardValues(context)) {
                if(value is IFilteredXtraBindingList || value is DataTable || value is IBindingListView) {
                    if(!containerList.Contains(value))
                        containerList.Add(value);
                }
            }
            return new TypeConverter.StandardValuesCollection(containerList);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }
    }
}
