/*
 * Pairs a ParsedThingAttrIfError token with a ThingPosition, and MoveOffset shifts that token's
 * Offset by the delta, so an Offset of 10 moved by -3 becomes 7.
 */
using CYMENEX.Office.Core.Internal;
using CYMENEX.SyvoRia.Model.Internal_NameSpace;

namespace CYMENEX.SyvoRia.Model {
	#region AttrIfErrorThingPosition
	public class AttrIfErrorThingPosition : AttrThingPosition {
		ParsedThingAttrIfError thing;
		public AttrIfErrorThingPosition(ParsedThingAttrIfError thing, ThingPosition position)
			: base(position) {
			this.thing = thing;
		}
		public ParsedThingAttrIfError Thing {
			get { return thing; }
			set { thing = value; }
		}
		public override void MoveOffset(int delta) {
			thing.Offset += delta;
		}
	}
	#endregion
}
