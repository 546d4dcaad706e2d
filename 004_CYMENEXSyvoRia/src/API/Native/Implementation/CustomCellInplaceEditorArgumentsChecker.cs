/*
 * Validates the arguments for a custom in-place cell editor and throws ArgumentException with a
 * localized message at the first rule broken. CheckAllArguments runs the range, combo-box value
 * and visible-data-range checks in that order, so a range from another worksheet is reported
 * before any problem with the value.
 */
using System;

using CYMENEX.Spreadsheet;

using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
	internal static class CustomCellInplaceEditorArgumentsChecker
	{
		internal static void CheckAllArguments(NativeWorksheet owner, CellRange range, CustomCellInplaceEditorType editorType, ValueObject value, bool useOnlyVisibleDataRange)
		{
			CheckRange(owner, range);
			CheckComboBoxValue(editorType, value);
			CheckUseOnlyVisibleDataRangeProperty(editorType, value, useOnlyVisibleDataRange);
		}
		internal static void CheckRange(NativeWorksheet owner, CellRange range)
		{
			Guard.ArgumentNotNull(range, nameof(range));
			// This compares references, so the range must come from this exact worksheet instance.
			if (!object.ReferenceEquals(range.Worksheet, owner))
				throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseRangeFromAnotherWorksheet));
		}
		internal static void CheckComboBoxValue(CustomCellInplaceEditorType editorType, ValueObject value)
		{
			// A combo box needs non-empty text or a range as its item source, so an empty value or
			// any other kind of value is rejected.
			if (editorType == CustomCellInplaceEditorType.ComboBox && (value.IsEmpty || !value.IsText && !value.IsRange))
				throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorInplaceComboBoxMustBeUseRangeOrTextData));
		}
		internal static void CheckUseOnlyVisibleDataRangeProperty(CustomCellInplaceEditorType editorType, ValueObject value, bool useOnlyVisibleDataRange)
		{
			// The flag is valid only for a combo box fed by a range; text items or any other
			// editor type throw.
			if (useOnlyVisibleDataRange && (editorType != CustomCellInplaceEditorType.ComboBox || !value.IsRange))
				throw new ArgumentException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseOnlyVisibleDataRangePropertyIncorrectUsing));
		}
	}
}
