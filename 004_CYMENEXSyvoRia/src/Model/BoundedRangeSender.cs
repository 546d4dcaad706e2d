/*
 * Exposes a worksheet cell range as a bindable list data source. The constructor copies settings
 * from the options, runs the base checks and builds one property descriptor per column, then wraps
 * itself in a RangeDataSource. Cell edits, row insertions, restorations and removals,
 * recalculation and sorting are turned into ListChanged notifications on that data source. The
 * copy constructor takes over another instance's descriptors and data source and repoints them to
 * itself. DisposeCore then either marks the data source disposed or invalidates it and detaches
 * the descriptors.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.API.Native.Implementation;
using System.ComponentModel;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Export;
using CYMENEX.SyvoRia.Utils;
using System.Collections;
using System.Globalization;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Model {
	#region BoundedRangeSender
	public class BoundedRangeSender : BoundedRange {
		#region Parameters
		RangeDataSource dataSource;
		PropertyDescriptorCollection propertyDescriptorCollectionCache;
		IComparer<CellValue> cellValueComparer;
		#endregion Parameters
		public BoundedRangeSender(Worksheet worksheet, CellRange nativeRange, CellRange range, IErrorHandler errorHandler, RangeDataSourceOptions options, IVariantValueConverter converter)
			: base(worksheet, (DataSourceOptionsBase)options, errorHandler, converter) {
			this.Range = range;
			// Defaults are substituted only after the base call, so the base constructor receives
			// the caller's options value as given.
			if(options == null) options = new RangeDataSourceOptions();
			this.EditingOptions = options.EditingOptions;
			this.PreserveFormulas = options.PreserveFormulas;
			this.HasHeader = options.UseFirstRowAsHeader;
			this.cellValueComparer = options.CellValueComparer;
			// These checks run before the descriptors are built, because GetPropertyDescriptors
			// reads HasHeader and InRangeColumnIndexesTable.
			CheckAnotherDataBinding();
			CheckVisibleColumns(Range.LeftColumnIndex, Range.RightColumnIndex, false);
			CheckHiddenRows();
			propertyDescriptorCollectionCache = new PropertyDescriptorCollection(GetPropertyDescriptors(nativeRange, options));
			// Created last, since the data source receives this instance and the descriptor
			// collection is already in place.
			dataSource = CreateDataSource(options);
		}
		/// <summary>
		/// Shares the other instance's descriptor collection and data source rather than rebuilding
		/// them, and redirects both to this instance.
		/// </summary>
		public BoundedRangeSender(BoundedRangeSender other)
			: base(other) {
			cellValueComparer = other.cellValueComparer;
			ChangeReferencesInPropertyDescriptorCollection(other.propertyDescriptorCollectionCache);
			ChangeReferencesInDataSource(other.dataSource);
		}
		#region Properties
		public override object DataSource { get { return dataSource; } }
		public override PropertyDescriptorCollection PropertyDescriptorCollection { get { return propertyDescriptorCollectionCache; } }
		protected override bool CanRemoveLastRow { get { return false; } }
		#endregion Properties
		/// <summary>
		/// Construction runs inside one update batch and clears the undo history, so changes made
		/// while the data source is created cannot be undone.
		/// </summary>
		RangeDataSource CreateDataSource(RangeDataSourceOptions options) {
			Worksheet.Workbook.BeginUpdate();
			RangeDataSource result = new RangeDataSource(this, options.EditingOptions);
			Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
			Worksheet.Workbook.EndUpdate();
			return result;
		}
		PropertyDescriptor[] GetPropertyDescriptors(CellRange nativeRange, RangeDataSourceOptions options) {
			IDataSourceColumnTypeDetector defaultDetector = new DefaultColumnTypeDetector();
			IDataSourceColumnTypeDetector typeDetector = options.DataSourceColumnTypeDetector;
			// With no index table, one descriptor per range column with offset equal to its
			// position; with a table [0, 2, 3], three descriptors whose offsets are 0, 2 and 3.
			int count = InRangeColumnIndexesTable == null ? Range.Width : InRangeColumnIndexesTable.Count;
			string[] propertiesNames = HasHeader ? ReadHeader(count) : null;
			PropertyDescriptor[] properties = new PropertyDescriptor[count];
			for(int i = 0; i < count; i++) {
				int offsetColumnInDataSource = InRangeColumnIndexesTable == null ? i : InRangeColumnIndexesTable[i];
				string name = GetPropertyName(typeDetector, defaultDetector, propertiesNames, properties, i, offsetColumnInDataSource, nativeRange);
				Type type = GetPropertyType(typeDetector, defaultDetector, i, offsetColumnInDataSource, nativeRange);
				// Descriptors are read-only whenever editing is not allowed.
				properties[i] = new RangeDataRowPropertyDescriptor(name, type, offsetColumnInDataSource, i, !AllowEdit, this);
			}
			return properties;
		}
		/// <summary>
		/// A name comes from the custom detector first, then the header text, then the default
		/// detector. An explicit name that matches an earlier column throws. Default names are
		/// tried at rising indexes until one is unique: if the default name for index 2 equals an
		/// earlier header, index 3 is tried, and so on.
		/// </summary>
		string GetPropertyName(IDataSourceColumnTypeDetector typeDetector, IDataSourceColumnTypeDetector defaultDetector, string[] propertiesNames, PropertyDescriptor[] properties, int index,
			int offsetColumnInDataSource, CellRange nativeRange) {
			string columnName;
			// With neither a detector nor a header, the default name is returned without a
			// duplicate check.
			if(typeDetector == null && !HasHeader)
				return defaultDetector.GetColumnName(index, offsetColumnInDataSource, nativeRange);
			// A detector that returns null or empty falls through to the header text, and then to
			// a default name.
			columnName = null;
			if(typeDetector != null) columnName = typeDetector.GetColumnName(index, offsetColumnInDataSource, nativeRange);
			if(HasHeader && string.IsNullOrEmpty(columnName)) columnName = propertiesNames[index];
			if(!string.IsNullOrEmpty(columnName)) {
				if(CheckDuplicateName(properties, index, columnName))
					throw new ArgumentException("Range has a header. Column name \"" + columnName + "\" is duplicate");
				return columnName;
			}
			int defaultIndex = index;
			while(true) {
				columnName = defaultDetector.GetColumnName(defaultIndex, offsetColumnInDataSource, nativeRange);
				if(!CheckDuplicateName(properties, index, columnName)) return columnName;
				defaultIndex++;
			}
		}
		/// <summary>
		/// Only cells that exist in the top row are read, so a missing header cell leaves a null
		/// entry, which later takes a default name.
		/// </summary>
		string[] ReadHeader(int count) {
			int columnIndex = Range.LeftColumnIndex;
			string[] result = new string[count];
			IEnumerable<ICell> cells = Worksheet.Rows[Range.TopRowIndex].Cells.GetExistingCells(columnIndex, Range.RightColumnIndex, false);
			foreach(ICell cell in cells) {
				int column = TranslateOfDataSourceColumnIndex(cell.ColumnIndex - columnIndex);
				// Cells in columns that do not map to a data source column are skipped.
				if(column == -1) continue;
				result[column] = cell.Value.ToText(Worksheet.DataContext).GetTextValue(Worksheet.SharedStringTable);
			}
			return result;
		}
		/// <summary>
		/// Only descriptors before index are compared, since later ones are not built yet. The
		/// comparison is case-sensitive and uses the worksheet culture.
		/// </summary>
		bool CheckDuplicateName(PropertyDescriptor[] properties, int index, string newName) {
			CultureInfo culture = Worksheet.DataContext.Culture;
			for(int i = 0; i < index; i++)
				if(string.Compare(properties[i].Name, newName, false, culture) == 0)
					return true;
			return false;
		}
		Type GetPropertyType(IDataSourceColumnTypeDetector typeDetector, IDataSourceColumnTypeDetector defaultDetector, int index, int offsetColumnInDataSource,
			CellRange nativeRange) {
			// A custom detector must not return null, unlike the path that uses the default
			// detector.
			if(typeDetector == null) return defaultDetector.GetColumnType(index, offsetColumnInDataSource, nativeRange);
			Type result = typeDetector.GetColumnType(index, offsetColumnInDataSource, nativeRange);
			if(result == null)
				throw new ArgumentException("DataSourceColumnTypeDetector returns null instead of the column type (column index = " + index.ToString() + ")");
			return result;
		}
		void ChangeReferencesInPropertyDescriptorCollection(PropertyDescriptorCollection propertyDescriptorCollectionOfOther) {
			this.propertyDescriptorCollectionCache = propertyDescriptorCollectionOfOther;
			ChangeInnerReferencesInPropertyDescriptorCollection(this);
		}
		/// <summary>
		/// Passing null detaches every descriptor from any bounded range.
		/// </summary>
		void ChangeInnerReferencesInPropertyDescriptorCollection(BoundedRangeSender newBoundedRange) {
			for(int i = 0; i < this.propertyDescriptorCollectionCache.Count; i++)
				((RangeDataRowPropertyDescriptor)this.propertyDescriptorCollectionCache[i]).ChangeBoundedRange(newBoundedRange);
		}
		void ChangeReferencesInDataSource(RangeDataSource otherDataSource) {
			this.dataSource = otherDataSource;
			this.dataSource.ChangeBoundedRange(this);
		}
		#region DisposeCore
		/// <summary>
		/// When the data source is kept, it is invalidated and the descriptors are detached instead
		/// of the source being disposed. Either way, all references are cleared afterwards.
		/// </summary>
		protected override void DisposeCore(bool disposeDataSource) {
			if(disposeDataSource)
				dataSource.SetDisposed(this);
			else {
				dataSource.Invalidate();
				ChangeInnerReferencesInPropertyDescriptorCollection(null);
			}
			dataSource = null;
			propertyDescriptorCollectionCache = null;
			cellValueComparer = null;
		}
		#endregion DisposeCore
		protected override void RaiseDataBindingError(DataBindingErrorType errorType, int rowIndex, int columnIndex) {
			Worksheet.BoundedRanges.RaiseDataBindingError(this, new DataBindingErrorEventArgs(errorType, DataBindingDirection.DataSourceUpdate, rowIndex, columnIndex));
		}
		#region Sort
		/// <summary>
		/// Builds a single sort field from the descriptor's column index and sorts by it alone.
		/// </summary>
		public void Sort(PropertyDescriptor property, bool ascending) {
			RangeDataRowPropertyDescriptor propertyDescriptor = ((RangeDataRowPropertyDescriptor)property);
			ModelSortField field = CreateSortField(propertyDescriptor.ColumnIndex, ascending);
			List<ModelSortField> list = new List<ModelSortField>();
			list.Add(field);
			this.SortCore(list);
		}
		/// <summary>
		/// Handles only one variant-value sort field whose column maps into the data source;
		/// otherwise it returns false. Direction is read from the comparer type, and with any other
		/// comparer it stays ascending. A configured CellValue comparer replaces the default one,
		/// reversed when descending.
		/// </summary>
		protected override bool ApplySortCore(IList<ModelSortField> sortFields) {
			if(sortFields.Count != 1) return false;
			ModelVariantValueSortField variantSortField = sortFields[0] as ModelVariantValueSortField;
			if(variantSortField == null) return false;
			int columnOffset = TranslateOfDataSourceColumnIndex(variantSortField.ColumnOffset);
			if(columnOffset == -1) return false;
			bool descending = false;
			if(variantSortField.Comparer is DefaultVariantValueComparer) {
				descending = variantSortField.Comparer is DescendingSortVariantValueComparer;
				if(this.cellValueComparer != null) {
					if(descending) variantSortField.Comparer = new ApiCellValueComparer(Worksheet.DataContext, new OppositeCellValueComparer(cellValueComparer));
					else variantSortField.Comparer = new ApiCellValueComparer(Worksheet.DataContext, cellValueComparer);
				}
			}
			// The sort, the recorded sort property and the Reset notification share one update
			// batch, and EndUpdate runs even if sorting throws.
			Worksheet.Workbook.BeginUpdate();
			try {
				SortCore(sortFields);
				// Records the sorted column and direction on the data source, then a Reset tells
				// listeners to reload every row.
				dataSource.SetSortingProperties(propertyDescriptorCollectionCache[columnOffset], descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
				dataSource.OnDataChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
			}
			finally {
				Worksheet.Workbook.EndUpdate();
			}
			return true;
		}
		/// <summary>
		/// Reverses a wrapped comparer by negating its result, so a comparison of 1 becomes -1.
		/// </summary>
		class OppositeCellValueComparer : IComparer<CellValue> {
			readonly IComparer<CellValue> comparer;
			public OppositeCellValueComparer(IComparer<CellValue> comparer) {
				this.comparer = comparer;
			}
			public int Compare(CellValue x, CellValue y) {
				return comparer.Compare(x, y) * -1;
			}
		}
		/// <summary>
		/// Without a configured CellValue comparer the base comparer is used. Otherwise that
		/// comparer is wrapped, reversed for descending order.
		/// </summary>
		protected override IComparer<VariantValue> SetComparer(bool ascending) {
			if(cellValueComparer == null) return base.SetComparer(ascending);
			if(ascending) return new ApiCellValueComparer(Worksheet.DataContext, cellValueComparer);
			else return new ApiCellValueComparer(Worksheet.DataContext, new OppositeCellValueComparer(cellValueComparer));
		}
		#endregion Sort
		public override IBoundedRange ConvertToDataBoundTable(Table table) {
			return new DataSourceRangeBoundTable(this, table);
		}
		protected override void OnAfterSingleRangeInserted(CellRange range, RemoveCellMode mode) { }
		#region Notifications
		#region BaseRange
		public override long GetRowCount() {
			// For example, a range 10 rows high with 2 hidden rows and a header reports 7 rows.
			return Range.Height - HiddenRowsCount - (HasHeader ? 1 : 0);
		}
		/// <summary>
		/// Row count is computed from the range in GetRowCount, so there is no stored count to
		/// adjust.
		/// </summary>
		protected override void ChangeRowCount(int difference) { }
		#endregion BaseRange
		protected override void OnCellValueChangedCore(ICell cell) {
			// Either translation gives -1 for cells that do not map into the data source, such as
			// the header row, and those changes are ignored.
			int rowInDataSource = TranslateRealOfDataSourceIndex(cell.RowIndex - this.TopRowIndex);
			int columnInDataSource = TranslateOfDataSourceColumnIndex(cell.ColumnIndex - Range.LeftColumnIndex);
			if(columnInDataSource == -1 || rowInDataSource == -1) return;
			PropertyDescriptor descriptor = propertyDescriptorCollectionCache[columnInDataSource];
			dataSource.OnDataChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, rowInDataSource, descriptor));
		}
		protected override void InsertRow(int index) {
			// Each row notification is sent only while ShouldProcessNotification holds.
			if(!ShouldProcessNotification) return;
			dataSource.OnDataChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}
		protected override void RestoreRow(int index) {
			if(!ShouldProcessNotification) return;
			dataSource.OnDataChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}
		protected override void RemoveRowsCore(int index) {
			if(!ShouldProcessNotification) return;
			dataSource.OnDataChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}
		protected override void CalculationCompletedCore() {
			if(!ShouldProcessNotification) return;
			// After recalculation any cell may have changed, so one Reset is raised instead of
			// per-item notifications.
			dataSource.OnDataChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}
		protected override bool CanPropertyChange(int columnIndex) { return true; }
		protected override bool CanPropertiesChange(CellRange intersectedRange) { return true; }  
		protected override bool CanRowsInsert(int inSheetRowIndex) { return true; }
		#endregion Notifications
		#region Autofit
		protected override IModelErrorInfo CanApplyAutoFilterCore(CellRange filterRange) {
			// When hidden rows are skipped, filtering is allowed only on the whole range or on its
			// data range.
			if(!filterRange.EqualsPosition(Range) && !filterRange.EqualsPosition(GetDataRange()) && SkipHiddenRows)
				return new DataBindingErrorInfo(ModelErrorType.CannotFilterPartDataSourceRange);
			return null;
		}
		#endregion Autofit
		#region Base DataBingding Members
		/// <summary>
		/// A sort matching the binding range fails when sorting is disallowed. Any other
		/// intersecting sort needs editing allowed and, when formulas are preserved, a range
		/// without formulas.
		/// </summary>
		protected override IModelErrorInfo CanSortRangeCore(CellRange sortRange, bool isEquals) {
			if(!AllowSort & isEquals)
				return new DataBindingErrorInfo(ModelErrorType.UnableToSortRangeContainsBindingRange);
			if(!isEquals && !AllowEdit)
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourceDoesNotAllowEditing);
			if(!isEquals && PreserveFormulas && HasRangeFormulas(sortRange))
				return new DataBindingErrorInfo(ModelErrorType.CannotBeModifiedCellsWithFormulasInBindingRange);
			return null;
		}
		protected override bool ContainsIntersectingRangeUnhiddenSkipRows(CellRange intersectingRange) {
			return false;
		}
		protected override bool IncludeDataBindingThisRow(int rowIndex) {
			return true;
		}
		protected override CellRange CorrectRangeForDataBinding(CellRange intersectingRange, bool includeHeader) {
			return intersectingRange;
		}
		protected override bool NeedToCreateInsertedHistoryItem(int inRangeRowIndex) {
			return true;
		}
		protected override bool NeedToCreateRemovedHistoryItem(CellRange removingRange) {
			return true;
		}
		protected override CellRange GetPreliminaryRange() { 
			return Range; 
		}
		#endregion
	}
	#endregion BoundedRangeSender
}
