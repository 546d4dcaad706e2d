/*
 * Marks a pane area side as inner, carrying scale break options, or outer, carrying none. Two
 * sides are equal when their options are equal and the inner flag matches, and the hash code
 * combines those same two values.
 */
namespace CYMENEX.Charts.Native;

public class PaneAreaSide {
	public static PaneAreaSide CreateInner(IScaleBreakOptions options) {
		return new PaneAreaSide(options, true);
	}
	public static PaneAreaSide CreateOuter() {
		return new PaneAreaSide(null, false);
	}
	readonly IScaleBreakOptions options;
	readonly bool isInner;
	public IScaleBreakOptions Options {
		get { return this.options; }
	}
	public bool IsInner {
		get { return this.isInner; }
	}
	public PaneAreaSide(IScaleBreakOptions options, bool isInner) {
		this.options = options;
		this.isInner = isInner;
	}
	public override bool Equals(object obj) {
		if(!(obj is PaneAreaSide))
			return false;
		PaneAreaSide other = (PaneAreaSide)obj;
		return Object.Equals(other.options, this.options) && other.isInner == this.isInner;
	}
	public override int GetHashCode() {
		return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(this.options, this.isInner);
	}
}
