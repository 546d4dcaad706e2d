/*
 * Marks a parsed formula invalid once any visited SxName reference has a negative index; the flag
 * never resets.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public class PivotCalculatedFieldValidationVisitor : ParsedThingVisitor {
		public PivotCalculatedFieldValidationVisitor() {
			IsValid = true;
		}
		public bool IsValid { get; set; }
		public override void Visit(ParsedThingSxName thing) {
			base.Visit(thing);
			if (thing.Index < 0)
				IsValid = false;
		}
	}
}
