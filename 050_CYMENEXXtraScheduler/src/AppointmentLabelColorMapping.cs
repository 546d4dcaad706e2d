/*
 * Maps an AppointmentLabel's Color property to the "Color" field; reads and writes go through the
 * converter helpers, with AdvColorMapping choosing the stored form of the color.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler {
	#region AppointmentLabelColorMapping
	public class AppointmentLabelColorMapping : AdvColorMapping {
		public override string Name { get { return "Color"; } set { } }
		public override object GetValueCore(object obj) {
			AppointmentLabel label = (AppointmentLabel)obj;
			return GetValueViaConverter(label.Color, label, x => GetValueFromColor(x));
		}
		public override void SetValueCore(object obj, object val) {
			((AppointmentLabel)obj).Color = SetValueViaConverter(val, DataContext, x => ValueToColor(x));
		}
	}
	#endregion
}
