/*
 * Turns pasted clipboard text back into the value that a column's repository editor stores,
 * rewriting one cell of the row in place. ConvertIClipboardRowValue skips cells that need no work.
 * It then tries lookup, check and image combo box editors in that order, and the first that
 * recognizes the text replaces Cells[i]. Lookup conversion calls a reflected method, cached per
 * repository type in a static dictionary. CanConvert is a separate check of whether a value can
 * reach a target type, and it returns any conversion error.
 */
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraExport.Helpers;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Helpers
{
    public static class ClipboardRepositoryConverter
    {
        /// <summary>
        /// The result of Convert.ChangeType is thrown away; only whether it throws matters. A
        /// Nullable&lt;T&gt; target accepts null at once and otherwise tries T. For example, int?
        /// with "5" succeeds, while "abc" returns false and hands back the thrown exception.
        /// </summary>
        private static bool CanChangeType(Type to, object rowCellValue, out Exception exception)
        {
            try
            {
                exception = null;

                Type underlyingType = Nullable.GetUnderlyingType(to);
                if (underlyingType != null)
                {
                    if (rowCellValue == null)
                    {
                        return true;
                    }

                    to = underlyingType;
                }

                Convert.ChangeType(rowCellValue, to);
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches the type itself or a Nullable wrapping it; a boxed int? key reports int from
        /// GetType, so an int? column still matches an int key.
        /// </summary>
        private static bool TypeOrUnderlyingTypeEquals(this Type checkType, Type matchType)
        {
            return checkType == matchType || (Nullable.GetUnderlyingType(checkType) == matchType);
        }

        /// <summary>
        /// Checks in order of cost: identical types, then assignable types such as string to
        /// object, then a trial conversion of the actual value. exception is non-null only when
        /// that last step threw.
        /// </summary>
        public static bool CanConvert(Type from, Type to, object rowCellValue, out Exception exception)
        {
            exception = null;

            if (from == to)
            {
                return true;
            }

            if (to.IsAssignableFrom(from))
            {
                return true;
            }

            if (CanChangeType(to, rowCellValue, out exception))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Index i addresses both GetCellTypes and Cells. A cell whose type already equals the
        /// column type, or whose type is null, keeps its pasted value, as does a cell that no
        /// converter recognizes.
        /// </summary>
        public static void ConvertIClipboardRowValue(IColumn iColumn, RepositoryItem repositoryItem, IClipboardRow clipboardRow, int i)
        {
            Type[] cellTypes = clipboardRow.GetCellTypes();

            if (i >= cellTypes.Length)
            {
                return;
            }

            if (iColumn.ColumnType == cellTypes[i])
            {
                return;
            }

            if (cellTypes[i] == null)
            {
                return;
            }

            // For an editor of another kind the 'as' cast yields null and each Try method returns
            // false at once, so only the converter for the editor's own kind does any work.
            if (TryConvertByRepItemLookUpEditBase(iColumn, repositoryItem as RepositoryItemLookUpEditBase, clipboardRow, i))
            {
                return;
            }

            if (TryConvertByRepItemCheckEdit(iColumn, repositoryItem as RepositoryItemCheckEdit, clipboardRow, i))
            {
                return;
            }

            if (TryConvertByRepItemImageComboBox(repositoryItem as RepositoryItemImageComboBox, clipboardRow, i))
            {
                return;
            }
        }

        #region Standart 
        /// <summary>
        /// Compares the pasted value with the checked, unchecked and grayed display texts. The
        /// localized default text stands in for any empty editor text. The edit value of the first
        /// state that matches is stored.
        /// </summary>
        private static bool TryConvertByRepItemCheckEdit(IColumn columnImplementer, RepositoryItemCheckEdit repositoryItemCheckEdit, IClipboardRow clipboardRow, int i)
        {
            if (repositoryItemCheckEdit == null)
            {
                return false;
            }

            if (clipboardRow.Cells[i] != null)
            {
                if (clipboardRow.Cells[i].Equals(string.IsNullOrEmpty(repositoryItemCheckEdit.DisplayValueChecked) ? Localizer.Active.GetLocalizedString(StringId.CheckChecked) : repositoryItemCheckEdit.DisplayValueChecked))
                {
                    clipboardRow.Cells[i] = repositoryItemCheckEdit.GetValueByState(CheckState.Checked);
                    return true;
                }
                if (clipboardRow.Cells[i].Equals(string.IsNullOrEmpty(repositoryItemCheckEdit.DisplayValueUnchecked) ? Localizer.Active.GetLocalizedString(StringId.CheckUnchecked) : repositoryItemCheckEdit.DisplayValueUnchecked))
                {
                    clipboardRow.Cells[i] = repositoryItemCheckEdit.GetValueByState(CheckState.Unchecked);
                    return true;
                }
                if (clipboardRow.Cells[i].Equals(string.IsNullOrEmpty(repositoryItemCheckEdit.DisplayValueGrayed) ? Localizer.Active.GetLocalizedString(StringId.CheckIndeterminate) : repositoryItemCheckEdit.DisplayValueGrayed))
                {
                    clipboardRow.Cells[i] = repositoryItemCheckEdit.GetValueByState(CheckState.Indeterminate);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null entry is cached too, so a repository type without the method is not searched
        /// again.
        /// </summary>
        private static Dictionary<Type, MethodInfo> DictionaryMethodsGetKeyValueFromLookup = new Dictionary<Type, MethodInfo>();

        private static bool TryConvertByRepItemLookUpEditBase(IColumn columnImplementer, RepositoryItemLookUpEditBase repositoryItemLookUp, IClipboardRow clipboardRow, int i)
        {
            if (repositoryItemLookUp == null)
            {
                return false;
            }

            MethodInfo methodInfo = null;
            if (!DictionaryMethodsGetKeyValueFromLookup.TryGetValue(repositoryItemLookUp.GetType(), out methodInfo))
            {
                methodInfo = repositoryItemLookUp.GetType().GetMethod("GetKeyValueByDisplayValue");
                if (methodInfo == null)
                {
                    // The public method is preferred; the non-public instance method is searched
                    // only when no public one exists.
                    methodInfo = repositoryItemLookUp.GetType().GetMethod("GetKeyValueByDisplayValue", BindingFlags.NonPublic | BindingFlags.Instance);
                }

                DictionaryMethodsGetKeyValueFromLookup.Add(repositoryItemLookUp.GetType(), methodInfo);
            }

            if (methodInfo != null)
            {
                object key = methodInfo.Invoke(repositoryItemLookUp, new object[] { clipboardRow.Cells[i] });

                // A key is kept only when its type fits the column; any other key falls through to
                // the null-text check below.
                if (key != null && TypeOrUnderlyingTypeEquals(columnImplementer.ColumnType, key.GetType()))
                {
                    clipboardRow.Cells[i] = key;
                    return true;
                }
            }

            // This is an exact, case-sensitive match against the cell's ToString text.
            if (clipboardRow.Cells[i] != null && repositoryItemLookUp.GetNullEditText() == clipboardRow.Cells[i].ToString())
            {
                // Если не получилось перевести в значение Кей, попробуем пустое значение вставить...
                clipboardRow.Cells[i] = null;
                return true;
            }

            return false;
        }

        private static bool TryConvertByRepItemImageComboBox(RepositoryItemImageComboBox repositoryItemComboBox, IClipboardRow clipboardRow, int i)
        {
            if (repositoryItemComboBox == null || clipboardRow.Cells[i] == null)
            {
                return false;
            }

            string displayValue = clipboardRow.Cells[i].ToString();
            // Each item's value is rendered through GetDisplayText and compared exactly with the
            // pasted text. The first item that matches supplies the stored value, so a duplicate
            // display text resolves to the earlier item.
            foreach (ImageComboBoxItem imitem in repositoryItemComboBox.Items)
            {
                if (displayValue == repositoryItemComboBox.GetDisplayText(imitem.Value))
                {
                    clipboardRow.Cells[i] = imitem.Value;
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
