/*
 * Maps a status's DisplayName to the "DisplayName" field; reads pass the string through unchanged,
 * and writes convert the incoming value with ValueToString.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentStatusDisplayNameMapping
	public class AppointmentStatusDisplayNameMapping : StringPropertyMapping {
		public override string Name { get { return "DisplayName"; } set { } }
		public override object GetValueCore(object obj) {
			IAppointmentStatus status = (IAppointmentStatus)obj;
			return GetValueViaConverter(status.DisplayName, status, x => x);
		}
		public override void SetValueCore(object obj, object val) {
			((IAppointmentStatus)obj).DisplayName = SetValueViaConverter(val, DataContext, x => ValueToString(x));
		}
	}
	#endregion
}
