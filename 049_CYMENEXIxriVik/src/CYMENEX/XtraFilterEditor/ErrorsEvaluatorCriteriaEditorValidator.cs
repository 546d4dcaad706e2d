/*
 * Checks and converts the values typed into a filter editor before the base criteria validator
 * sees them. Two optional delegates are supplied by the caller: one gives the value to store and
 * one gives the value to validate. Both are used only when a FilterColumn whose effective type is
 * not string receives a string value, and only when the delegate reports success. Every other case
 * falls back to the base class. Column types come from the filter column's clause class where it
 * is string or date-time.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraEditors.Filtering;

namespace CYMENEX.XtraFilterEditor {
    public class ErrorsEvaluatorCriteriaEditorValidator : ErrorsEvaluatorCriteriaValidator {
        /// <summary>
        /// Converts raw text into the value stored in the criteria; when null, every value goes to
        /// the base class unchanged.
        /// </summary>
        readonly ErrorsEvaluatorCriteriaEditorValidatorGetCorrectValue getCorrectValue;
        /// <summary>
        /// Same signature as getCorrectValue but used only for validation, so the value checked may
        /// differ from the value stored.
        /// </summary>
        readonly ErrorsEvaluatorCriteriaEditorValidatorGetCorrectValue getValidationValue;

        public ErrorsEvaluatorCriteriaEditorValidator(List<IBoundProperty> properties, ErrorsEvaluatorCriteriaEditorValidatorGetCorrectValue getCorrectValue, ErrorsEvaluatorCriteriaEditorValidatorGetCorrectValue getValidationValue) : base(properties) {
            this.getCorrectValue = getCorrectValue;
            this.getValidationValue = getValidationValue;
        }

        /// <summary>
        /// A string or date-time clause class overrides the type the base class would report, so a
        /// date column whose underlying type differs is still treated as DateTime.
        /// </summary>
        protected override System.Type GetFilterColumnType(IBoundProperty filterProperty) {
            var column = filterProperty as FilterColumn;
            if (column != null) {
                if (column.ClauseClass == FilterColumnClauseClass.String)
                    return typeof(string);
                if (column.ClauseClass == FilterColumnClauseClass.DateTime)
                    return typeof(DateTime);
            }
            return base.GetFilterColumnType(filterProperty);
        }
        protected override object GetCorrectFiltereColumnValue(IBoundProperty filterProperty, object value) {
            FilterColumn column = filterProperty as FilterColumn;
            object correct;
            // For example, text typed for a DateTime-clause column goes to getCorrectValue, while
            // any value for a String-clause column skips the delegate; a false return also falls
            // through to the base result.
            if (column != null && getCorrectValue != null && value != null && value is string && GetFilterColumnType(column) != typeof(string) && getCorrectValue(column, value.ToString(), out correct)) {
                return correct;
            }
            return base.GetCorrectFiltereColumnValue(filterProperty, value);
        }
        protected override object GetFilterColumnValueForValidation(IBoundProperty filterProperty, object value) {
            FilterColumn column = filterProperty as FilterColumn;
            object correct;
            // Same gating as the correction path, so only string input for a non-string column can
            // reach the validation delegate.
            if (column != null && getValidationValue != null && value != null && value is string && GetFilterColumnType(column) != typeof(string) && getValidationValue(column, value.ToString(), out correct)) {
                return correct;
            }
            return base.GetFilterColumnValueForValidation(filterProperty, value);
        }
    }
}
