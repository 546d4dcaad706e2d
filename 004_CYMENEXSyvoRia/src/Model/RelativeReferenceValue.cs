/*
 * Value stored in a relative-reference R-tree entry: the list of dependents paired with the
 * corners that the entry's rectangle follows, with IsRelative reading through to the corners.
 */
using CYMENEX.SyvoRia.Utils.Trees;
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	public class RelativeReferenceValue
	{
		readonly ChainPrecedentList dependentsList;
		readonly Corners corners;

		public RelativeReferenceValue(ChainPrecedentList dependents, Corners corners)
		{
			this.dependentsList = dependents;
			this.corners = corners;
		}

		public ChainPrecedentList DependentsList { get { return dependentsList; } }

		public bool IsRelative { get { return corners.IsRelative; } }

		public Corners Corners { get { return corners; } }
	}
}
