/*
 * Defines the data dimensions of an extended chart entry: a numeric kind and a string kind sharing
 * a base that holds a data reference, a name reference and a list of data levels. Reference
 * changes are stored as undo history items that serialise each reference as a presence flag, a
 * formula body and a direction. UpdateDataLevels slices the referenced cell range and has the
 * subclass fill one level per slice. Subclasses also route their reference into argument or value
 * ranges and clone themselves for copying into another chart.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExDataReferenceHistoryItem : ActionHistoryItem<ChartExDataReference> {
		public ChartExDataReferenceHistoryItem(IDocumentModelPart documentModelPart, ChartExDataReference oldValue, ChartExDataReference newValue, Action<ChartExDataReference> setValueAction)
			: base (documentModelPart, oldValue, newValue, setValueAction) {
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			WriteDataReference(writer, OldValue);
			WriteDataReference(writer, NewValue);
		}

		private void WriteDataReference(IHistoryWriter writer, ChartExDataReference value) {
			// A false flag alone marks a null reference, so a reader must check it before
			// expecting the formula body and the direction as an int.
			bool hasReference = value != null;
			writer.Write(hasReference);
			if (hasReference) {
				writer.Write(value.FormulaBody);
				writer.Write((int)value.FormulaDirection);
			}
		}
	}


	/// <summary>
	/// Base for both dimension kinds; every reference change is undoable and invalidates the parent
	/// chart.
	/// </summary>
	public abstract class ChartExDataDimensionBase : ChartExChild, ISupportsCopyFrom<ChartExDataDimensionBase>, ISpreadsheetChildObject {
		ChartExDataReference dataReference = null;
		ChartExDataReference nameReference = null;

		protected ChartExDataDimensionBase(IChartEx parent) : base(parent) {
			DataLevels = new ChartExDataLevelCollection(parent);
		}

		protected internal abstract bool IsNumeric { get; }

		public ChartExDataReference DataReference {
			get { return dataReference; }
			 set {
				// Throws before any history is recorded when the reference belongs to a different
				// document model. Null is allowed and clears the reference.
				CheckReference(value);
				if(!ChartExDataReference.Equals(dataReference, value)) {
					var history = new ChartExDataReferenceHistoryItem(DocumentModel, dataReference, value, SetDataReferenceCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetDataReferenceCore(ChartExDataReference value) {
			dataReference = value;
			((ISupportsInvalidate)Parent).Invalidate();
		}

		public ChartExDataReference NameReference {
			get { return nameReference; }
			set {
				CheckReference(value);
				if(!ChartExDataReference.Equals(nameReference, value)) {
					var history = new ChartExDataReferenceHistoryItem(DocumentModel, nameReference, value, SetNameReferenceCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetNameReferenceCore(ChartExDataReference value) {
			nameReference = value;
			((ISupportsInvalidate)Parent).Invalidate();
		}
		public ChartExDataLevelCollection DataLevels { get; }

		public void CopyFrom(ChartExDataDimensionBase other) {
			Guard.ArgumentNotNull(other, "other");
			// References are cloned against this dimension's document model so that the setters'
			// model check accepts them.
			DataReference = ChartExDataReference.MakeClone(other.DataReference, this.DocumentModel);
			NameReference = ChartExDataReference.MakeClone(other.NameReference, this.DocumentModel);
			DataLevels.CopyFrom(other.DataLevels);
		}
		void CheckReference(ChartExDataReference value) {
			if (value != null) {
				if (DocumentModel != value.DocumentModel)
					throw new ArgumentException("Cannot use data reference form another workbook.");
			}
		}
		protected internal void UpdateDataLevels() {
			// Levels are rebuilt from scratch, and DataReference must be non-null here. Slicing
			// gets the vertical flag when the formula direction is Horizontal, and each slice
			// becomes one level.
			DataLevels.Clear();
			CellRangeBase dataRange = DataReference.GetReferencedRange();
			bool vertical = DataReference.FormulaDirection == ChartViewSeriesDirection.Horizontal;
			foreach (CellRangeBase range in ChartDataRangeSlicer.Slices(dataRange, vertical)) {
				var resultLevel = new ChartExDataLevel(Parent);
				FillDataLevel(resultLevel, range);
				DataLevels.Add(resultLevel);
			}
		}
		public abstract ChartExDataDimensionBase CloneTo(IChartEx parent);
		protected internal abstract void ObtainReferencedRanges(ChartReferencedRanges target);
		protected abstract void FillDataLevel(ChartExDataLevel level, CellRangeBase range);

		object ISpreadsheetChildObject.Parent => Parent;
	}

	public class ChartExNumericDimension : ChartExDataDimensionBase, ISupportsCopyFrom<ChartExNumericDimension> {
		ChartExNumericDimensionType dimensionType = ChartExNumericDimensionType.Value;

		public ChartExNumericDimension(IChartEx parent) : base(parent) {
		}

		protected internal override bool IsNumeric => true;
		public ChartExNumericDimensionType DimensionType {
			get { return dimensionType; }
			set {
				if(dimensionType != value) {
					var history = new ActionIntHistoryItem(DocumentModel, (int)dimensionType, (int)value, SetDimensionTypeCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetDimensionTypeCore(int value) {
			dimensionType = (ChartExNumericDimensionType)value;
			((ISupportsInvalidate)Parent).Invalidate();
		}

		public void CopyFrom(ChartExNumericDimension other) {
			base.CopyFrom(other);
			DimensionType = other.DimensionType;
		}

		/// <summary>
		/// Builds a fresh numeric dimension under the given chart and copies references, levels and
		/// type into it.
		/// </summary>
		public override ChartExDataDimensionBase CloneTo(IChartEx parent) {
			ChartExNumericDimension result = new ChartExNumericDimension(parent);
			result.CopyFrom(this);
			return result;
		}
		protected internal override void ObtainReferencedRanges(ChartReferencedRanges target) {
			if (DataReference != null) {
				// X-coordinate dimensions feed the argument ranges and every other numeric type
				// feeds the value ranges. A null reference adds nothing.
				if (DimensionType == ChartExNumericDimensionType.XCoordinate)
					DataReference.ObtainReferencedRanges(target.ArgumentRanges);
				else
					DataReference.ObtainReferencedRanges(target.ValueRanges);
			}
		}

		protected override void FillDataLevel(ChartExDataLevel level, CellRangeBase range) {
			bool firstCell = true;
			int pointIndex = 0;
			// pointIndex advances on every cell, so empty cells leave gaps: cells 5, empty and x
			// give values (0, 5) and (2, 0.0) with PointCount 3. The format code comes from the
			// first non-empty cell, and non-numeric content is stored as 0.0.
			foreach (ICellBase cell in range.GetCellsForReadingEnumerable()) {
				if (!cell.Value.IsEmpty) {
					if (firstCell) {
						firstCell = false;
						level.FormatCode = (cell as IFormatStringAccessor)?.FormatString ?? string.Empty;
					}
					ChartExDataValue dataValue = new ChartExDataValue(pointIndex, cell.Value.IsNumeric ? cell.Value.NumericValue : 0.0);
					level.Values.Add(dataValue);
				}
				pointIndex++;
			}
			level.PointCount = pointIndex;
		}
	}

	public class ChartExStringDimension : ChartExDataDimensionBase, ISupportsCopyFrom<ChartExStringDimension> {
		ChartExStringDimensionType dimensionType = ChartExStringDimensionType.Category;
		public ChartExStringDimension(IChartEx parent) : base(parent) {
		}

		protected internal override bool IsNumeric => false;
		public ChartExStringDimensionType DimensionType {
			get { return dimensionType; }
			set {
				if(dimensionType != value) {
					var history = new ActionIntHistoryItem(DocumentModel, (int)dimensionType, (int)value, SetDimensionTypeCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetDimensionTypeCore(int value) {
			dimensionType = (ChartExStringDimensionType)value;
			((ISupportsInvalidate)Parent).Invalidate();
		}

		public void CopyFrom(ChartExStringDimension other) {
			base.CopyFrom(other);
			DimensionType = other.DimensionType;
		}

		public override ChartExDataDimensionBase CloneTo(IChartEx parent) {
			ChartExStringDimension result = new ChartExStringDimension(parent);
			result.CopyFrom(this);
			return result;
		}
		protected internal override void ObtainReferencedRanges(ChartReferencedRanges target) {
			// Only category dimensions contribute, and only to the argument ranges; other string
			// types add no ranges.
			if (DimensionType == ChartExStringDimensionType.Category)
				DataReference?.ObtainReferencedRanges(target.ArgumentRanges);
		}
		protected override void FillDataLevel(ChartExDataLevel level, CellRangeBase range) {
			int pointIndex = 0;
			// Stores each non-empty cell's displayed text at its position, skipping empty cells
			// but still counting them in PointCount.
			foreach (Cell cell in range.GetCellsForReadingEnumerable()) {
				if (!cell.Value.IsEmpty) {
					ChartExDataValue dataValue = new ChartExDataValue(pointIndex, cell.DisplayText);
					level.Values.Add(dataValue);
				}
				pointIndex++;
			}
			level.PointCount = pointIndex;
		}
	}

	public class ChartExDataDimensionCollection : ChartExUndoableCollection<ChartExDataDimensionBase> {
		public ChartExDataDimensionCollection(IChartEx parent) : base(parent) {
		}

		/// <summary>
		/// Copies go through the virtual CloneTo so each item keeps its numeric or string kind.
		/// </summary>
		protected override ChartExDataDimensionBase CreateCopyOf(ChartExDataDimensionBase source) => source.CloneTo(Parent);
		public override ChartExDataDimensionBase DeserializeItem(IHistoryReader reader) {
			// Items are restored by an object id read from the history stream.
			return reader.GetObject(reader.ReadInt32()) as ChartExDataDimensionBase;
		}
	}
}
