/*
 * Declares a data reference that holds a formula body, exposes its values by index along with
 * counts and formats, and reacts to range, sheet and visibility changes in the workbook. A visitor
 * interface dispatches on the two concrete reference kinds. The reference extends IDisposable, so
 * whoever holds one should dispose it.
 */
using System;
using CYMENEX.Office.Core;
namespace CYMENEX.SyvoRia.Model {
	#region IDataReference (interface)
	public interface IDataReference : IDisposable {
		string FormulaBody { get; set; }
		bool IsNumber { get; }
		DataReferenceValueType ValueType { get; set; }
		bool Equals(IDataReference value);
		IDataReference CloneTo(DocumentModel documentModel);
		/// <summary>
		/// Pairs with IDataReferenceVisitor, which has one overload per concrete kind. A new
		/// implementing class has no overload to dispatch to until one is added there.
		/// </summary>
		void Visit(IDataReferenceVisitor visitor);
		DataReferenceType GetReferenceType();
		DataReferenceType GetReferenceType(bool isNumber);
		object this[int index] { get; }
		long ValuesCount { get; }
		long RequiredValuesCount { get; set; }
		string FormatCode { get; set; }
		ChartNumberFormat NumberFormat { get; set; }
		bool PlotVisibleOnly { get; set; }
		bool FakeNotAllowed { get; set; }
		void OnContentVersionChanged();
		void ObtainReferencedRanges(FormulaReferencedRanges where);
		void ResetCachedValue();
		void DetectValueType();
		void DetectValueType(DataReferenceValueDetectionMode mode);
		void OnRangeInserting(InsertRangeNotificationContext context);
		void OnRangeRemoving(RemoveRangeNotificationContext context);
		void OnSheetRemoving(SheetRemovedFormulaWalker visitor);
		string GetDisplayText(int index);
		bool ProcessRowColumnVisibilityChanged(CellIntervalRange affectedRange);
		ICellBase GetCell(int index);
		bool IsCellRange { get; }
		void ReplaceValueType(DataReferenceValueType valueType);
		bool IsVolatile();
	}
	#endregion
	#region IDataReferenceVisitor (interface)
	public interface IDataReferenceVisitor {
		void Visit(ChartDataReference item);
		void Visit(DataReference item);
	}
	#endregion
}
