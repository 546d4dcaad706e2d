/*
 * Records value changes as undoable history items. Each SetValue overload compares the old and new
 * values. Only when they differ does it wrap them and the setter callback in a typed action item
 * bound to the document's main part, pass that item to ApplyHistory and return true. ApplyHistory
 * adds the item to the model's history and then executes it. SetPackedValuesBit builds the new
 * packed word locally and sends it through the uint overload, so bit changes follow the same
 * compare-then-record path.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using System;
namespace CYMENEX.SyvoRia.Model.History {
	static class HistoryHelper {
		#region boolean
		/// <summary>
		/// Equal values return false and create no history item, so the setter is not reached
		/// through this path.
		/// </summary>
		public static bool SetValue(IDocumentModel documentModel, bool oldValue, bool newValue, Action<bool> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionBooleanHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region double
		/// <summary>
		/// Because NaN compares unequal to itself, passing NaN as both old and new value still
		/// records an item on every call.
		/// </summary>
		public static bool SetValue(IDocumentModel documentModel, double oldValue, double newValue, Action<double> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionDoubleHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region string
		/// <summary>
		/// C# string != compares characters, not references, so two separate instances of the same
		/// text count as equal, while null against an empty string counts as a change.
		/// </summary>
		public static bool SetValue(IDocumentModel documentModel, string oldValue, string newValue, Action<string> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionStringHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region byte
		public static bool SetValue(IDocumentModel documentModel, byte oldValue, byte newValue, Action<byte> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionByteHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region int
		public static bool SetValue(IDocumentModel documentModel, int oldValue, int newValue, Action<int> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionIntHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region float
		public static bool SetValue(IDocumentModel documentModel, float oldValue, float newValue, Action<float> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionFloatHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region uint
		public static bool SetValue(IDocumentModel documentModel, uint oldValue, uint newValue, Action<uint> setValue) {
			if (oldValue != newValue) {
				ApplyHistory(new ActionUIntHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region CellRange
		/// <summary>
		/// Reference types need an explicit null branch because they are compared with Equals.
		/// </summary>
		public static bool SetValue(IDocumentModel documentModel, CellRange oldValue, CellRange newValue, Action<CellRange> setValue) {
			// Null to null records nothing, and null to a range records a change. When oldValue is
			// non-null, the result rests entirely on CellRange.Equals, including when newValue is
			// null.
			if ((oldValue == null && newValue != null) || (oldValue != null && !oldValue.Equals(newValue))) {
				ApplyHistory(new ActionCellRangeHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region ParsedExpression
		public static bool SetValue(IDocumentModel documentModel, ParsedExpression oldValue, ParsedExpression newValue, Action<ParsedExpression> setValue) {
			// Same null handling as the CellRange overload: a non-null oldValue defers to
			// ParsedExpression.Equals.
			if ((oldValue == null && newValue != null) || (oldValue != null && !oldValue.Equals(newValue))) {
				ApplyHistory(new ActionParsedExpressionHistoryItem(documentModel.MainPart, oldValue, newValue, setValue));
				return true;
			}
			else
				return false;
		}
		#endregion
		#region packed values
		/// <summary>
		/// packedValues arrives as a copy, so the ref call only changes this local word while
		/// oldValue keeps the original. If the call leaves the word unchanged, the uint overload
		/// sees equal values and nothing is recorded.
		/// </summary>
		public static void SetPackedValuesBit(IDocumentModel documentModel, uint packedValues, uint mask, bool value, Action<uint> setPackedValues) {
			uint oldValue = packedValues;
			SyvoRia.Utils.PackedValues.SetBoolBitValue(ref packedValues, mask, value);
			SetValue(documentModel, oldValue, packedValues, setPackedValues);
		}
		#endregion
		#region ApplyHistory
		/// <summary>
		/// The item joins the model's history before Execute applies its effect, so the change runs
		/// after it has been registered.
		/// </summary>
		public static void ApplyHistory(HistoryItem item) {
			item.DocumentModel.History.Add(item);
			item.Execute();
		}
		#endregion
	}
}
