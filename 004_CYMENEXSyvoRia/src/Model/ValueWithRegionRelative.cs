/*
 * Adds to a region-tagged dependents list the corners of its reference. Callers can then ask
 * whether either corner or both are relative, and ToString shows the corners with the region,
 * value and relationship.
 */
using CYMENEX.SyvoRia.Utils.Trees;

#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	public class ValueWithRegionRelative : ValueWithRegion<ChainPrecedentList>
	{
		private readonly Corners corners;

		public ValueWithRegionRelative(ChainPrecedentList value,
			RegionBounds region, IntersectionCheckResult relationship, Corners corners)
			: base(value, region, relationship)
		{
			this.corners = corners;
		}

		public Corners Corners { get { return corners; } }
		public bool IsRelative { get { return corners.IsRelative; } }
		public bool IsFullyRelative { get { return corners.IsFullyRelative; } }

		public override string ToString()
		{
			return $"Region: {Region}, value: {Value}, {corners}, {Relationship}";
		}
	}
}
