/*
 * Maps each kind of floating-placement change of a drawing object to the document-model change
 * actions it requires. A table, built once on first use, holds one entry per change type.
 * CalculateChangeActions is a plain indexer lookup, so a change type missing from the table throws
 * KeyNotFoundException instead of getting a default. The None change type maps to no actions.
 * Locked maps to RaiseContentChanged only. Every other listed change type maps to the combined
 * redraw and layout-reset set.
 */
#region Using Directives
using System.Collections.Generic;
#endregion

namespace CYMENEX.IxriVik.Model {
	public static class DrawingObjectFloatingPropertiesChangeActionsCalculator {
		/// <summary>
		/// An empty subclass of Dictionary, used only to give the table type a name. It adds no
		/// behaviour.
		/// </summary>
		internal class FloatingDrawingObjectPlacementChangeActionsTable : Dictionary<DrawingObjectFloatingPropertiesChangeType, DocumentModelChangeActions> { }
		/// <summary>
		/// The same five flags as the container calculator: Redraw and four Reset actions, without
		/// RaiseContentChanged.
		/// </summary>
		const DocumentModelChangeActions notRaiseOnlyContentChangedAction = DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.ResetSelectionLayout | DocumentModelChangeActions.ResetRuler;
		/// <summary>
		/// Shared, static and built during type initialization. It is internal, so code in the same
		/// assembly can read it directly without going through CalculateChangeActions.
		/// </summary>
		internal static readonly FloatingDrawingObjectPlacementChangeActionsTable floatingDrawingObjectPlacementChangeActionsTable = CreateFloatingDrawingObjectPlacementChangeActionsTable();
		/// <summary>
		/// Adds thirty change types, including None and BatchUpdate. Because Dictionary.Add throws
		/// on a duplicate key, repeating a change type here breaks type initialization.
		/// </summary>
		internal static FloatingDrawingObjectPlacementChangeActionsTable CreateFloatingDrawingObjectPlacementChangeActionsTable() {
			FloatingDrawingObjectPlacementChangeActionsTable result = new FloatingDrawingObjectPlacementChangeActionsTable();
			result.Add(DrawingObjectFloatingPropertiesChangeType.None, DocumentModelChangeActions.None);
			result.Add(DrawingObjectFloatingPropertiesChangeType.AllowOverlap, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.Hidden, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.LayoutInTableCell, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.Locked, DocumentModelChangeActions.RaiseContentChanged);
			result.Add(DrawingObjectFloatingPropertiesChangeType.DisplayBehindDocumentText, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.LeftDistance, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.RightDistance, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.TopDistance, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.BottomDistance, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.ZOrder, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.X, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.Y, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.PercentHorizontalOffset, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.PercentVerticalOffset, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.HorizontalPositionType, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.HorizontalPositionAlignment, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.HorizontalOffset, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.VerticalPositionType, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.VerticalPositionAlignment, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.VerticalOffset, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.ExtentWidth, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.RelativeHorizontalSize, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.ExtentHeight, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.RelativeVerticalSize, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.EffectExtent, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.TextWrapType, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.TextWrapSide, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.BatchUpdate, notRaiseOnlyContentChangedAction);
			result.Add(DrawingObjectFloatingPropertiesChangeType.WrapPolygon, notRaiseOnlyContentChangedAction);
			return result;
		}
		/// <summary>
		/// Returns the table entry for the change. For example, X gives Redraw plus the four
		/// resets, and None gives None. A value with no entry throws KeyNotFoundException.
		/// </summary>
		public static DocumentModelChangeActions CalculateChangeActions(DrawingObjectFloatingPropertiesChangeType change) {
			return floatingDrawingObjectPlacementChangeActionsTable[change];
		}
	}
}
