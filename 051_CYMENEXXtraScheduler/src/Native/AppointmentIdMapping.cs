/*
 * Maps the appointment's Id under the fixed name Id. Writes go through IIdProvider.SetId, and a
 * constructor flag decides what CommitToDataSource reports.
 */
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {
    public class AppointmentIdMapping : ObjectPropertyMapping {
        bool commitToDataSource;
        /// <summary>
        /// The parameterless constructor sets commitToDataSource to true.
        /// </summary>
        public AppointmentIdMapping() : this(true) { }
        public AppointmentIdMapping(bool commitToDataSource) {
            this.commitToDataSource = commitToDataSource;
        }
        public override string Name { get { return "Id"; } set { } }
        protected internal override bool CommitToDataSource { get { return commitToDataSource; } }
        public override object GetValueCore(object obj) {
            Appointment apt = (Appointment)obj;
            return GetValueViaConverter(apt.Id, apt, (x) => x);
        }
        public override void SetValueCore(object obj, object val) {
            ((IIdProvider)(Appointment)obj).SetId(SetValueViaConverter(val, DataContext, (x) => ValueToObject(x)));
        }
    }
}
