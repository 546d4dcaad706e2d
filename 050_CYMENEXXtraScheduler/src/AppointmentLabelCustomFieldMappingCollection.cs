/*
 * Typed collection of label custom field mappings that narrows the base indexers and Add to the
 * label mapping type. Lookups cast, so a base item of another mapping type would throw
 * InvalidCastException here.
 */
namespace CYMENEX.XtraScheduler
{
    #region AppointmentLabelCustomFieldMappingCollection

    public class AppointmentLabelCustomFieldMappingCollection : CustomFieldMappingCollectionBase<AppointmentLabel>
    {
        public new AppointmentLabelCustomFieldMapping this[int index] { get { return (AppointmentLabelCustomFieldMapping)base[index]; } }
        public new AppointmentLabelCustomFieldMapping this[string name] { get { return (AppointmentLabelCustomFieldMapping)base[name]; } }
        public int Add(AppointmentLabelCustomFieldMapping mapping)
        {
            return base.Add(mapping);
        }
    }
#endregion
}
