/*
 * Declares one read-write Boolean, Grow, for any implementing type.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Model {
	#region IGrowPr
	public interface IGrowPr {
		bool Grow { get; set; }
	}
	#endregion
}
