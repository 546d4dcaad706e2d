/*
 * Attribute tokens count as equal whenever their runtime types match, ignoring all other state.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ParsedThingAttrBase (abstract class)
	public abstract class ParsedThingAttrBase : ParsedThingBase {
		#region IParsedThing
		public override bool IsEqual(IParsedThing obj) {
			return GetType() == obj.GetType();
		}
		#endregion
	}
	#endregion
}
