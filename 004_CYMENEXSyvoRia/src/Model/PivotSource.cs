/*
 * Defines list types for pivot cache parts and two types with behaviour. The named-set settings
 * holder reports whether it differs from its defaults and copies itself from another instance. The
 * record value list clones item by item and converts each value against the cache field at the
 * same position.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model
{
    public class PivotCacheHierarchyCollection : List<PivotCacheHierarchy> {
		public PivotCacheHierarchyCollection() : base() { }
	}
	public class PivotCacheFieldUsageCollection : List<int> {
		public PivotCacheFieldUsageCollection() : base() { }
		public PivotCacheFieldUsageCollection(int capacity) : base(capacity) { }
		public PivotCacheFieldUsageCollection(IEnumerable<int> collection) : base(collection) { }
	}
	public class PivotCacheGroupingLevelCollection : List<PivotCacheGroupingLevel> {
		public PivotCacheGroupingLevelCollection() : base() { }
	}
	public class PivotCacheGroupCollection : List<PivotCacheGroup> {
		public PivotCacheGroupCollection() : base() { }
	}
	public class PivotCacheGroupMemberCollection : List<PivotCacheGroupMember> {
		public PivotCacheGroupMemberCollection() : base() { }
	}
	public class PivotCacheNamedSets {
		public  PivotCacheNamedSets()
		{
			// Hiers starts empty rather than null, which IsNotDefault and CopyFrom rely on when
			// they read its Count.
			Hiers =new List<int>();
		}
		public bool FlattenHierarchies { get; set; } = true;			
		public bool MeasureSet { get; set; } = false;			
		public bool HierarchizeDistinct { get; set; } = true;
		public bool Ignorable { get; set; } = false;
		
		public List<int> Hiers {get;set;}
		
		/// <summary>
		/// True when any flag differs from its initializer default or Hiers has entries; e.g. all
		/// flags at default with Hiers [3] gives true.
		/// </summary>
		public bool IsNotDefault {get {return (Ignorable ||HierarchizeDistinct==false|| MeasureSet==true || FlattenHierarchies==false || Hiers.Count>0);}}
		
		public void CopyFrom(PivotCacheNamedSets source)
		{
			FlattenHierarchies=source.FlattenHierarchies;
			MeasureSet=source.MeasureSet;
			HierarchizeDistinct= source.HierarchizeDistinct;
			Ignorable = source.Ignorable;
			// Builds a new list rather than sharing the source's, so later edits to one object's
			// Hiers leave the other unchanged.
			Hiers = new List<int>(source.Hiers.Count);
			for(int i=0;i<source.Hiers.Count;i++)
			Hiers.Add(source.Hiers[i]);
		}
	}
	public class PivotCacheRecordValueCollection : List<IPivotCacheRecordValue>, ICloneable<PivotCacheRecordValueCollection> {
		public PivotCacheRecordValueCollection() : base() { }
		public PivotCacheRecordValueCollection(int capacity) : base(capacity) { }
		public PivotCacheRecordValueCollection(IEnumerable<IPivotCacheRecordValue> collection) : base(collection) { }
		#region ICloneable<PivotCacheRecordValueCollection> Members
		public PivotCacheRecordValueCollection Clone() {
			// Presized to Count and filled with each item's Clone, so the result holds the clones
			// rather than the original items.
			PivotCacheRecordValueCollection result = new PivotCacheRecordValueCollection(Count);
			foreach (IPivotCacheRecordValue item in this)
				result.Add(item.Clone());
			return result;
		}
		#endregion
		#region GetValuesEnumerator
		/// <summary>
		/// Pairs value i with cacheFields[i] by position, so cacheFields needs at least Count
		/// entries; each conversion runs only when the enumerator advances.
		/// </summary>
		public IEnumerator<VariantValue> GetValuesEnumerator(PivotCacheFieldsCollection cacheFields, WorkbookDataContext dataContext) {
			for (int i = 0; i < Count; i++)
				yield return this[i].ToVariantValue(cacheFields[i], dataContext);
			}
		#endregion
	}
}
