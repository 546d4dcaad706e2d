/*
 * Decides which document-model change actions follow a change to one of a drawing object's
 * container properties. A lookup table, built once when the class is first used, maps each
 * property key to its action set. CalculateChangeActions reads that table and falls back to the
 * Batch entry for keys that share a bit with Batch. Only the Locked key maps to
 * RaiseContentChanged alone. Every other listed key gets the combined redraw and layout-reset set.
 */
#region Using Directives
using System.Collections.Generic;
using CYMENEX.Office.Utils;
#endregion

namespace CYMENEX.IxriVik.Model {
	public static class DrawingObjectContainerPropertiesChangeActionsCalculator {
		/// <summary>
		/// Five flags together: redraw, reset of primary, secondary and selection layout, and ruler
		/// reset. RaiseContentChanged is not among them.
		/// </summary>
		const DocumentModelChangeActions notRaiseOnlyContentChangedAction = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler;
		/// <summary>
		/// Filled once during type initialization and only read afterwards. Dictionary.Add rejects
		/// duplicate keys, so listing a key twice in the builder below makes type initialization
		/// fail.
		/// </summary>
		static readonly Dictionary<CYMENEX.Office.PropertyKey, DocumentModelChangeActions> drawingObjectContainerChangeActionsTable = CreateDrawingObjectContainerChangeActionsTable();
		/// <summary>
		/// Returns a new table on each call. Each of the thirty keys is added exactly once. The
		/// Locked key is the only one mapped to RaiseContentChanged by itself.
		/// </summary>
		internal static Dictionary<CYMENEX.Office.PropertyKey, DocumentModelChangeActions> CreateDrawingObjectContainerChangeActionsTable() {
			Dictionary<CYMENEX.Office.PropertyKey, DocumentModelChangeActions> result = new Dictionary<CYMENEX.Office.PropertyKey, DocumentModelChangeActions>();
			result.Add(DrawingObjectContainerProperties.Batch, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.AllowOverlapPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.HiddenPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.LayoutInTableCellPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.LockedPropertyKey, DocumentModelChangeActions.RaiseContentChanged);
			result.Add(DrawingObjectContainerProperties.DisplayBehindDocumentTextPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.LeftDistancePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.RightDistancePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.TopDistancePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.BottomDistancePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.ZOrderPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.XPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.YPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.PercentHorizontalOffsetPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.PercentVerticalOffsetPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.HorizontalPositionTypePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.HorizontalPositionAlignmentPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.HorizontalOffsetPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.VerticalPositionTypePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.VerticalPositionAlignmentPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.VerticalOffsetPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.ExtentWidthPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.RelativeHorizontalSizePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.ExtentHeightPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.RelativeVerticalSizePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.EffectExtentPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.TextWrapTypePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.TextWrapSidePropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.WrapPolygonPropertyKey, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectContainerProperties.HorizontalLinePropertyKey, notRaiseOnlyContentChangedAction);
			return result;
		}
		/// <summary>
		/// Lookup runs in three steps. First it tries an exact match in the table. If that fails
		/// and the key has any bit in common with Batch, it returns Batch's entry, which is the
		/// full reset set. For example, a key absent from the table that carries a Batch bit still
		/// yields Redraw plus the four resets.
		/// </summary>
		public static DocumentModelChangeActions CalculateChangeActions(CYMENEX.Office.PropertyKey propertyKey) {
			DocumentModelChangeActions result;
			if (drawingObjectContainerChangeActionsTable.TryGetValue(propertyKey, out result))
				return result;
			else if ((propertyKey & DrawingObjectContainerProperties.Batch) != 0)
				return drawingObjectContainerChangeActionsTable[DrawingObjectContainerProperties.Batch];
			else {
				// Reached only for a key that is neither listed nor overlapping Batch. None is
				// returned only if this helper call comes back.
				Exceptions.ThrowInternalException();
				return DocumentModelChangeActions.None;
			}
		}
	}
}
