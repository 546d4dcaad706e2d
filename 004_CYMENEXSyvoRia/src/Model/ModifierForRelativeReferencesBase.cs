/*
 * Base for the insert and remove modifiers. It holds one operation's axis, shift and region, plus
 * a second region derived by GetExtended along the axis. It gathers the dependents of touched
 * entries into a set that callers read after the change.
 */
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils.Trees;
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	public abstract class ModifierForRelativeReferencesBase
	{
		readonly HashSet<ICell> cellsToRenew;
		readonly RegionBounds insertedRegion;
		readonly RegionBounds extendedRegion;
		readonly Axis axis;
		readonly int shift;
		readonly bool saveCellsForRenew;

		protected ModifierForRelativeReferencesBase(Axis axis, int shift,
			RegionBounds insertedRegion, bool saveCellsForRenew)
		{
			this.axis = axis;
			this.insertedRegion = insertedRegion;
			this.extendedRegion = this.insertedRegion.GetExtended(axis);
			this.shift = shift;
			this.saveCellsForRenew = saveCellsForRenew;
			this.cellsToRenew = new HashSet<ICell>();
		}

		protected RegionBounds InsertedRegion { get { return insertedRegion; } }
		protected RegionBounds ExtendedRegion { get { return extendedRegion; } }
		protected Axis Axis { get { return axis; } }
		protected int Shift { get { return shift; } }
		protected bool SaveCellsForRenew { get { return saveCellsForRenew; } }
		public HashSet<ICell> CellsToRenews { get { return cellsToRenew; } }

		/// <summary>
		/// Does nothing unless saveCellsForRenew was set; the HashSet keeps each cell once even
		/// when several entries share it.
		/// </summary>
		protected void SaveCellsForRenews(ChainPrecedentList dependents)
		{
			if (saveCellsForRenew)
			{
				foreach (ICell cell in dependents)
					cellsToRenew.Add(cell);
			}
		}
	}
}
