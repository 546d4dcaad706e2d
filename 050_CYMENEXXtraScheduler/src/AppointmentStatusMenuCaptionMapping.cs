/*
 * Maps a status's MenuCaption to the "MenuCaption" field; reads pass the string through unchanged,
 * and writes convert the incoming value with ValueToString.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentStatusMenuCaptionMapping
	public class AppointmentStatusMenuCaptionMapping : StringPropertyMapping {
		public override string Name { get { return "MenuCaption"; } set { } }
		public override object GetValueCore(object obj) {
			IAppointmentStatus status = (IAppointmentStatus)obj;
			return GetValueViaConverter(status.MenuCaption, status, x => x);
		}
		public override void SetValueCore(object obj, object val) {
			((IAppointmentStatus)obj).MenuCaption = SetValueViaConverter(val, DataContext, x => ValueToString(x));
		}
	}
	#endregion
}
