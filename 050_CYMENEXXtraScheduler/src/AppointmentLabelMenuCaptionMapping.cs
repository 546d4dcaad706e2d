/*
 * Maps a label's MenuCaption to the "MenuCaption" field; reads pass the string through unchanged,
 * and writes convert the incoming value with ValueToString.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentLabelMenuCaptionMapping
	public class AppointmentLabelMenuCaptionMapping : StringPropertyMapping {
		public override string Name { get { return "MenuCaption"; } set { } }
		public override object GetValueCore(object obj) {
			IAppointmentLabel label = (IAppointmentLabel)obj;
			return GetValueViaConverter(label.MenuCaption, label, x => x);
		}
		public override void SetValueCore(object obj, object val) {
			((IAppointmentLabel)obj).MenuCaption = SetValueViaConverter(val, DataContext, x => ValueToString(x));
		}
	}
	#endregion
}
