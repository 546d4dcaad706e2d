/*
 * Turns data filter conditions and conjunctions into criteria operators. A single filter becomes a
 * binary comparison of a column property against a constant value. A sequence of filters is merged
 * into one group operator joined by the given conjunction.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data.Filtering;

namespace CYMENEX.Charts.Native {
    public static class DataFilterToCriteriaConverter {
        /// <summary>
        /// Six comparison conditions are mapped; any other value throws ArgumentException with no
        /// message.
        /// </summary>
        public static BinaryOperatorType Convert(Condition condition) => condition switch {
            Condition.Equal => BinaryOperatorType.Equal,
            Condition.GreaterThan => BinaryOperatorType.Greater,
            Condition.GreaterThanOrEqual => BinaryOperatorType.GreaterOrEqual,
            Condition.LessThan => BinaryOperatorType.Less,
            Condition.LessThanOrEqual => BinaryOperatorType.LessOrEqual,
            Condition.NotEqual => BinaryOperatorType.NotEqual,
            _ => throw new ArgumentException(null, nameof(condition))
        };
        public static GroupOperatorType Convert(Conjunction conjunction) => conjunction switch {
            Conjunction.Or => GroupOperatorType.Or,
            Conjunction.And => GroupOperatorType.And,
            _ => throw new ArgumentException(null, nameof(conjunction))
        };

        public static CriteriaOperator Convert(IDataFilter filter) {
            // The column name becomes the property side of the comparison and the filter's value
            // the constant side.
            OperandProperty operand1 = new OperandProperty(filter.ColumnName);
            OperandValue operand2 = new OperandValue(filter.Value);
            BinaryOperatorType operatorType = Convert(filter.Condition);
            return new BinaryOperator(operand1, operand2, operatorType);
        }
        public static CriteriaOperator Convert(IEnumerable<IDataFilter> filters, Conjunction conjunction) {
            if (filters == null)
                return null;
            List<CriteriaOperator> result = new List<CriteriaOperator>();
            // Each filter is converted by its own ToCriteriaOperator method, in input order.
            foreach (IDataFilter filter in filters)
                result.Add(filter.ToCriteriaOperator());
            // An empty sequence yields null, just like a null one; a single filter is returned
            // unwrapped, so no one-item group is built.
            if (result.Count == 0)
                return null;
            if (result.Count == 1)
                return result[0];
            // For example, three filters with And give one And group holding their three
            // operators.
            return new GroupOperator(Convert(conjunction), result);
        }
    }
}
