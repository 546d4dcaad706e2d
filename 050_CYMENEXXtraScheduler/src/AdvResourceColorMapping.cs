/*
 * Maps a Resource's color to the "Color" field, reading it through GetColor and writing it through
 * SetColor, with AdvColorMapping choosing the stored form inside the converter calls.
 */
using System.Drawing;

namespace CYMENEX.XtraScheduler {
	#region AdvResourceColorMapping
	public class AdvResourceColorMapping : AdvColorMapping {
		public override string Name { get { return "Color"; } set { } }
		public override object GetValueCore(object obj) {
			Resource resource = (Resource)obj;
			return GetValueViaConverter(resource.GetColor(), resource, x => GetValueFromColor(x));
		}
		public override void SetValueCore(object obj, object val) {
			((Resource)obj).SetColor(SetValueViaConverter(val, DataContext, x => ValueToColor(x)));
		}
	}
	#endregion
}
