/*
 * Records where a parsed formula item (a cell range, defined name or table reference) sits in the
 * formula text, as a start position and length. It also lets callers resolve each item to a cell
 * range. The base class orders items by position and counts two items as equal when both position
 * and length match, whatever their subclass. Each subclass implements GetCellRange and wraps a
 * non-null result in a FormulaReferencedRange. A defined name or table that cannot be resolved
 * gives null.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
	#region ItemParsedData
	public abstract class ItemParsedData : IComparable<ItemParsedData>, IEquatable<ItemParsedData> {
		readonly int position;
		readonly int length;
		protected ItemParsedData(int position, int length) {
			this.position = position;
			this.length = length;
		}
		public int Position { get { return position; } }
		public int Length {get { return length; } }
		/// <summary>
		/// Both bounds are exclusive. For position 2 and length 3, carets 3 and 4 are inside.
		/// ContainsOrBeforePosition also accepts 5, the caret just after the item's last character.
		/// </summary>
		public bool ContainsPosition(int caretPosition) {
			return caretPosition > position && caretPosition < position + length;
		}
		public bool ContainsOrBeforePosition(int caretPosition) {
			return caretPosition > position && caretPosition <= position + length;
		}
		public int CompareTo(ItemParsedData other) {
			return Position.CompareTo(other.Position);
		}
		public bool Equals(ItemParsedData other) {
			if(other == null)
				return false;
			return Position == other.Position &&
				Length == other.Length;
		}
	}
	public class CellRangeItemParsedData : ItemParsedData, IRangeParsedData {
		readonly CellRange range;
		public CellRangeItemParsedData(CellRange range, int position, int length)
			: base(position, length) {
			this.range = range;
		}
		public CellRange Range { get { return range; } }
		public CellRangeBase GetCellRange(WorkbookDataContext context) {
			return range;
		}
		public FormulaReferencedRange GetReferencedRange(WorkbookDataContext context) {
			// A direct cell range passes false as the last argument, where the defined-name and
			// table items pass true.
			return new FormulaReferencedRange(range, Position, Length, false);
		}
	}
	public class DefinedNameItemParsedData : ItemParsedData, IRangeParsedData {
		ParsedThingName definedName;
		public DefinedNameItemParsedData(ParsedThingName definedName, int position, int length)
			: base(position, length) {
			this.definedName = definedName;
		}
		public ParsedThingName DefinedName { get { return definedName; } set { definedName = value; } }
		public CellRangeBase GetCellRange(WorkbookDataContext context) {
			// A ParsedThingNameX carries a sheet definition index that scopes the name lookup;
			// other names look up with a null sheet. The method returns null when the name is not
			// found or has no references cache; otherwise it returns the cache's calculated range.
			SheetDefinition sheetDefinition = null;
			ParsedThingNameX namex = definedName as ParsedThingNameX;
			if(namex != null)
				sheetDefinition = context.GetSheetDefinition(namex.SheetDefinitionIndex);
			DefinedNameBase definedNameBase = context.GetDefinedName(definedName.DefinedName, sheetDefinition);
			if(definedNameBase == null)
				return null;
			ReferencesCache cache = definedNameBase.GetReferencesCache(context);
			if(cache == null)
				return null;
			return cache.Calculate(context);
		}
		public FormulaReferencedRange GetReferencedRange(WorkbookDataContext context) {
			CellRangeBase cellRange = GetCellRange(context);
			if(cellRange == null)
				return null;
			return new FormulaReferencedRange(cellRange, Position, Length, true);
		}
	}
	public class TableItemParsedData : ItemParsedData, IRangeParsedData {
		readonly ParsedThingTableBase tablePtg;
		public TableItemParsedData(ParsedThingTableBase tablePtg, int position, int length)
			: base(position, length) {
			this.tablePtg = tablePtg;
		}
		/// <summary>
		/// A ParsedThingTable resolves its name through the document model; any other table pointer
		/// is cast to ParsedThingTableExt and its stored name is used.
		/// </summary>
		public string GetTableName(DocumentModel documentModel) {
			ParsedThingTable pttable = tablePtg as ParsedThingTable;
			if(pttable != null)
				return pttable.GetTableName(documentModel);
			return (tablePtg as ParsedThingTableExt).TableName;
		}
		public CellRangeBase GetCellRange(WorkbookDataContext context) {
			// An extended table reference resolves only when its sheet starts at the current
			// worksheet; otherwise the result is null.
			ParsedThingTableExt ptt = tablePtg as ParsedThingTableExt;
			if(ptt != null) {
				SheetDefinition sheet = context.GetSheetDefinition(ptt.SheetDefinitionIndex);
				if(sheet.GetSheetStart(context) != context.CurrentWorksheet)
					return null;
			}
			// The reference is pre-evaluated, and any result that is not a cell range gives null.
			VariantValue table = (tablePtg as ParsedThingTable).PreEvaluate(context);
			if(!table.IsCellRange)
				return null;
			return table.CellRangeValue;
		}
		public FormulaReferencedRange GetReferencedRange(WorkbookDataContext context) {
			CellRangeBase cellRange = GetCellRange(context);
			if(cellRange == null)
				return null;
			return new FormulaReferencedRange(cellRange, Position, Length, true);
		}
	}
	#endregion
}
