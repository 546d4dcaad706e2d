/*
 * Maps a label's DisplayName to the "DisplayName" field; reads pass the string through unchanged,
 * and writes turn the incoming value into a string with ValueToString.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentLabelDisplayNameMapping
	public class AppointmentLabelDisplayNameMapping : StringPropertyMapping {
		public override string Name { get { return "DisplayName"; } set { } }
		public override object GetValueCore(object obj) {
			IAppointmentLabel label = (IAppointmentLabel)obj;
			return GetValueViaConverter(label.DisplayName, label, x => x);
		}
		public override void SetValueCore(object obj, object val) {
			((IAppointmentLabel)obj).DisplayName = SetValueViaConverter(val, DataContext, x => ValueToString(x));
		}
	}
	#endregion
}
