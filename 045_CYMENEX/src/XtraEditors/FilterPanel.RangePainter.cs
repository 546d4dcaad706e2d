/*
 * Lays out a range condition on one column in the filter panel. The constructor picks one of two
 * shapes. A range that covers exactly one day or one minute is shown as a single comparison
 * against the from value: equal, or not equal when inverted. Any other range is shown with from
 * and to words around both values. Children yields the parts in display order and, in compact
 * mode, drops the column and the leading word.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors;
public partial class FilterPanel {
    protected class RangeElementInfoArgs : CompositeElementInfoArgs {
        readonly FilterElementInfoArgs property;
        readonly FilterElementInfoArgs fromOrOperator;
        readonly FilterElementInfoArgs fromValue;
        readonly FilterElementInfoArgs to;
        readonly FilterElementInfoArgs ellipsis;
        readonly FilterElementInfoArgs toValue;
        readonly FilterElementInfoArgs deleteButton;
        public RangeElementInfoArgs(IServiceProvider serviceProvider, IRangeOperator range, PropertyElementInfoArgs property, ValueElementInfoArgs fromValue, ValueElementInfoArgs toValue)
            : base(serviceProvider, range as CriteriaOperator) {
            this.property = property;
            this.fromValue = fromValue;
            this.toValue = toValue;
            var criteria = range as CriteriaOperator;
            if(DateRangeReducer.IsSameDayRange(criteria) || TimeRangeReducer.IsSameMinuteRange(criteria)) {
                // The inverted forms detected by these reducers turn the single-value display into
                // a not-equal comparison.
                var isInverted = DateRangeReducer.IsSameDayRangeInverted(criteria) || TimeRangeReducer.IsSameMinuteRangeInverted(criteria);
                var diffType = isInverted ? BinaryOperatorType.NotEqual : BinaryOperatorType.Equal;
                this.fromOrOperator = new BinaryOperatorTypeElementInfoArgs(serviceProvider, diffType);
            } else {
                // Only this branch sets to and ellipsis. Children checks to for null to decide
                // whether the second value appears, so a same-day or same-minute range never shows
                // toValue.
                this.fromOrOperator = new SeparatorElementInfoArgs(FilterPanelLocalizer.GetString(FilterPanelLocalizerStringId.FromSeparator));
                this.to = new SeparatorElementInfoArgs(FilterPanelLocalizer.GetString(FilterPanelLocalizerStringId.ToSeparator));
                this.ellipsis = new EllipsisElementInfoArgs();
            }
            this.deleteButton = new DeleteButtonElementInfoArgs(this);
        }
        protected internal sealed override string GetOrigin() {
            if(property == null) {
                return null;
            }
            return property.GetOrigin();
        }
        public sealed override System.Collections.Generic.IEnumerable<FilterElementInfoArgs> Children {
            get {
                // Example for a general range: full mode yields property, from-word, fromValue,
                // to-word, toValue, deleteButton, while compact mode yields fromValue, ellipsis,
                // toValue, deleteButton.
                if(!IsCompact) {
                    yield return property;
                    yield return fromOrOperator;
                }
                yield return fromValue;
                if(to != null) {
                    if(!IsCompact) {
                        yield return to;
                    } else {
                        yield return ellipsis;
                    }
                    yield return toValue;
                }
                yield return deleteButton;
            }
        }
    }
}
