/*
 * Appointment-label custom field mapping whose only change to the base class is the design-time
 * metadata on Member. That metadata is an empty default, a type converter that supplies label
 * column names, and change notification that is passed to the owning property. Each constructor
 * simply forwards its arguments to the base.
 */
using System.ComponentModel;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler;
namespace CYMENEX.XtraScheduler
{
    #region AppointmentLabelCustomFieldMapping

    public class AppointmentLabelCustomFieldMapping : CustomFieldMappingBase<AppointmentLabel>
    {
        public AppointmentLabelCustomFieldMapping()
            : base()
        {
        }
        public AppointmentLabelCustomFieldMapping(string name, string member)
            : base(name, member)
        {
        }
        public AppointmentLabelCustomFieldMapping(string name, string member, FieldValueType valueType)
            : base(name, member, valueType)
        {
        }

        [
        DefaultValue(""),
        TypeConverter(typeof(AppointmentLabelColumnNameConverter)),
        NotifyParentProperty(true)
        ]
        public override string Member
        {
            get { return base.Member; }
            set { base.Member = value; }
        }
    }
    #endregion
}
