/*
 * Indexes the cells of one worksheet range by value, so lookup criteria can find matching cells
 * without scanning the range again. Calculated numbers and texts go into two B+ trees, and
 * booleans and errors go into lists by value; every stored position is relative to the range's
 * top-left corner. TryBuild fills these from the calculation chain and can stop partway, keeping
 * the unread part so that a later call resumes there; Broken reports that state. FillEmpty builds
 * the empty-cell list and FillConverted builds the text-as-number map, each on demand, and the Get
 * methods read all of these. CachedVariantValueTreeSearchResult carries the matches and keeps
 * empty-cell positions in a separate list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Utils.BPlusTree;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model {
	public class CachedVariantValueTree {
		/// <summary>
		/// Bit flags, stored in builded, for each part of the index that has been filled; Default
		/// means nothing has been built yet.
		/// </summary>
		enum DataType
		{
			Default = 0,
			Numeric = 0x01,
			String = 0x02,
			Boolean = 0x04,
			Error = 0x08,
			Empty = 0x10,
			Converted = 0x20
		}

		DocumentModel documentModel;
		readonly CellRange range;
		/// <summary>
		/// Numeric and text cells are kept in two separate trees built with the same comparer type;
		/// the text tree is keyed by the value GetTextValue returns, not by the raw cell value.
		/// </summary>
		BPlusTree<VariantValue, ColumnRowIndexes> numericTree;
		BPlusTree<VariantValue, ColumnRowIndexes> stringTree;
		/// <summary>
		/// Filled only by FillConverted: maps the number a text cell converts to onto that cell's
		/// positions.
		/// </summary>
		readonly Dictionary<VariantValue, List<ColumnRowIndexes>> convertedNumbers;
		/// <summary>
		/// Slot 0 holds FALSE cells and slot 1 holds TRUE cells; a slot stays null until a cell of
		/// that value is seen.
		/// </summary>
		List<ColumnRowIndexes>[] boolValues;
		/// <summary>
		/// Indexed by the integer value of the error type, so the seven slots cover types 0 to 6;
		/// each slot stays null until it is used.
		/// </summary>
		List<ColumnRowIndexes>[] errorValues;
		/// <summary>
		/// Null until FillEmpty runs.
		/// </summary>
		List<ColumnRowIndexes> emptyValues;
		int cellsCount;
		/// <summary>
		/// Counts distinct numeric and text keys only, while cellsCount counts every indexed cell,
		/// booleans and errors included.
		/// </summary>
		int valuesCount;
		/// <summary>
		/// The part of the range that TryBuild has not yet read; null once the whole range is
		/// indexed.
		/// </summary>
		CellRangeBase remainingRange;
		DataType builded;

		public CachedVariantValueTree(CellRange range, DocumentModel documentModel, int degree) {
			this.documentModel = documentModel;
			this.range = range;
			// Starts as a copy of the whole range, so Broken is true until TryBuild completes.
			this.remainingRange = (CellRangeBase)range.Clone();
			this.numericTree = new BPlusTree<VariantValue, ColumnRowIndexes>(degree, new DefaultVariantValueComparer(documentModel.SharedStringTable));
			this.stringTree = new BPlusTree<VariantValue, ColumnRowIndexes>(degree, new DefaultVariantValueComparer(documentModel.SharedStringTable));
			this.boolValues = new List<ColumnRowIndexes>[2];
			this.errorValues = new List<ColumnRowIndexes>[7];
			this.convertedNumbers = new Dictionary<VariantValue, List<ColumnRowIndexes>>();
			this.cellsCount = 0;
			this.valuesCount = 0;
			this.builded = DataType.Default;
		}

		public int ValuesCount { get { return this.valuesCount; } }
		public int CellsCount { get { return this.cellsCount; } }
		public bool Broken { get { return remainingRange != null; } }
		public bool EmptyFilled { get { return ((builded & DataType.Empty) > 0); } }
		public bool ConvertedBuilded { get { return ((builded & DataType.Converted) > 0); } }


		/// <summary>
		/// Runs once: after the first call the Empty flag is set, and later calls do nothing.
		/// </summary>
		public void FillEmpty() {
			if ((builded & DataType.Empty) == 0) {
				emptyValues = new List<ColumnRowIndexes>();
				// Only cells inside the worksheet's data range are read; cells outside it are
				// listed as empty without being read.
				CellRange dataRange = ((Worksheet)range.Worksheet).GetDataRange();
				if (dataRange != null) {
					VariantValue intersection = this.range.IntersectionWith(dataRange);
					if (intersection.IsCellRange) {
						if (intersection.CellRangeValue != null) {
							CellRange intersectionRange = (CellRange)intersection.CellRangeValue;
							// Positions inside the intersection are shifted back to be relative to
							// this.range, matching the other lists.
							for (int i = 0; i < intersectionRange.Width; i++) {
								for (int j = 0; j < intersectionRange.Height; j++) {
									if (intersectionRange.GetCellValueRelativeInRange(i, j).IsEmpty)
										emptyValues.Add(new ColumnRowIndexes(i + intersectionRange.LeftColumnIndex - this.range.LeftColumnIndex, j + intersectionRange.TopRowIndex - this.range.TopRowIndex));
								}
							}
						}
					}
				}
				// If the worksheet has no data range, every cell of the range is listed as empty.
				CellRangeBase notIntersected = this.range;
				if (dataRange != null)
					notIntersected = this.range.ExcludeRange(dataRange);
				if (notIntersected != null) {
					foreach (CellRange item in notIntersected.GetAreasEnumerable()) {
						// Raises the capacity once per area to fit all its cells; for example, a 3
						// by 4 area raises it by 12.
						emptyValues.Capacity = emptyValues.Count + (int)item.CellCount;
						int offsetColumn = item.LeftColumnIndex - this.range.LeftColumnIndex;
						int offsetRow = item.TopRowIndex - this.range.TopRowIndex;
						for (int i = 0; i < item.Width; i++) {
							for (int j = 0; j < item.Height; j++)
								emptyValues.Add(new ColumnRowIndexes(i + offsetColumn, j + offsetRow));
						}
					}
				}
				builded |= DataType.Empty;
			}
		}

		/// <summary>
		/// Reads each existing cell's stored value, not its calculated value, and keeps only texts
		/// whose conversion to a number is not an error. For example, two cells holding text that
		/// converts to 5 are both stored under the key 5.
		/// </summary>
		public void FillConverted() {
			if ((builded & DataType.Converted) == 0) {
				foreach (ICellBase cell in this.range.GetExistingCellsEnumerable()) {
					if (cell.Value.Type == VariantValueType.InlineText || cell.Value.Type == VariantValueType.SharedString) {
						VariantValue value = (VariantValue)cell.Value.GetTextValue(documentModel.SharedStringTable);
						value = value.ToNumeric(documentModel.DataContext);
						if (!value.IsError) {
							if (!convertedNumbers.ContainsKey(value))
								convertedNumbers.Add(value, new List<ColumnRowIndexes>());
							convertedNumbers[value].Add(new ColumnRowIndexes(cell.Position.Column - this.range.LeftColumnIndex, cell.Position.Row - this.range.TopRowIndex));
						}
					}
				}
				builded |= DataType.Converted;
			}
		}

		/// <summary>
		/// Returns false when the calculation chain cannot yet give a cell's value. The index built
		/// so far is kept, and the next call resumes from that cell. Once everything is built,
		/// later calls return true at once.
		/// </summary>
		public bool TryBuild() {
			if (remainingRange != null) {
				foreach (ICellBase cell in this.remainingRange.GetExistingCellsEnumerable()) {
					VariantValue cellValue;
					// On failure, the remaining range becomes the failing cell through the range's
					// right edge in its row, plus every full row below it. For example, in B2:D5 a
					// failure at C3 leaves C3:D3 plus B4:D5.
					if (!documentModel.CalculationChain.TryGetCalculatedValueInRange(cell, this.range, out cellValue)) {
						remainingRange = new CellUnion(new List<CellRangeBase> { new CellRange(this.range.Worksheet, cell.ColumnIndex, cell.RowIndex, this.range.TopRight.Column, cell.RowIndex) });
						// When the failing cell is on the range's last row, no rows remain below
						// it, so only the partial row is kept.
						if (cell.RowIndex < this.range.BottomRight.Row)
							remainingRange = remainingRange.ConcatenateWith(new CellRange(this.range.Worksheet,  this.range.TopLeft.Column, cell.RowIndex + 1, this.range.BottomRight.Column, this.range.BottomRight.Row)).CellRangeValue;
						return false;
					}
					++cellsCount;
					ColumnRowIndexes pos = new ColumnRowIndexes(cell.Position.Column - this.range.TopLeft.Column, cell.Position.Row - this.range.TopLeft.Row);
					switch (cellValue.Type) {
						case VariantValueType.Numeric:
							// The key is the calculated value, the same value the type test uses.
							if (numericTree.Search(cellValue).Count == 0)
								++valuesCount;
							numericTree.Insert(cellValue, pos);
							break;
						case VariantValueType.SharedString:
						case VariantValueType.InlineText:
							VariantValue stringValue = (VariantValue)cellValue.GetTextValue(documentModel.SharedStringTable);
							if (stringTree.Search(stringValue).Count == 0)
								++valuesCount;
							stringTree.Insert(stringValue, pos);
							break;
						case VariantValueType.Boolean:
							int boolIndex = cellValue.BooleanValue ? 1 : 0;
							if (boolValues[boolIndex] == null)
								boolValues[boolIndex] = new List<ColumnRowIndexes>();
							boolValues[boolIndex].Add(pos);
							break;
						case VariantValueType.Error:
							int errorIndex = (int)cellValue.ErrorValue.Type;
							if (errorValues[errorIndex] == null)
								errorValues[errorIndex] = new List<ColumnRowIndexes>();
							errorValues[errorIndex].Add(pos);
							break;
					}
				}
				// Reached only after every remaining cell is indexed; it marks the four value
				// parts as built and clears remainingRange, so Broken becomes false.
				builded |= DataType.Numeric | DataType.String | DataType.Boolean | DataType.Error;
				remainingRange = null;
			}
			return true;
		}

		/// <summary>
		/// Matches only cells of the same type as value, with no text-to-number conversion; the
		/// or-equal searches use it for their equal part. An empty value also attaches emptyValues,
		/// which is null if FillEmpty has not run.
		/// </summary>
		CachedVariantValueTreeSearchResult GetCellsListStrict(VariantValue value) {
			CachedVariantValueTreeSearchResult result = new CachedVariantValueTreeSearchResult();
			if (value.IsEmpty)
				result.EmptyValuesIndicesList = emptyValues;
			switch (value.Type) {
				case VariantValueType.Numeric:
					result.IndicesList.AddRange(numericTree.Search(value));
					break;
				case VariantValueType.SharedString:
				case VariantValueType.InlineText:
					VariantValue stringValue = (VariantValue)value.GetTextValue(documentModel.SharedStringTable);
					result.IndicesList.AddRange(stringTree.Search(stringValue));
					break;
				case VariantValueType.Boolean:
					int boolIndex = value.BooleanValue ? 1 : 0;
					if (boolValues[boolIndex] != null)
						result.IndicesList.AddRange(boolValues[boolIndex]);
					break;
				case VariantValueType.Error:
					if (errorValues[(int)value.ErrorValue.Type] != null)
						result.IndicesList.AddRange(errorValues[(int)value.ErrorValue.Type]);
					break;
			}
			return result;
		}

		/// <summary>
		/// A looser match than GetCellsListStrict. An empty value or the empty string attaches the
		/// empty cells. A number also matches texts that FillConverted found converting to it, and
		/// a text also matches numeric cells equal to its conversion to a number.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetCellsList(VariantValue value) {
			CachedVariantValueTreeSearchResult result = new CachedVariantValueTreeSearchResult();
			if (value.IsEmpty || value.Equals((VariantValue)string.Empty))
				result.EmptyValuesIndicesList = emptyValues;
			switch (value.Type) {
				case VariantValueType.Numeric:
					List<ColumnRowIndexes> opt = numericTree.Search(value);
					result.IndicesList.AddRange(opt);
					if (convertedNumbers.ContainsKey(value))
						result.IndicesList.AddRange(convertedNumbers[value]);
					break;
				case VariantValueType.SharedString:
				case VariantValueType.InlineText:
					VariantValue stringValue = (VariantValue)value.GetTextValue(documentModel.SharedStringTable);
					result.IndicesList.AddRange(numericTree.Search(stringValue.ToNumeric(documentModel.DataContext)));
					List<ColumnRowIndexes> opt1 = stringTree.Search(stringValue);
					result.IndicesList.AddRange(opt1);
					break;
				case VariantValueType.Boolean:
					int boolIndex = value.BooleanValue ? 1 : 0;
					if (boolValues[boolIndex] != null)
						result.IndicesList.AddRange(boolValues[boolIndex]);
					break;
				case VariantValueType.Error:
					if (errorValues[(int)value.ErrorValue.Type] != null)
						result.IndicesList.AddRange(errorValues[(int)value.ErrorValue.Type]);
					break;
			}
			return result;
		}

		/// <summary>
		/// Stays within the value's own type: numbers are compared only with numbers and texts only
		/// with texts, and empty cells are never returned. For booleans, only FALSE has greater
		/// cells, namely the TRUE cells. For errors, lower type indices count as greater, so type 3
		/// returns types 0 to 2.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetGreaterValuesCellsList(VariantValue value) {
			switch (value.Type) {
				case VariantValueType.Numeric:
					return new CachedVariantValueTreeSearchResult(numericTree.SearchGreater(value));
				case VariantValueType.SharedString:
				case VariantValueType.InlineText:
					return new CachedVariantValueTreeSearchResult(stringTree.SearchGreater((VariantValue)value.GetTextValue(documentModel.SharedStringTable)));
				case VariantValueType.Boolean:
					if (!value.BooleanValue && boolValues[1] != null)
						return new CachedVariantValueTreeSearchResult(boolValues[1]);
					break;
				case VariantValueType.Error:
					CachedVariantValueTreeSearchResult result = new CachedVariantValueTreeSearchResult();
					for (int i = 0; i < (int)value.ErrorValue.Type; i++)
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					return result;
			}
			return new CachedVariantValueTreeSearchResult();
		}

		/// <summary>
		/// Mirrors GetGreaterValuesCellsList: TRUE returns the FALSE cells, and an error returns
		/// the types above its index up to 6, so type 3 gives types 6, 5 and 4.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetLessValuesCellsList(VariantValue value) {
			switch (value.Type) {
				case VariantValueType.Numeric:
					return new CachedVariantValueTreeSearchResult(numericTree.SearchLess(value));
				case VariantValueType.SharedString:
				case VariantValueType.InlineText:
					return new CachedVariantValueTreeSearchResult(stringTree.SearchLess((VariantValue)value.GetTextValue(documentModel.SharedStringTable)));
				case VariantValueType.Boolean:
					if (value.BooleanValue && boolValues[0] != null)
						return new CachedVariantValueTreeSearchResult(boolValues[0]);
					break;
				case VariantValueType.Error:
					CachedVariantValueTreeSearchResult result = new CachedVariantValueTreeSearchResult();
					for (int i = 6; i > (int)value.ErrorValue.Type; i--)
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					return result;
			}
			return new CachedVariantValueTreeSearchResult();
		}

		/// <summary>
		/// Collects cells whose value differs. Both trees are searched for unequal keys, with the
		/// value's text form used for the string tree, and then boolean and error cells are added
		/// by type. Empty cells are attached only for a non-empty value and only after FillEmpty
		/// has run.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetUnequalValuesCellsList(VariantValue value) {
			CachedVariantValueTreeSearchResult result = new();
			if (!value.IsEmpty && this.emptyValues != null)
				result.EmptyValuesIndicesList = this.emptyValues;
			result.IndicesList.AddRange(numericTree.SearchUnequal(value));
			result.IndicesList.AddRange(stringTree.SearchUnequal((VariantValue)value.GetTextValue(documentModel.SharedStringTable)));
			// For a number, a text or None, all boolean and error cells are added; for a boolean,
			// only the opposite boolean list is added, together with all errors.
			switch (value.Type) {
				case VariantValueType.Numeric:
					if (boolValues[0] != null)
						result.IndicesList.AddRange(boolValues[0]);
					if (boolValues[1] != null)
						result.IndicesList.AddRange(boolValues[1]);
					for (int i = 0; i < 7; i++) {
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					}
					break;
				case VariantValueType.SharedString:
				case VariantValueType.InlineText:
					if (boolValues[0] != null)
						result.IndicesList.AddRange(boolValues[0]);
					if (boolValues[1] != null)
						result.IndicesList.AddRange(boolValues[1]);
					for (int i = 0; i < 7; i++) {
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					}
					break;
				case VariantValueType.Boolean:
					if (!value.BooleanValue && boolValues[1] != null)
						result.IndicesList.AddRange(boolValues[1]);
					if (value.BooleanValue && boolValues[0] != null)
						result.IndicesList.AddRange(boolValues[0]);
					for (int i = 0; i < 7; i++) {
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					}
					break;
				// Adds every error type except the value's own, taking those on both sides of its
				// index.
				case VariantValueType.Error:
					if (boolValues[0] != null)
						result.IndicesList.AddRange(boolValues[0]);
					if (boolValues[1] != null)
						result.IndicesList.AddRange(boolValues[1]);
					for (int i = 0; i < (int)value.ErrorValue.Type; i++)
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					for (int i = 6; i > (int)value.ErrorValue.Type; i--)
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					break;
				case VariantValueType.None:
					if (boolValues[0] != null)
						result.IndicesList.AddRange(boolValues[0]);
					if (boolValues[1] != null)
						result.IndicesList.AddRange(boolValues[1]);
					for (int i = 0; i < errorValues.Length; i++)
						if (errorValues[i] != null)
							result.IndicesList.AddRange(errorValues[i]);
					break;
			}
			return result;
		}

		/// <summary>
		/// The two lists are combined without removing duplicates. Merge copies the first result's
		/// list.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetLessOrEqualValuesCellsList(VariantValue value) {
			var lessList = GetLessValuesCellsList(value);
			var equalsList = GetCellsListStrict(value);
			return CachedVariantValueTreeSearchResult.Merge(lessList, equalsList);
		}

		/// <summary>
		/// Cells greater than value, plus the cells that GetCellsListStrict finds equal to it.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetGreaterOrEqualValuesCellsList(VariantValue value) {
			var lessList = GetGreaterValuesCellsList(value);
			var equalsList = GetCellsListStrict(value);
			return CachedVariantValueTreeSearchResult.Merge(lessList, equalsList);
		}		
	}

	/// <summary>
	/// The result of a lookup. IndicesList holds the matched positions and EmptyValuesIndicesList
	/// holds empty-cell positions; they are kept apart so a caller can handle empty cells
	/// separately, and either may be null.
	/// </summary>
	public class CachedVariantValueTreeSearchResult {
		/// <summary>
		/// Stores the list as given, so a result may share a list that the tree holds.
		/// </summary>
		public CachedVariantValueTreeSearchResult(List<ColumnRowIndexes> list) {
			this.IndicesList = list;
		}

		public CachedVariantValueTreeSearchResult() {
			this.IndicesList = new List<ColumnRowIndexes>();
		}

		public List<ColumnRowIndexes> IndicesList { get; set; }
		public List<ColumnRowIndexes> EmptyValuesIndicesList { get; set; }

		/// <summary>
		/// Null lists count as having no entries, in both IsEmpty and Count.
		/// </summary>
		public bool IsEmpty { get { return (IndicesList == null || IndicesList.Count == 0) && (EmptyValuesIndicesList == null || EmptyValuesIndicesList.Count == 0); } }
		public long Count { get { return (IndicesList != null ? IndicesList.Count : 0) + (EmptyValuesIndicesList != null ? EmptyValuesIndicesList.Count : 0); } }
		public bool IsOrdered { get; set; }

		public static CachedVariantValueTreeSearchResult Merge(CachedVariantValueTreeSearchResult item1, CachedVariantValueTreeSearchResult item2) {
			// Copies item1's IndicesList before appending, so neither input is changed.
			CachedVariantValueTreeSearchResult result = new CachedVariantValueTreeSearchResult(new List<ColumnRowIndexes>(item1.IndicesList));
			result.IndicesList.AddRange(item2.IndicesList);
			// When only one input has an empty-cell list, the result refers to that list instead
			// of copying it; a new list is made only when both inputs have one.
			if (item1.EmptyValuesIndicesList == null)
				result.EmptyValuesIndicesList = item2.EmptyValuesIndicesList;
			else {
				if (item2.EmptyValuesIndicesList == null)
					result.EmptyValuesIndicesList = item1.EmptyValuesIndicesList;
				else {
					result.EmptyValuesIndicesList = new List<ColumnRowIndexes>(item1.EmptyValuesIndicesList);
					result.EmptyValuesIndicesList.AddRange(item2.EmptyValuesIndicesList);
				}
			}
			return result;
		}

		/// <summary>
		/// Yields the positions and then the empty-cell positions lazily, without building a new
		/// list; a null list is skipped.
		/// </summary>
		public IEnumerable<ColumnRowIndexes> GetAllInidicesEnumerable() {
			if (IndicesList == null) {
				if (EmptyValuesIndicesList == null)
					return Enumerable.Empty<ColumnRowIndexes>();
				return EmptyValuesIndicesList;
			}
			else {
				if (EmptyValuesIndicesList == null)
					return IndicesList;
				return IndicesList.Concat(EmptyValuesIndicesList);
			}
		}

		/// <summary>
		/// Returns this when there are no empty-cell positions to fold in; otherwise returns a new
		/// result whose IndicesList holds both lists, with IsOrdered left false.
		/// </summary>
		public CachedVariantValueTreeSearchResult GetAllInidices() {
			if (IndicesList == null) {
				if (EmptyValuesIndicesList == null)
					return this;
				return new CachedVariantValueTreeSearchResult(EmptyValuesIndicesList);
			}
			else {
				if (EmptyValuesIndicesList == null)
					return this;
				return new CachedVariantValueTreeSearchResult(IndicesList.Concat(EmptyValuesIndicesList).ToList());
			}
		}

		/// <summary>
		/// Sorts IndicesList the first time and sets IsOrdered, so later calls skip the sort;
		/// empty-cell positions are not included. The sort is done in place, so it reorders
		/// whatever list IndicesList refers to.
		/// </summary>
		public IEnumerable<ColumnRowIndexes> GetOrdered() {
			if (IndicesList == null)
				return Enumerable.Empty<ColumnRowIndexes>();
			else {
				if (!IsOrdered) {
					IndicesList.Sort();
					IsOrdered = true;
				}
				return IndicesList;
			}
		}
	}
}
