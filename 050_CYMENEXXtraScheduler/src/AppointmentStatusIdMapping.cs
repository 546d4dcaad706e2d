/*
 * Maps a status's Id to the "Id" field; reads use IAppointmentStatus, while writes call
 * IIdProvider.SetId, so the object must implement both.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentStatusIdMapping
	public class AppointmentStatusIdMapping : ObjectPropertyMapping {
		public override string Name { get { return "Id"; } set { } }
		public override object GetValueCore(object obj) {
			IAppointmentStatus status = (IAppointmentStatus)obj;
			return GetValueViaConverter(status.Id, status, x => x);
		}
		public override void SetValueCore(object obj, object val) {
			((IIdProvider)obj).SetId(SetValueViaConverter(val, DataContext, x => ValueToObject(x)));
		}
	}
	#endregion
}
