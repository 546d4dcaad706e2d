/*
 * Lays out unary conditions, either a negation or a null check, in the filter panel. The
 * constructor collapses a negation wrapped around another unary element into one inverted operator
 * over the inner operand. Children then orders the parts: a negation shows the operator before its
 * operand, while any other operator follows its operand.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors;
public partial class FilterPanel {
    protected class UnaryElementInfoArgs : CompositeElementInfoArgs {
        readonly UnaryOperatorElementInfoArgs @operator;
        readonly FilterElementInfoArgs space;
        readonly FilterElementInfoArgs operand;
        readonly FilterElementInfoArgs deleteButton;
        public UnaryElementInfoArgs(IServiceProvider serviceProvider, UnaryOperator unary, FilterElementInfoArgs operand)
            : base(serviceProvider, (UnaryOperator)GetUnary(unary)) {
            bool invert = false;
            this.operand = EnsureOperand(operand, ref unary, ref invert);
            this.space = new SpaceElementInfoArgs(" ");
            this.@operator = UnaryOperatorElementInfoArgs.Create(serviceProvider, unary, invert);
            this.deleteButton = new DeleteButtonElementInfoArgs(this);
        }
        public sealed override System.Collections.Generic.IEnumerable<FilterElementInfoArgs> Children {
            get {
                if(@operator.IsNot) {
                    yield return @operator;
                    yield return space;
                    foreach(var child in Flatten(operand)) {
                        yield return child;
                    }
                    yield return deleteButton;
                } else {
                    foreach(var child in Flatten<AggregateElementInfoArgs>(operand)) {
                        yield return child;
                    }
                    yield return space;
                    yield return @operator;
                    // The delete button follows a null check; any other operator outside the
                    // negation branch ends with the operator itself and has no delete button.
                    if(@operator.IsNull) {
                        yield return deleteButton;
                    }
                }
            }
        }
        static UnaryOperator GetUnary(UnaryOperator unary) {
            if(unary.OperatorType == UnaryOperatorType.Not) {
                return unary;
            }
            if(unary.OperatorType == UnaryOperatorType.IsNull) {
                return unary;
            }
            return null;
        }
        static FilterElementInfoArgs EnsureOperand(FilterElementInfoArgs operand, ref UnaryOperator unary, ref bool invert) {
            var unaryOperand = operand as UnaryElementInfoArgs;
            // Example: Not over an IsNull element becomes the IsNull operator with invert set, and
            // the displayed operand becomes the IsNull element's own operand, so one flat element
            // replaces two nested ones.
            if(unaryOperand != null && unary.OperatorType == UnaryOperatorType.Not) {
                unary = (UnaryOperator)unary.Operand;
                invert = true;
                return unaryOperand.operand;
            }
            return operand;
        }
    }

    protected abstract partial class UnaryOperatorElementInfoArgs : FilterElementInfoArgs {
        /// <summary>
        /// This is the same pair of types that SeparatorNameElementInfoArgs uses: a localized names
        /// source and a selector that picks the operator's text from it.
        /// </summary>
        readonly ILocalaizableCriteriaToStringProcessorOpNamesSource namesSource;
        readonly Func<ILocalaizableCriteriaToStringProcessorOpNamesSource, string> getOperator;
        ImageOptions imageOptions;
    }
}
