/*
 * Decides which auto-filter conditions a column offers and which concrete condition a Default
 * setting stands for. Resolve intersects the set allowed by the column's editor kind with the set
 * allowed by its value type. Each set is chosen by ordered type checks that derived classes can
 * override. The static helpers map Default to a concrete condition from the editor kind and
 * WindowsFormsSettings.ColumnAutoFilterMode. Check, track-bar and rating editors get Equals,
 * lookups get Equals, text editors get Like in Default mode, and anything else gets Contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data.Summary;
using CYMENEX.Utils;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Filtering.Internal
{
    public class AutoFilterConditionResolver : IAutoFilterConditionResolver
    {
        /// <summary>
        /// Shared instance; the class holds no state.
        /// </summary>
        public static readonly IAutoFilterConditionResolver Default = new AutoFilterConditionResolver();

        public static IEnumerable<ColumnAutoFilterCondition> Unresolved
        {
            get { return ColumnAutoFilterConditionGroups.EMPTY; }
        }

        /// <summary>
        /// Check, track-bar and rating editors get Equals; everything else gets Like, whatever the
        /// global mode.
        /// </summary>
        public static ColumnAutoFilterCondition GetDefaultCondition(RepositoryItem item)
        {
            if (IsNonAutoFilterConditionEditor(item))
                return ColumnAutoFilterCondition.Equals;

            return ColumnAutoFilterCondition.Like;
        }
        /// <summary>
        /// Only check editors and lookups get Equals here; unlike GetDefaultCondition, a track bar
        /// or rating control gets Contains.
        /// </summary>
        public static ColumnAutoFilterCondition GetDefaultTextCondition(RepositoryItem item)
        {
            if (IsNonAutoFilterTextConditionEditor(item))
                return ColumnAutoFilterCondition.Equals;

            if (IsLookUp(item))
                return ColumnAutoFilterCondition.Equals;

            return ColumnAutoFilterCondition.Contains;
        }
        /// <summary>
        /// For a text filter, Default becomes Like, or Equals for a lookup, only when the item is a
        /// text editor and the global mode is Default. The method returns true only when the
        /// condition is still Default afterwards. A non-text filter always gets a concrete
        /// condition and returns false; for example, a track bar with Default becomes Equals.
        /// </summary>
        public static bool CheckDefaultCondition(bool isTextFilter, RepositoryItem item, ref ColumnAutoFilterCondition condition)
        {
            if (isTextFilter && (condition == ColumnAutoFilterCondition.Default))
            {
                if (CanDefaultConditionActAsLike(item))
                    condition = GetLikeCondition(item);
                return condition == ColumnAutoFilterCondition.Default;
            }
            if (condition == ColumnAutoFilterCondition.Default)
                condition = GetDefaultCondition(item, condition);
            return false;
        }

        /// <summary>
        /// Check order matters: check-like editors win over the Like rule, and Contains is the
        /// fallback.
        /// </summary>
        private static ColumnAutoFilterCondition GetDefaultCondition(RepositoryItem item, ColumnAutoFilterCondition condition)
        {
            if (IsNonAutoFilterConditionEditor(item))
                return ColumnAutoFilterCondition.Equals;

            if (CanDefaultConditionActAsLike(item))
                return GetLikeCondition(item);

            return ColumnAutoFilterCondition.Contains;
        }

        /// <summary>
        /// Intersect keeps the order of the type-based list and yields each condition once; an
        /// editor with no allowed conditions gives an empty result.
        /// </summary>
        public IEnumerable<ColumnAutoFilterCondition> Resolve(RepositoryItem item, Type valueType)
        {
            IEnumerable<ColumnAutoFilterCondition> byEditor = ResolveByEditor(item);
            return ResolveByType(valueType).Intersect(byEditor);
        }

        protected virtual IEnumerable<ColumnAutoFilterCondition> ResolveByEditor(RepositoryItem item)
        {
            IAutoFilterByEditor? byEditor = GetResolverByEditor(item);
            if (byEditor is null)
                return ColumnAutoFilterConditionGroups.EMPTY;
            return byEditor.GetAllowedConditions();
        }

        /// <summary>
        /// Order matters: lookups are matched before popup and text editors, and combo boxes before
        /// the general popup base, because more specific kinds would otherwise fall into a broader
        /// group. A null item and picture or image editors get None. An unrecognized item returns
        /// null, which ResolveByEditor turns into an empty set.
        /// </summary>
        protected virtual IAutoFilterByEditor? GetResolverByEditor(RepositoryItem item)
        {
            if(item is null)
                return AutoFilterByEditor.None;
            if (IsLookUp(item))
                return AutoFilterByEditor.Lookup;

            if ((item is RepositoryItemSpinEdit) || (item is RepositoryItemCalcEdit))
                return AutoFilterByEditor.Numeric;

            if (IsNonAutoFilterConditionEditor(item))
                return AutoFilterByEditor.Check;

            if (IsToken(item))
                return AutoFilterByEditor.Token;

            if (item is RepositoryItemDateEdit)
                return AutoFilterByEditor.Date;

            if (item is RepositoryItemDateTimeOffsetEdit)
                return AutoFilterByEditor.DateTimeOffset;

            if (item is RepositoryItemTimeSpanEdit)
                return AutoFilterByEditor.TimeSpan;

            // Time editors share the Date group.
            if (item is RepositoryItemTimeEdit)
                return AutoFilterByEditor.Date;

            if (item is RepositoryItemComboBox)
                return AutoFilterByEditor.Text;

            if (item is RepositoryItemPopupBase)
                return AutoFilterByEditor.Simple;

            if(item is RepositoryItemTextEdit)
                return AutoFilterByEditor.Text;

            if ((item is RepositoryItemPictureEdit) || (item is RepositoryItemImageEdit))
                return AutoFilterByEditor.None;

            return null;
        }

        /// <summary>
        /// Requires a TextEdit-derived item and the global ColumnAutoFilterMode set to Default.
        /// </summary>
        private static bool CanDefaultConditionActAsLike(RepositoryItem item)
        {
            return (item is RepositoryItemTextEdit)
                && (WindowsFormsSettings.ColumnAutoFilterMode == ColumnAutoFilterMode.Default);
        }

        private static ColumnAutoFilterCondition GetLikeCondition(RepositoryItem item)
        {
            return IsLookUp(item) ? ColumnAutoFilterCondition.Equals : ColumnAutoFilterCondition.Like;
        }

        private static bool IsNonAutoFilterTextConditionEditor(RepositoryItem item)
        {
            return item is BaseRepositoryItemCheckEdit;
        }
        private static bool IsNonAutoFilterConditionEditor(RepositoryItem item)
        {
            return item is BaseRepositoryItemCheckEdit
                    || item is RepositoryItemTrackBar
                    || item is RepositoryItemRatingControl;
        }
        internal static bool IsLookUp(RepositoryItem item)
        {
            return (item is RepositoryItemLookUpEditBase)
                || (item is RepositoryItemImageComboBoxCore);
        }

        internal static bool IsToken(RepositoryItem item)
        {
            return item is RepositoryItemTokenEdit;
        }

        /// <summary>
        /// Checks only the non-generic IComparable interface.
        /// </summary>
        private static bool IsComparable(Type valueType)
        {
            return typeof(IComparable).IsAssignableFrom(valueType);
        }

        protected virtual IEnumerable<ColumnAutoFilterCondition> ResolveByType(Type? valueType)
        {
            return GetResolverByType(valueType).ResolveByType(valueType);
        }

        /// <summary>
        /// A null type gets the Default group and bool gets Simple. String is tested before
        /// IComparable because string implements IComparable and would otherwise land in
        /// Comparable. Types matching no check get Simple.
        /// </summary>
        protected virtual IAutoFilterByType? GetResolverByType(Type? valueType)
        {
            if(valueType == null)
                return AutoFilterByType.Default;
            if (SummaryItemTypeHelper.IsNumericalType(valueType))
                return AutoFilterByType.Numeric;

            if (SummaryItemTypeHelper.IsDateTime(valueType))
                return AutoFilterByType.DateTime;

            if (SummaryItemTypeHelper.IsDateOnly(valueType))
                return AutoFilterByType.DateOnly;

            if (SummaryItemTypeHelper.IsDateTimeOffset(valueType))
                return AutoFilterByType.DateTimeOffset;

            if (SummaryItemTypeHelper.IsTimeSpan(valueType))
                return AutoFilterByType.TimeSpan;

            if (SummaryItemTypeHelper.IsTimeOnly(valueType))
                return AutoFilterByType.TimeOnly;

            if (SummaryItemTypeHelper.IsBool(valueType))
                return AutoFilterByType.Simple;

            if (valueType.Equals(typeof(string))) 
                return AutoFilterByType.String;

            if(IsComparable(valueType))
                return AutoFilterByType.Comparable;

            return AutoFilterByType.Simple;
        }
    }
}
