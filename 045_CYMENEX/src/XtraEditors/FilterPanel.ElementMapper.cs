/*
 * Turns a filter criteria tree into a tree of display elements for the filter panel, and connects
 * the panel's criteria to a binding target. FilterElementInfoArgsMapper walks the criteria as a
 * visitor and builds elements bottom-up; if any child maps to null, the enclosing node returns
 * null as well, so one unmappable operand such as a JoinOperand drops its whole subtree. During
 * the walk it keeps three stacks. Enclosing groups let each group element know its parent.
 * Property contexts let values know the property they are compared with and let aggregate paths be
 * joined. Custom function contexts supply the function name to values. Unary operator elements
 * pick an image or text painter, depending on whether an SVG clause image exists. BaseReducer
 * sends each visitor call to a Reduce overload.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Utils.Interfaces;
using CYMENEX.Utils.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;

namespace CYMENEX.XtraEditors {
    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable {
        /// <summary>
        /// Adapts the panel to the binding target base class. Reads return the panel's
        /// outerCriteria field, and writes go through the panel's FilterCriteria property. Handlers
        /// added and removed here are kept in the panel's Events list under the
        /// filterCriteriaChanged key, so they share that list with any other code using the same
        /// key.
        /// </summary>
        private sealed class FilterCriteriaBindingTarget : CYMENEX.Utils.Filtering.Internal.FilterCriteriaBindingTarget {
            private readonly CYMENEX.XtraEditors.FilterPanel filterPanel;
            public FilterCriteriaBindingTarget(CYMENEX.XtraEditors.FilterPanel filterPanel) {
                this.filterPanel = filterPanel;
            }
            public sealed override CYMENEX.Data.Filtering.CriteriaOperator FilterCriteria {
                get { return filterPanel.outerCriteria; }
                set { filterPanel.FilterCriteria = value; }
            }
            protected sealed override void AddFilterCriteriaChanged(PropertyChangedEventHandler handler) {
                filterPanel.Events.AddHandler(CYMENEX.XtraEditors.FilterPanel.filterCriteriaChanged, handler);
            }
            protected sealed override void RemoveFilterCriteriaChanged(PropertyChangedEventHandler handler) {
                filterPanel.Events.RemoveHandler(CYMENEX.XtraEditors.FilterPanel.filterCriteriaChanged, handler);
            }
            protected sealed override PropertyChangedEventHandler GetFilterCriteriaChanged() {
                // Returns the delegate stored under the key, or null when the lookup yields
                // nothing or a delegate of another type.
                return filterPanel.Events[CYMENEX.XtraEditors.FilterPanel.filterCriteriaChanged] as PropertyChangedEventHandler;
            }
        }
        protected abstract partial class UnaryOperatorElementInfoArgs : FilterPanel.FilterElementInfoArgs {
            /// <summary>
            /// The operator text is not computed here. getOperator is stored and applied to the
            /// names source on every Operator read, and that names source is resolved once from
            /// serviceProvider at construction.
            /// </summary>
            public UnaryOperatorElementInfoArgs(System.IServiceProvider serviceProvider, Func<CYMENEX.Data.Filtering.Helpers.ILocalaizableCriteriaToStringProcessorOpNamesSource, string> getOperator) {
                this.namesSource = FilterPanel.GetService<CYMENEX.Data.Filtering.Helpers.ILocalaizableCriteriaToStringProcessorOpNamesSource>(serviceProvider);
                this.getOperator = getOperator;
            }
            public string Operator {
                get { return getOperator(namesSource); }
            }
            /// <summary>
            /// IsNull and IsNot let painters tell the element kinds apart without type checks; only
            /// the IsNull and Not subclasses override them.
            /// </summary>
            public virtual bool IsNull { get { return false; } }
            public virtual bool IsNot { get { return false; } }
            public CYMENEX.Utils.ImageOptions ImageOptions {
                get {
                    // Built lazily on first access with a 16x16 SVG size and the image found for
                    // GetClauseType(), then cached. If that lookup leaves SvgImage null,
                    // GetPainter falls back to the text painter.
                    if(imageOptions == null)
                    {
                        imageOptions = new CYMENEX.Utils.ImageOptions();
                        imageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
                        imageOptions.SvgImage = FilterControl.GetClauseSvgImageByType(GetClauseType());
                    }
                    return imageOptions;
                }
            }
            /// <summary>
            /// Returns null in the base class; only the generic subclass maps operator types to
            /// clause names.
            /// </summary>
            protected virtual string GetClauseType() { return null; }
            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter() {
                return FilterPanel.UnaryOperatorElementPainter.GetPainter(this);
            }
            /// <summary>
            /// Picks the subclass by operator type. For IsNull the subclass receives
            /// !invertOperator as isNull, so Create(sp, IsNull(x), true) builds an element with
            /// isNull false, and its text comes from GetIsNotNullString. Types other than IsNull
            /// and Not go to the generic subclass.
            /// </summary>
            public static FilterPanel.UnaryOperatorElementInfoArgs Create(System.IServiceProvider serviceProvider, CYMENEX.Data.Filtering.UnaryOperator unary, bool invertOperator) {
                if(unary.OperatorType == UnaryOperatorType.IsNull)
                    return new FilterPanel.UnaryOperatorElementInfoArgs.IsNullOperatorElementInfoArgs(serviceProvider, !invertOperator);
                if(unary.OperatorType == UnaryOperatorType.Not)
                    return new FilterPanel.UnaryOperatorElementInfoArgs.NotOperatorElementInfoArgs(serviceProvider);
                return new FilterPanel.UnaryOperatorElementInfoArgs.GenericUnaryOperatorElementInfoArgs(serviceProvider, unary.OperatorType);
            }
            protected class IsNullOperatorElementInfoArgs : FilterPanel.UnaryOperatorElementInfoArgs {
                public IsNullOperatorElementInfoArgs(System.IServiceProvider serviceProvider, bool isNull)
                    : base(serviceProvider, GetIsNullOperator(isNull)) { }
                /// <summary>
                /// Returns a selector rather than a string, so the text is looked up through the
                /// names source each time Operator is read.
                /// </summary>
                private static Func<CYMENEX.Data.Filtering.Helpers.ILocalaizableCriteriaToStringProcessorOpNamesSource, string> GetIsNullOperator(bool isNull) {
                    if(!isNull) return x => x.GetIsNotNullString();
                    return x => x.GetIsNullString();
                }
                /// <summary>
                /// True for both "is null" and "is not null"; the selector alone carries the
                /// difference in wording.
                /// </summary>
                public sealed override bool IsNull { get { return true; } }
            }
            protected class NotOperatorElementInfoArgs : FilterPanel.UnaryOperatorElementInfoArgs {
                public NotOperatorElementInfoArgs(System.IServiceProvider serviceProvider)
                    : base(serviceProvider, x => x.GetString(UnaryOperatorType.Not)) { }
                /// <summary>
                /// The text painter checks this flag and gives Not elements the name color.
                /// </summary>
                public sealed override bool IsNot { get { return true; } }
            }
            protected class GenericUnaryOperatorElementInfoArgs : FilterPanel.UnaryOperatorElementInfoArgs {
                readonly UnaryOperatorType operatorType;
                public GenericUnaryOperatorElementInfoArgs(System.IServiceProvider serviceProvider, UnaryOperatorType operatorType)
                    : base(serviceProvider, x => x.GetString(operatorType)) {
                    this.operatorType = operatorType;
                }
                /// <summary>
                /// Maps the three arithmetic and bitwise unary types to clause names for the SVG
                /// lookup. Any other type throws NotImplementedException, and because GetPainter
                /// reads ImageOptions, that exception surfaces when the painter is chosen.
                /// </summary>
                protected override string GetClauseType() {
                    switch(operatorType) {
                        case UnaryOperatorType.Plus:
                            return "Plus";
                        case UnaryOperatorType.Minus:
                            return "Minus";
                        case UnaryOperatorType.BitwiseNot:
                            return "BitwiseNot";
                        default:
                            throw new NotImplementedException();
                    }
                }
            }
        }
        protected class UnaryOperatorElementPainter {
            /// <summary>
            /// Shared instances that GetPainter hands to every unary element.
            /// </summary>
            public static readonly FilterPanel.FilterElementPainter Image = new FilterPanel.UnaryOperatorElementPainter.ImagePainter();
            public static readonly FilterPanel.FilterElementPainter Text = new FilterPanel.UnaryOperatorElementPainter.TextPainter();
            public static FilterPanel.FilterElementPainter GetPainter(FilterPanel.UnaryOperatorElementInfoArgs args) {
                // Uses text when args is null or no SVG image was found. Reading ImageOptions here
                // triggers its lazy creation.
                if(args == null || args.ImageOptions.SvgImage == null) return Text;
                return Image;
            }
            protected class TextPainter : FilterPanel.TextElementPainter {
                protected override string GetText(FilterPanel.FilterElementInfoArgs args) {
                    // The cast throws InvalidCastException if an element of another type reaches
                    // this painter.
                    return ((FilterPanel.UnaryOperatorElementInfoArgs)args).Operator;
                }
                protected override bool ShouldDrawBackground { get { return true; } }
                protected override string GetBackgroundSkinElementName() { return CommonSkins.SkinFilterPanelName; }
                public override void DrawObject(CYMENEX.Utils.Drawing.ObjectInfoArgs e) {
                    FilterPanel.UnaryOperatorElementInfoArgs args = e as FilterPanel.UnaryOperatorElementInfoArgs;
                    // Only Not elements get the name color and font before the base drawing; other
                    // unary operators keep the inherited appearance.
                    if(args.IsNot)
                        this.ApplyForeColorAndFont(args, FilterPanel.FilterElementPainter.NameColor);
                    base.DrawObject(e);
                }
            }
            protected class ImagePainter : FilterPanel.ImageElementPainter {
                protected override CYMENEX.Utils.ImageOptions GetImageOptions(FilterPanel.FilterElementInfoArgs args) {
                    return ((FilterPanel.UnaryOperatorElementInfoArgs)args).ImageOptions;
                }
            }
        }
        /// <summary>
        /// A visitor that maps criteria operators and panel-specific operators to element info
        /// args. It passes itself as the service provider to every element it creates: it answers
        /// IFilterPanelDefaultAppearanceProvider itself and forwards other requests. The stacks are
        /// instance state, so traversals on one instance must not interleave.
        /// </summary>
        sealed class FilterElementInfoArgsMapper : FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>, IClientCriteriaVisitor<FilterPanel.FilterElementInfoArgs>, ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>, IServiceProvider {
            readonly System.IServiceProvider serviceProvider;
            readonly IFilterPanelDefaultAppearanceProvider appearanceProvider;
            /// <summary>
            /// Holds the enclosing GroupOperators with the innermost on top; used to give each
            /// group element its parent group.
            /// </summary>
            Stack<GroupOperator> groups = new Stack<GroupOperator>();
            /// <summary>
            /// Holds one context per operator being visited. The top context records the property
            /// name seen in that operator, so value operands can be labeled with it.
            /// </summary>
            readonly Stack<PropertyContext> properties = new Stack<PropertyContext>();
            /// <summary>
            /// Holds the custom functions that have a non-empty constant name, innermost on top.
            /// </summary>
            readonly Stack<CustomFunctionContext> functions = new Stack<CustomFunctionContext>();
            public FilterElementInfoArgsMapper(System.IServiceProvider serviceProvider, IFilterPanelDefaultAppearanceProvider appearanceProvider) {
                this.serviceProvider = serviceProvider;
                this.appearanceProvider = appearanceProvider;
            }
            #region IServiceProvider
            object IServiceProvider.GetService(Type serviceType) {
                if(serviceType == typeof(IFilterPanelDefaultAppearanceProvider))
                    return this.appearanceProvider;
                // With no inner provider, every request except the appearance provider answers
                // null.
                return serviceProvider == null ? null : serviceProvider.GetService(serviceType);
            }
            #endregion
            #region ICriteriaVisitor<FilterElementInfoArgs>
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.UnaryOperator unary) {
                // Each operator opens its own property context, so a property seen here does not
                // carry over to sibling operators. The using block pops the context on every exit,
                // including the early null return.
                using(EnterPropertyContext())
                {
                    // A null operand means it could not be mapped, and the null propagates upward.
                    FilterPanel.FilterElementInfoArgs operand = unary.Operand.Accept(this);
                    if(operand == null)
                        return null;
                    return new FilterPanel.UnaryElementInfoArgs(this, unary, operand);
                }
            }
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.BinaryOperator binary) {
                using(EnterPropertyContext())
                {
                    // The left operand is visited before the right. For Price > 10, visiting Price
                    // records "Price" in this context, so the value 10 is created with property
                    // "Price". For 10 < Price the value is visited first and gets a null property.
                    FilterPanel.FilterElementInfoArgs left = binary.LeftOperand.Accept(this);
                    FilterPanel.FilterElementInfoArgs right = binary.RightOperand.Accept(this);
                    // Both sides are mapped before the null check, so a failure on the left does
                    // not stop the right side from being visited.
                    if(left == null || right == null)
                        return null;
                    return new FilterPanel.BinaryElementInfoArgs(this, binary, left, right);
                }
            }
            /// <summary>
            /// A group opens no property context. The group is pushed only while its operands are
            /// visited, so when its element is built, Peek gives the enclosing group. For A And (B
            /// Or C), the Or element gets And as its parent, and the And element gets null.
            /// </summary>
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.GroupOperator group) {
                FilterPanel.FilterElementInfoArgs[] operands = new FilterPanel.FilterElementInfoArgs[group.Operands.Count];
                groups.Push(group);
                try
                {
                    for(int i = 0; i < operands.Length; i++)
                    {
                        operands[i] = group.Operands[i].Accept(this);
                        // The early return still runs the finally block, which keeps the groups
                        // stack balanced.
                        if(operands[i] == null)
                            return null;
                    }
                }
                finally
                {
                    groups.Pop();
                }
                return new FilterPanel.GroupElementInfoArgs(this, group, operands, groups.Count > 0 ? groups.Peek() : null);
            }
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.InOperator @in) {
                // The left operand is visited first so that its property name is in the context
                // when the list values are visited.
                using(EnterPropertyContext()) {
                    FilterPanel.FilterElementInfoArgs left = @in.LeftOperand.Accept(this);
                    if(left == null)
                        return null;
                    FilterPanel.FilterElementInfoArgs[] operands = new FilterPanel.FilterElementInfoArgs[@in.Operands.Count];
                    for(int i = 0; i < operands.Length; i++) {
                        operands[i] = @in.Operands[i].Accept(this);
                        if(operands[i] == null)
                            return null;
                    }
                    return new FilterPanel.InElementInfoArgs(this, @in, left, operands);
                }
            }
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.BetweenOperator between) {
                using(EnterPropertyContext())
                {
                    // The test expression is visited first for the same reason. Begin and end are
                    // both visited before their null check.
                    FilterPanel.FilterElementInfoArgs test = between.TestExpression.Accept(this);
                    if(test == null)
                        return null;
                    FilterPanel.FilterElementInfoArgs begin = between.BeginExpression.Accept(this);
                    FilterPanel.FilterElementInfoArgs end = between.EndExpression.Accept(this);
                    if(begin == null || end == null)
                        return null;
                    return new FilterPanel.BetweenElementInfoArgs(this, between, test, begin, end);
                }
            }
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.FunctionOperator function) {
                using(EnterPropertyContext())
                {
                    FilterPanel.FilterElementInfoArgs[] operands = new FilterPanel.FilterElementInfoArgs[function.Operands.Count];
                    // For Custom functions, operand 0 holds the function name and is not visited,
                    // so operands[0] stays null. For a custom call with a name and two arguments,
                    // the result is [null, element, element].
                    var offset = (function.OperatorType == FunctionOperatorType.Custom) ? 1 : 0;
                    // For non-custom functions EnterCustomFunctionContext returns null, and a
                    // using statement on null does nothing.
                    using(EnterCustomFunctionContext(function))
                    {
                        for(int i = offset; i < operands.Length; i++)
                        {
                            operands[i] = function.Operands[i].Accept(this);
                            if(operands[i] == null)
                                return null;
                        }
                    }
                    return new FilterPanel.FunctionElementInfoArgs(this, function, operands);
                }
            }
            FilterPanel.FilterElementInfoArgs ICriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.OperandValue value) {
                // Value elements take the current property name and custom function name from the
                // stacks; both are null outside any context.
                return new FilterPanel.ValueElementInfoArgs(this, CurrentProperty, value, CurrentCustomFunction);
            }
            #endregion
            #region IClientCriteriaVisitor<FilterElementInfoArgs>
            FilterPanel.FilterElementInfoArgs IClientCriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.OperandProperty property) {
                // PushProperty pushes nothing: it records the name in the innermost context and
                // returns the operand. CurrentPropertyPath is read after that call, so the path
                // ends with this property's name.
                return new FilterPanel.PropertyElementInfoArgs(this, PushProperty(property), CurrentPropertyPath);
            }
            FilterPanel.FilterElementInfoArgs IClientCriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.AggregateOperand aggregate) {
                // The context is opened with the aggregate, so the collection property recorded in
                // it can become a root of a property path.
                using(EnterPropertyContext(aggregate))
                {
                    FilterPanel.FilterElementInfoArgs property = aggregate.CollectionProperty.Accept(this);
                    if(property == null)
                        return null;
                    FilterPanel.FilterElementInfoArgs expression = null;
                    FilterPanel.FilterElementInfoArgs condition = null;
                    // The aggregated expression gets its own non-aggregate context, so its
                    // property does not overwrite the collection property in the aggregate
                    // context. The condition is visited in the aggregate context directly, and
                    // operators inside it open their own contexts.
                    if(!aggregate.AggregatedExpression.ReferenceEqualsNull())
                        using(EnterPropertyContext())
                            if((expression = aggregate.AggregatedExpression.Accept(this)) == null)
                                return null;
                    // A missing expression or condition stays null on the element; only a failed
                    // mapping aborts.
                    if(!aggregate.Condition.ReferenceEqualsNull())
                        if((condition = aggregate.Condition.Accept(this)) == null)
                            return null;
                    return new FilterPanel.AggregateElementInfoArgs(this, aggregate, property, expression, condition);
                }
            }
            FilterPanel.FilterElementInfoArgs IClientCriteriaVisitor<FilterPanel.FilterElementInfoArgs>.Visit(CYMENEX.Data.Filtering.JoinOperand theOperand) {
                // Join operands produce no element, so every node that encloses one also maps to
                // null.
                return null;
            }
            #endregion
            /// <summary>
            /// Panel-specific operators carry their own property and values, so they are built
            /// directly without visiting children or touching the stacks. The property path is
            /// null, begin and end take the property name, and no custom function name is set.
            /// </summary>
            FilterPanel.FilterElementInfoArgs FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>.Visit(FilterPanel.IRangeOperator range) {
                FilterPanel.PropertyElementInfoArgs element = new FilterPanel.PropertyElementInfoArgs(this, range.Property, null);
                FilterPanel.ValueElementInfoArgs begin = new FilterPanel.ValueElementInfoArgs(this, range.Property.PropertyName, range.From, null);
                FilterPanel.ValueElementInfoArgs end = new FilterPanel.ValueElementInfoArgs(this, range.Property.PropertyName, range.To, null);
                return new FilterPanel.RangeElementInfoArgs(this, range, element, begin, end);
            }
            FilterPanel.FilterElementInfoArgs FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>.Visit(FilterPanel.ISetOperator set) {
                FilterPanel.PropertyElementInfoArgs element = new FilterPanel.PropertyElementInfoArgs(this, set.Property, null);
                FilterPanel.ValuesElementInfoArgs values = new FilterPanel.ValuesElementInfoArgs(this, set.Property.PropertyName, set.Values);
                return new FilterPanel.SetElementInfoArgs(this, set, element, values);
            }
            FilterPanel.FilterElementInfoArgs FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>.Visit(FilterPanel.IQuartersOperator quarters) {
                FilterPanel.PropertyElementInfoArgs element = new FilterPanel.PropertyElementInfoArgs(this, quarters.Property, null);
                // Quarter, date function and custom function operators all pair the property with
                // a NamesElementInfoArgs inside a SetElementInfoArgs; range, set and string
                // function operators use value elements labeled with the property name.
                FilterPanel.NamesElementInfoArgs values = new FilterPanel.NamesElementInfoArgs(this, quarters.Quarters);
                return new FilterPanel.SetElementInfoArgs(this, quarters, element, values);
            }
            FilterPanel.FilterElementInfoArgs FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>.Visit(FilterPanel.IDateFunctionsOperator functions) {
                FilterPanel.PropertyElementInfoArgs element = new FilterPanel.PropertyElementInfoArgs(this, functions.Property, null);
                FilterPanel.NamesElementInfoArgs values = new FilterPanel.NamesElementInfoArgs(this, functions.Types);
                return new FilterPanel.SetElementInfoArgs(this, functions, element, values);
            }
            FilterPanel.FilterElementInfoArgs FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>.Visit(FilterPanel.ICustomFunctionsOperator functions) {
                FilterPanel.PropertyElementInfoArgs element = new FilterPanel.PropertyElementInfoArgs(this, functions.Property, null);
                FilterPanel.NamesElementInfoArgs values = new FilterPanel.NamesElementInfoArgs(this, functions.Types);
                return new FilterPanel.SetElementInfoArgs(this, functions, element, values);
            }
            FilterPanel.FilterElementInfoArgs FilterPanel.IMapper<FilterPanel.FilterElementInfoArgs>.Visit(FilterPanel.IStringFunctionsOperator functions) {
                FilterPanel.PropertyElementInfoArgs element = new FilterPanel.PropertyElementInfoArgs(this, functions.Property, null);
                FilterPanel.ValuesElementInfoArgs values = new FilterPanel.ValuesElementInfoArgs(this, functions.Property.PropertyName, functions.Values);
                // String functions reuse FunctionElementInfoArgs, built from the property element
                // and its values instead of from mapped operands.
                return new FilterPanel.FunctionElementInfoArgs(this, functions, element, values);
            }
            /// <summary>
            /// The context pushes itself in its constructor and pops on Dispose, so callers must
            /// dispose it in a using block to keep the stack balanced.
            /// </summary>
            IDisposable EnterPropertyContext(AggregateOperand aggregate = null) {
                return new PropertyContext(this, aggregate);
            }
            OperandProperty PushProperty(OperandProperty property) {
                // A property met outside any operator context, such as a bare property criteria,
                // records nothing.
                var current = (properties.Count > 0) ? properties.Peek() : null;
                if(current != null)
                    current.Property = property.PropertyName;
                return property;
            }
            string CurrentPropertyPath {
                get {
                    // A path needs more than one context. Enumerating a Stack goes from the
                    // innermost context outward, and Insert(0) reverses that order so the
                    // outermost root comes first; only aggregate contexts with a recorded property
                    // contribute. For Orders[Amount > 5], the aggregate context holds "Orders" and
                    // the binary context holds "Amount", giving "Orders.Amount".
                    if(properties.Count > 1)
                    {
                        List<string> list = new List<string>();
                        foreach(PropertyContext context in properties)
                            if(context.EnsureRoot(out string root))
                                list.Insert(0, root);
                        // With no aggregate roots the result is null, so plain properties get no
                        // path.
                        if(list.Count > 0)
                        {
                            list.Add(CurrentProperty);
                            return string.Join(".", list);
                        }
                    }
                    return null;
                }
            }
            string CurrentProperty {
                get {
                    var current = (properties.Count > 0) ? properties.Peek() : null;
                    if(current == null) return null;
                    return current.Property;
                }
            }
            IDisposable EnterCustomFunctionContext(FunctionOperator function) {
                // Non-custom functions get no context, so values inside them keep the name of any
                // enclosing custom function.
                if(function.OperatorType != FunctionOperatorType.Custom)
                    return null;
                return new CustomFunctionContext(this, function);
            }
            string CurrentCustomFunction {
                get {
                    var current = functions.Count > 0 ? functions.Peek() : null;
                    if(current == null)
                        return null;
                    return current.FunctionName;
                }
            }
            /// <summary>
            /// Pushes itself when constructed; its Property field is filled in later by
            /// PushProperty.
            /// </summary>
            sealed class PropertyContext : IDisposable {
                readonly FilterPanel.FilterElementInfoArgsMapper mapper;
                readonly AggregateOperand aggregate;
                internal string Property;
                internal PropertyContext(FilterPanel.FilterElementInfoArgsMapper mapper, AggregateOperand aggregate) {
                    this.mapper = mapper;
                    this.aggregate = aggregate;
                    mapper.properties.Push(this);
                }
                internal bool EnsureRoot(out string root) {
                    root = null;
                    // Only aggregate contexts can be roots, and only after a collection property
                    // has been recorded in them.
                    if(!ReferenceEquals(aggregate, null))
                        root = Property;
                    return root != null;
                }
                void IDisposable.Dispose() {
                    mapper.properties.Pop();
                    GC.SuppressFinalize(this);
                }
            }
            sealed class CustomFunctionContext : IDisposable {
                readonly FilterPanel.FilterElementInfoArgsMapper mapper;
                readonly string functionName;
                /// <summary>
                /// The name comes from a constant first operand, except for binary-compatible Like
                /// functions. The context is pushed only when that name is a non-empty string, and
                /// Dispose applies the same test, so push and pop stay paired; a non-string
                /// constant leaves the name null and nothing is pushed.
                /// </summary>
                internal CustomFunctionContext(FilterPanel.FilterElementInfoArgsMapper mapper, FunctionOperator function) {
                    this.mapper = mapper;
                    var operand = (function.Operands.Count > 0) ? function.Operands[0] as ConstantValue : null;
                    if(!LikeCustomFunction.IsBinaryCompatibleLikeFunction(function) && !ReferenceEquals(operand, null)) {
                        functionName = operand.Value as string;
                        if(!string.IsNullOrEmpty(functionName))
                            mapper.functions.Push(this);
                    }
                }
                public string FunctionName { get { return functionName; } }
                void IDisposable.Dispose() {
                    if(!string.IsNullOrEmpty(functionName))
                        mapper.functions.Pop();
                    GC.SuppressFinalize(this);
                }
            }
        }
        abstract partial class BaseReducer : FilterPanel.IMapper<CYMENEX.Data.Filtering.CriteriaOperator>, IClientCriteriaVisitor<CYMENEX.Data.Filtering.CriteriaOperator>, ICriteriaVisitor<CYMENEX.Data.Filtering.CriteriaOperator> {
            #region ICriteriaVisitor<CriteriaOperator>
            /// <summary>
            /// Each operator node is passed to the Reduce overload for its static type, while leaf
            /// values and properties are returned unchanged.
            /// </summary>
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.BinaryOperator binary) { return Reduce(binary); }
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.UnaryOperator unary) { return Reduce(unary); }
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.BetweenOperator between) { return Reduce(between); }
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.InOperator @in) { return Reduce(@in); }
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.GroupOperator group) { return Reduce(group); }
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.FunctionOperator function) { return Reduce(function); }
            /// <summary>
            /// Values and properties are leaves and come back as the same instances.
            /// </summary>
            CriteriaOperator ICriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.OperandValue value) { return value; }
            #endregion
            #region IClientCriteriaVisitor<CriteriaOperator>
            CriteriaOperator IClientCriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.OperandProperty property) { return property; }
            CriteriaOperator IClientCriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.AggregateOperand aggregate) { return Reduce(aggregate); }
            CriteriaOperator IClientCriteriaVisitor<CriteriaOperator>.Visit(CYMENEX.Data.Filtering.JoinOperand join) { return Reduce(join); }
            #endregion
            CriteriaOperator FilterPanel.IMapper<CYMENEX.Data.Filtering.CriteriaOperator>.Visit(FilterPanel.ISetOperator set) { return Reduce(set); }
            CriteriaOperator FilterPanel.IMapper<CYMENEX.Data.Filtering.CriteriaOperator>.Visit(FilterPanel.IRangeOperator range) { return Reduce(range); }
            CriteriaOperator FilterPanel.IMapper<CYMENEX.Data.Filtering.CriteriaOperator>.Visit(FilterPanel.IQuartersOperator quarters) { return Reduce(quarters); }
            CriteriaOperator FilterPanel.IMapper<CYMENEX.Data.Filtering.CriteriaOperator>.Visit(FilterPanel.IDateFunctionsOperator dateFunctions) { return Reduce(dateFunctions); }
        }
    }
}
