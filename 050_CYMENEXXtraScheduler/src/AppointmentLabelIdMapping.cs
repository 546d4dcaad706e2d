/*
 * Maps a label's Id to the "Id" field; reads cast to IAppointmentLabel, but writes go through
 * IIdProvider.SetId, so the target must implement both.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentLabelIdMapping
	public class AppointmentLabelIdMapping : ObjectPropertyMapping {
		public override string Name { get { return "Id"; } set { } }
		public override object GetValueCore(object obj) {
			IAppointmentLabel label = (IAppointmentLabel)obj;
			return GetValueViaConverter(label.Id, label, x => x); 
		}
		public override void SetValueCore(object obj, object val) {
			((IIdProvider)obj).SetId(SetValueViaConverter(val, DataContext, x => ValueToObject(x)));
		}
	}
	#endregion
}
