/*
 * Keeps pivot cache formulas consistent and checks what they may contain. Two visitors rewrite
 * SxName tokens past a given field or shared-item index, another collects the field indices those
 * tokens refer to, and a shared filter rejects tokens that reference cells, names, tables or
 * listed function codes. The remaining types are plain lists and value holders for cache
 * dimensions, KPIs, maps, measure groups and unique names.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.Office;
	using CYMENEX.Utils;
	/// <summary>
	/// Acts only on SxName tokens whose item pair has the given field index. The item at
	/// sharedItemIndex becomes a bare token with index -1. Higher items move down by one. For
	/// example, with sharedItemIndex 2, item 5 becomes 4 and item 1 is left unchanged.
	/// </summary>
	public class PivotSxNameThingItemMoveVisitor : ReplaceThingsPRNVisitor {
		readonly int sharedItemIndex;
		readonly int fieldIndex;
		public PivotSxNameThingItemMoveVisitor(int fieldIndex, int sharedItemIndex, WorkbookDataContext dataContext) : base(dataContext) {
			this.sharedItemIndex = sharedItemIndex;
			this.fieldIndex = fieldIndex;
		}
		public override void Visit(ParsedThingSxName thing) {
			base.Visit(thing);
			if(thing.ItemPair != null && thing.ItemPair.FieldIndex == fieldIndex) {
				if(thing.ItemPair.ItemIndex == sharedItemIndex)
					ReplaceCurrentExpression(new ParsedThingSxName(-1));
				else if(thing.ItemPair.ItemIndex > sharedItemIndex)
					ReplaceCurrentExpression(new ParsedThingSxName(-1) { ItemPair = new ItemPair(thing.ItemPair.FieldIndex, thing.ItemPair.ItemIndex - 1) });
			}
		}
	}
	public class PivotCacheDimensionCollection : List<PivotCacheDimension> {
		public PivotCacheDimensionCollection(int capacity) : base(capacity) { }
		public PivotCacheDimensionCollection() {}
	}
	public class PivotCacheKpiCollection : List<PivotCacheKpi> {
		public PivotCacheKpiCollection() { }
	}
	public class PivotCacheDimensionMapCollection : List<PivotCacheDimensionMap> {
		public PivotCacheDimensionMapCollection(int capacity) : base(capacity) { }
		public PivotCacheDimensionMapCollection() {}
	}
	public class PivotCacheMeasureGroupCollection : List<PivotCacheMeasureGroup> {
		public PivotCacheMeasureGroupCollection(int capacity) : base(capacity) { }
		public PivotCacheMeasureGroupCollection() {}
	}
	public class PivotCacheFieldUniqueNamesCollection : UndoableCollection<PivotCacheFieldUniqueName> {
		public PivotCacheFieldUniqueNamesCollection(DocumentModel documentModel)
			: base(documentModel) { }
	}
	public class PivotCacheFieldUniqueName {
		public int CacheItemIndex { get; set; }
		public string UniqueName { get; set; }
	}
	public class PivotCacheMemberPropertiesMap : List<int> {
		public PivotCacheMemberPropertiesMap() { }
	}	
	public class SxNameFieldIndicesVisitor : ParsedThingVisitor {
		HashSet<int> sxNamefieldIndices;
		/// <summary>
		/// A token's own Index wins when it is non-negative. Otherwise the item pair's field index
		/// is used. A token with a negative index and no pair adds nothing.
		/// </summary>
		public override void Visit(ParsedThingSxName thing) {
			var index = thing.Index;
			if(index < 0 && thing.ItemPair != null) {
				index = thing.ItemPair.FieldIndex;
			}
			if(index >= 0)
				sxNamefieldIndices.Add(index);
			base.Visit(thing);
		}
		public List<int> GetFieldIndices(ParsedExpression expression) {
			// The set is recreated on every call, so indices never carry over between expressions
			// and duplicates collapse to one entry.
			sxNamefieldIndices = new HashSet<int>();
			Process(expression);
			// The order of the returned list follows the HashSet and is not sorted.
			return new List<int>(sxNamefieldIndices);
		}
	}
	public class PivotCacheFieldFormulaExpressionFilter : IExpressionFilter {
		static readonly HashSet<Type> disallowedPtgTable = CreateDisallowedPtgTable();
		static readonly object syncRoot = new object();
		static PivotCacheFieldFormulaExpressionFilter instance;
		static HashSet<Type> CreateDisallowedPtgTable() {
			var table = new HashSet<Type>();
			table.Add(typeof(ParsedThingExp));
			table.Add(typeof(ParsedThingTable));
			table.Add(typeof(ParsedThingTableExt));
			table.Add(typeof(ParsedThingUnion));
			table.Add(typeof(ParsedThingIntersect));
			table.Add(typeof(ParsedThingUnion));
			table.Add(typeof(ParsedThingRange));
			table.Add(typeof(ParsedThingArray));
			table.Add(typeof(ParsedThingAttrSpaceSemi));
			table.Add(typeof(ParsedThingAttrSemi));
			table.Add(typeof(ParsedThingRef));
			table.Add(typeof(ParsedThingRefErr));
			table.Add(typeof(ParsedThingRef3d));
			table.Add(typeof(ParsedThingArea));
			table.Add(typeof(ParsedThingAreaErr));
			table.Add(typeof(ParsedThingArea3d));
			table.Add(typeof(ParsedThingErr3d));
			table.Add(typeof(ParsedThingAreaErr3d));
			table.Add(typeof(ParsedThingName));
			table.Add(typeof(ParsedThingNameX));
			 return table;
		}
		/// <summary>
		/// Created lazily under double-checked locking, so all callers share one stateless filter.
		/// </summary>
		public static PivotCacheFieldFormulaExpressionFilter Instance {
			get { 
				if (instance == null) {
					lock (syncRoot) {
						if (instance == null) instance = new PivotCacheFieldFormulaExpressionFilter();
					}
				}
				return instance; 
			}
		}
		PivotCacheFieldFormulaExpressionFilter() { }
		public ModelErrorType CheckExpression(ParsedExpression expression) {
			// Tokens are checked in order and the first failing one decides the error; an empty
			// expression yields None.
			for (int i = 0; i < expression.Count; i++) {
				IParsedThing thing = expression[i];
				// The name test runs before the table lookup, so a ParsedThingName reports a
				// missing item name rather than a reference error.
				if (thing is ParsedThingName)
					return ModelErrorType.PivotItemNameCannotBeFound;
				if (thing is ParsedThingElfBase || thing is ParsedThingMemBase || disallowedPtgTable.Contains(thing.GetType()))
					return ModelErrorType.PivotFormulaContainsReferences;
				if (!CheckFunction(thing))
					return ModelErrorType.PivotFormulaContainsIllegalFunction;
			}
			return ModelErrorType.None;
		}
		/// <summary>
		/// Only ParsedThingFunc tokens can fail. The listed codes and the range 40 to 45 inclusive
		/// are rejected; any other token passes.
		/// </summary>
		bool CheckFunction(IParsedThing currentThing) {
			var funcThing = currentThing as ParsedThingFunc;
			if (funcThing != null) {
				if ((funcThing.FuncCode == 47) || (funcThing.FuncCode == 189) || (funcThing.FuncCode == 195)
					|| (funcThing.FuncCode == 196) || (funcThing.FuncCode == 199) || (funcThing.FuncCode == 255) || (funcThing.FuncCode == 358)) return false;
				if ((funcThing.FuncCode >= 40) && (funcThing.FuncCode <= 45)) return false;
			}
			return true;
		}
	}
	#region PivotSxNameThingMoveVisitor
	/// <summary>
	/// Unlike the item visitor, this compares the token's own Index with fieldIndex. With
	/// fieldIndex 3, index 3 becomes -1, index 7 becomes 6, and index 2 stays as it is.
	/// </summary>
	public class PivotSxNameThingMoveVisitor : ReplaceThingsPRNVisitor {
		readonly int fieldIndex;
		public PivotSxNameThingMoveVisitor(int fieldIndex, WorkbookDataContext dataContext)
			: base(dataContext) {
			this.fieldIndex = fieldIndex;
		}
		public override void Visit(ParsedThingSxName thing) {
			base.Visit(thing);
			if (thing.Index == fieldIndex)
				ReplaceCurrentExpression(new ParsedThingSxName(-1));
			else if (thing.Index > fieldIndex)
				ReplaceCurrentExpression(new ParsedThingSxName(thing.Index - 1));
		}
	}
	#endregion
}
