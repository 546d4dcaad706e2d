/*
 * Supports the filter panel in two ways: it edits filter criteria trees and it lays out and paints
 * the panel's elements. The range operator wraps a property with lower and upper bounds and counts
 * as equal to a matching Between or three-operand InRange form, so code that compares criteria
 * treats both forms as the same. The remove reducer walks a criteria tree and drops the one node
 * that is the same reference as its target, rebuilding only the ancestors that changed. The
 * painters place a composite element's children in a row and put its button just past the
 * composite's Border, so the composite layout has to run before the button's own bounds are
 * calculated.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.CompilerServices;
using CYMENEX.Data.Async;
using CYMENEX.Data.Async.Helpers;
using CYMENEX.Data.Filtering.Exceptions;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Internal;
using CYMENEX.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Controls;
using System.Media;
using CYMENEX.XtraEditors.Popup.Helpers;
using CYMENEX.Data.Helpers;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Data.Utils;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors {
    using Restriction = CYMENEX.Data.Filtering.Helpers.ClientCriteriaLazyPatcherBase.Restriction;
    using CYMENEX.Utils.Controls;

    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable {
        static partial class RangeReducer {
            sealed partial class Operator : CriteriaOperator, IRangeOperator {
                /// <summary>
                /// Visitors that implement IMapper&lt;T&gt; receive the range operator itself.
                /// Every other visitor is forwarded to the original criteria, so ordinary visitors
                /// behave as if this wrapper were absent.
                /// </summary>
                public sealed override T Accept<T>(ICriteriaVisitor<T> visitor) {
                    IMapper<T> mapper = visitor as IMapper<T>;
                    return mapper != null ? mapper.Visit(this) : original.Accept(visitor);
                }
                /// <summary>
                /// Builds a new Operator from the same five field values, keeping the bounds, the
                /// original criteria and the form flag.
                /// </summary>
                protected sealed override CriteriaOperator CloneCommon() {
                    return new Operator(property, from, to, original, isRangeFunction);
                }
                /// <summary>
                /// Three shapes can compare equal. A BetweenOperator matches only when
                /// isRangeFunction is false. An InRange function with three operands matches only
                /// when it is true. Another Operator matches when its flag and all three parts
                /// match. For example, Operator(P, 1, 5, false) equals Between(P, 1, 5) but not
                /// InRange(P, 1, 5).
                /// </summary>
                public sealed override bool Equals(object obj) {
                    if(obj == null || !(obj is CriteriaOperator))
                        return false;
                    BetweenOperator between;
                    if(((CriteriaOperator)obj).Is(out between))
                        return !isRangeFunction && object.Equals(property, between.TestExpression) && object.Equals(from, between.BeginExpression) && object.Equals(to, between.EndExpression);
                    FunctionOperator function;
                    if(((CriteriaOperator)obj).Is(out function) && IsRangeFunction(function))
                        return isRangeFunction && object.Equals(property, function.Operands[0]) && object.Equals(from, function.Operands[1]) && object.Equals(to, function.Operands[2]);
                    Operator rangeOperator;
                    return ((CriteriaOperator)obj).Is(out rangeOperator) ? (object.Equals(isRangeFunction, rangeOperator.isRangeFunction) && object.Equals(property, rangeOperator.property) && object.Equals(from, rangeOperator.from) && object.Equals(to, rangeOperator.to)) : false;
                }
                static readonly int HashSeed = HashCodeHelper.StartGeneric(typeof(Operator).Name);
                /// <summary>
                /// Only property, from and to go into the hash, so isRangeFunction and the original
                /// criteria have no effect on it.
                /// </summary>
                public override int GetHashCode() {
                    return HashCodeHelper.FinishGeneric(HashSeed, property, from, to);
                }
                /// <summary>
                /// Accepts only an inclusive pair, "&gt;=" for the lower bound and "&lt;=" for the
                /// upper bound. Strict "&gt;" or "&lt;" bounds are not treated as a range.
                /// </summary>
                internal static bool IsRange(BinaryOperator from, BinaryOperator to) {
                    return from.OperatorType == BinaryOperatorType.GreaterOrEqual && to.OperatorType == BinaryOperatorType.LessOrEqual;
                }
                /// <summary>
                /// Returns false when either operand is a null reference. Otherwise it returns true
                /// when from is not greater than to under the type-invariant comparer. For example,
                /// 3 and 7 give true, 7 and 7 give true, and 7 and 3 give false.
                /// </summary>
                internal static bool IsRange(OperandValue from, OperandValue to) {
                    if(from.ReferenceEqualsNull() || to.ReferenceEqualsNull())
                        return false;
                    return ValueComparer.TypeInvariant.Compare(from.Value, to.Value) <= 0;
                }
                /// <summary>
                /// Requires exactly three operands (property, from, to), so an InRange call with
                /// any other operand count is not treated as a range.
                /// </summary>
                internal static bool IsRangeFunction(FunctionOperator function) {
                    return function.OperatorType == FunctionOperatorType.InRange && function.Operands.Count == 3;
                }
            }
        }
        /// <summary>
        /// Removes only the node that is reference-identical to criteriaToRemove, so a node that is
        /// equal but a distinct instance stays. Every unchanged subtree comes back as the same
        /// instance, which lets a caller tell by reference comparison whether anything was removed.
        /// </summary>
        sealed class RemoveReducer : BaseReducer {
            readonly CriteriaOperator criteriaToRemove;
            public RemoveReducer(CriteriaOperator criteria) {
                this.criteriaToRemove = criteria;
            }
            /// <summary>
            /// An operand that reduces to null is dropped. If that leaves no operands, the group
            /// itself is removed. If it leaves one, that operand replaces the group. Otherwise a
            /// new group of the same type is built. For example, And(A, B, C) without B becomes
            /// And(A, C), and And(A, B) without B becomes just A.
            /// </summary>
            protected override CriteriaOperator Reduce(GroupOperator group) {
                if(object.ReferenceEquals(group, criteriaToRemove))
                    return null;
                bool isEmpty = false, isChanged = false;
                List<CriteriaOperator> newItems = new List<CriteriaOperator>(group.Operands.Count);
                foreach(CriteriaOperator item in group.Operands) {
                    CriteriaOperator res = item.Accept(this);
                    if(object.ReferenceEquals(res, null)) {
                        isChanged = isEmpty = true;
                        continue;
                    }
                    if(!object.ReferenceEquals(res, item))
                        isChanged = true;
                    newItems.Add(res);
                }
                if(isEmpty && newItems.Count == 0)
                    return null;
                if(isEmpty && newItems.Count == 1)
                    return newItems[0];
                if(!isChanged)
                    return group;
                return new GroupOperator(group.OperatorType, newItems);
            }
            /// <summary>
            /// Removing the left operand removes the whole In expression. Items that reduce to null
            /// are dropped from the list.
            /// </summary>
            protected override CriteriaOperator Reduce(InOperator @in) {
                if(object.ReferenceEquals(@in, criteriaToRemove))
                    return null;
                CriteriaOperator left = @in.LeftOperand.Accept(this);
                if(left == null)
                    return null;
                bool isEmpty = false;
                // This starts as true when the left operand changed. Unless it and every item are
                // unchanged and none is removed, a new InOperator is built.
                bool isChanged = !object.ReferenceEquals(left, @in.LeftOperand);
                List<CriteriaOperator> newItems = new List<CriteriaOperator>(@in.Operands.Count);
                foreach(CriteriaOperator item in @in.Operands) {
                    CriteriaOperator res = item.Accept(this);
                    if(res == null) {
                        isChanged = isEmpty = true;
                        continue;
                    }
                    if(!object.ReferenceEquals(res, item))
                        isChanged = true;
                    newItems.Add(res);
                }
                if(isEmpty && newItems.Count == 0)
                    return null;
                if(isEmpty && newItems.Count == 1)
                    return newItems[0];
                if(!isChanged)
                    return @in;
                return new InOperator(left, newItems);
            }
            /// <summary>
            /// Visits the test, the begin and the end in that order. If any of them reduces to
            /// null, the whole Between is removed and the remaining parts are not visited.
            /// </summary>
            protected override CriteriaOperator Reduce(BetweenOperator between) {
                if(object.ReferenceEquals(between, criteriaToRemove))
                    return null;
                CriteriaOperator test = between.TestExpression.Accept(this);
                if(test == null)
                    return null;
                CriteriaOperator begin = between.BeginExpression.Accept(this);
                if(begin == null)
                    return null;
                CriteriaOperator end = between.EndExpression.Accept(this);
                if(end == null)
                    return null;
                if(object.ReferenceEquals(test, between.TestExpression) &&
                    object.ReferenceEquals(begin, between.BeginExpression) &&
                    object.ReferenceEquals(end, between.EndExpression))
                    return between;
                return new BetweenOperator(test, begin, end);
            }
            /// <summary>
            /// If either side reduces to null, the whole comparison is removed. A new node is built
            /// only when a side came back as a different instance.
            /// </summary>
            protected override CriteriaOperator Reduce(BinaryOperator binary) {
                if(object.ReferenceEquals(binary, criteriaToRemove))
                    return null;
                CriteriaOperator left = binary.LeftOperand.Accept(this);
                if(left == null)
                    return null;
                CriteriaOperator right = binary.RightOperand.Accept(this);
                if(right == null)
                    return null;
                if(object.ReferenceEquals(left, binary.LeftOperand) && object.ReferenceEquals(right, binary.RightOperand))
                    return binary;
                return new BinaryOperator(left, right, binary.OperatorType);
            }
            /// <summary>
            /// If the operand is removed, the unary operator goes with it instead of being left
            /// without an operand.
            /// </summary>
            protected override CriteriaOperator Reduce(UnaryOperator unary) {
                if(object.ReferenceEquals(unary, criteriaToRemove))
                    return null;
                CriteriaOperator op = unary.Operand.Accept(this);
                if(op == null)
                    return null;
                if(object.ReferenceEquals(op, unary.Operand))
                    return unary;
                return new UnaryOperator(unary.OperatorType, op);
            }
            /// <summary>
            /// Unlike groups, the function is never removed or collapsed when one of its operands
            /// is dropped. It is rebuilt with the remaining operands. For example, removing B from
            /// a function of (A, B, C) gives the same function type with (A, C).
            /// </summary>
            protected override CriteriaOperator Reduce(FunctionOperator function) {
                if(object.ReferenceEquals(function, criteriaToRemove))
                    return null;
                bool isChanged = false;
                List<CriteriaOperator> newItems = new List<CriteriaOperator>(function.Operands.Count);
                foreach(CriteriaOperator item in function.Operands) {
                    CriteriaOperator res = item.Accept(this);
                    if(res == null) {
                        isChanged = true;
                        continue;
                    }
                    if(!object.ReferenceEquals(res, item))
                        isChanged = true;
                    newItems.Add(res);
                }
                if(!isChanged)
                    return function;
                return new FunctionOperator(function.OperatorType, newItems);
            }
            /// <summary>
            /// If the collection property is removed, the whole aggregate is removed. The
            /// aggregated expression and the condition are visited only when they are present, and
            /// removing either one also removes the aggregate.
            /// </summary>
            protected override CriteriaOperator Reduce(AggregateOperand aggregate) {
                if(object.ReferenceEquals(aggregate, criteriaToRemove))
                    return null;
                CriteriaOperator collectionProperty = aggregate.CollectionProperty.Accept(this);
                if(collectionProperty == null)
                    return null;
                CriteriaOperator aggregatedExpression = null;
                if(aggregate.AggregatedExpression != null) {
                    aggregatedExpression = aggregate.AggregatedExpression.Accept(this);
                    if(aggregatedExpression == null)
                        return null;
                }
                CriteriaOperator condition = null;
                if(aggregate.Condition != null) {
                    condition = aggregate.Condition.Accept(this);
                    if(condition == null)
                        return null;
                }
                if(object.ReferenceEquals(collectionProperty, aggregate.CollectionProperty) &&
                    object.ReferenceEquals(aggregatedExpression, aggregate.AggregatedExpression) &&
                    object.ReferenceEquals(condition, aggregate.Condition))
                    return aggregate;
                // The reduced collection property is cast back to OperandProperty. A reduction
                // that returns any other type throws InvalidCastException here.
                return new AggregateOperand((OperandProperty)collectionProperty, aggregatedExpression, aggregate.AggregateType, condition);
            }
            /// <summary>
            /// These marker-interface operators are handled as leaves: their inner operands are not
            /// visited. A target nested inside one is not found, and only the operator itself can
            /// be removed.
            /// </summary>
            protected override CriteriaOperator Reduce(ISetOperator set) {
                return object.ReferenceEquals(set, criteriaToRemove) ? null : (CriteriaOperator)set;
            }
            protected override CriteriaOperator Reduce(IRangeOperator range) {
                return object.ReferenceEquals(range, criteriaToRemove) ? null : (CriteriaOperator)range;
            }
            protected override CriteriaOperator Reduce(IDateFunctionsOperator dateFunctions) {
                return object.ReferenceEquals(dateFunctions, criteriaToRemove) ? null : (CriteriaOperator)dateFunctions;
            }
            protected override CriteriaOperator Reduce(ICustomFunctionsOperator customFunctions) {
                return object.ReferenceEquals(customFunctions, criteriaToRemove) ? null : (CriteriaOperator)customFunctions;
            }
            protected override CriteriaOperator Reduce(IQuartersOperator quarters) {
                return object.ReferenceEquals(quarters, criteriaToRemove) ? null : (CriteriaOperator)quarters;
            }
            protected override CriteriaOperator Reduce(IStringFunctionsOperator stringFunctions) {
                return object.ReferenceEquals(stringFunctions, criteriaToRemove) ? null : (CriteriaOperator)stringFunctions;
            }
        }
        /// <summary>
        /// Every call to Apply shares a single visitor instance. Apply returns null for a null
        /// input and does not call the visitor in that case.
        /// </summary>
        sealed class UnwrapReducer : CYMENEX.Data.Filtering.Helpers.ClientCriteriaLazyPatcherBase.AggregatesCommonProcessingBase {
            static readonly IClientCriteriaVisitor<CriteriaOperator> Instance = new UnwrapReducer();
            UnwrapReducer() { }
            public static CriteriaOperator Apply(CriteriaOperator value) {
                return object.ReferenceEquals(value, null) ? null : value.Accept(Instance);
            }
        }
        /// <summary>
        /// Places and paints an element's button just after its parent's Border rectangle. The
        /// bounds come from an inner editor button painter.
        /// </summary>
        protected class ButtonElementPainter : FilterElementPainter {
            public static readonly ButtonElementPainter Instance = new ButtonElementPainter();
            protected ButtonElementPainter() { }
            /// <summary>
            /// Copies the element bounds into the inner button info before measuring it. It then
            /// asks the inner painter for the button's minimum size and adds this element's margins
            /// around it.
            /// </summary>
            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
                ButtonElementInfoArgs buttonArgs = e as ButtonElementInfoArgs;
                buttonArgs.Info.Bounds = buttonArgs.Bounds;
                return CalcBoundsByClientRectangle(buttonArgs, new Rectangle(Point.Empty, CalcButtonSize(buttonArgs)));
            }
            /// <summary>
            /// Reads ParentArgs.Border, so the parent composite's CalcChildren must have run first.
            /// For example, a Border of (0, 6, 74, 17) with a 16x16 button gives (74, 6, 16, 16).
            /// With right-to-left layout the rectangle is mirrored within the Border. Content,
            /// Bounds, HitBox and the inner Info bounds all end up with that same rectangle.
            /// </summary>
            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                ButtonElementInfoArgs buttonArgs = e as ButtonElementInfoArgs;
                EditorButtonPainter buttonPainter = buttonArgs.EnsureButtonPainter();
                Size buttonSize = CalcButtonSize(buttonPainter, buttonArgs);
                Rectangle border = buttonArgs.ParentArgs.Border;
                Rectangle buttonBounds;
                buttonBounds = buttonArgs.Content = buttonArgs.Bounds = new Rectangle(border.Right, border.Top, buttonSize.Width, buttonSize.Height);
                if(buttonArgs.RightToLeft)
                    buttonBounds = buttonArgs.Content = buttonArgs.Bounds = UpdateRTL(buttonArgs.Bounds, border);
                buttonBounds = buttonArgs.HitBox = buttonArgs.Info.Bounds = buttonArgs.Content;
                return buttonPainter.CalcObjectBounds(buttonArgs.Info);
            }
            /// <summary>
            /// Skips drawing entirely when ShouldDrawButton returns false, which leaves the space
            /// empty.
            /// </summary>
            public override void DrawObject(ObjectInfoArgs e) {
                ButtonElementInfoArgs buttonArgs = e as ButtonElementInfoArgs;
                if(!ShouldDrawButton(buttonArgs))
                    return;
                buttonArgs.EnsureButtonPainter().DrawObject(buttonArgs.Info);
            }
            /// <summary>
            /// The button is hidden while both the parent and the button are in the Normal state,
            /// and it is also hidden whenever the button is Selected. For example, a parent in a
            /// non-Normal state with the button Normal shows the button.
            /// </summary>
            protected virtual bool ShouldDrawButton(ButtonElementInfoArgs args) {
                if(args.ParentArgs.State == ObjectState.Normal && args.State == ObjectState.Normal)
                    return false;
                return args.State != ObjectState.Selected;
            }
            protected Size CalcButtonSize(ButtonElementInfoArgs args) {
                EditorButtonPainter buttonPainter = args.EnsureButtonPainter();
                return CalcButtonSize(buttonPainter, args);
            }
            /// <summary>
            /// The size is the inner painter's minimum bounds for the button info. This painter's
            /// own margins are not included.
            /// </summary>
            protected Size CalcButtonSize(ObjectPainter buttonPainter, ButtonElementInfoArgs args) {
                return buttonPainter.CalcObjectMinBounds(args.Info).Size;
            }
        }
        /// <summary>
        /// Does not reposition the button. It uses the Content rectangle already set by the layout
        /// for both the hit box and the inner bounds, and it draws in every state with no
        /// visibility check.
        /// </summary>
        protected class MRUButtonElementPainter : ButtonElementPainter {
            public static readonly MRUButtonElementPainter Default = new MRUButtonElementPainter();
            protected MRUButtonElementPainter() { }
            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                ButtonElementInfoArgs buttonArgs = e as ButtonElementInfoArgs;
                EditorButtonPainter buttonPainter = buttonArgs.EnsureButtonPainter();
                buttonArgs.Info.Bounds = buttonArgs.HitBox = buttonArgs.Content;
                return buttonPainter.CalcObjectBounds(buttonArgs.Info);
            }
            public override void DrawObject(ObjectInfoArgs e) {
                ButtonElementInfoArgs buttonArgs = e as ButtonElementInfoArgs;
                buttonArgs.EnsureButtonPainter().DrawObject(buttonArgs.Info);
            }
        }
        /// <summary>
        /// Every instance is built around one shared static ClearButton.
        /// </summary>
        protected class DeleteFilterButtonInfoArgs : EditorButtonObjectInfoArgs {
            static readonly EditorButton button = new ClearButton();
            public DeleteFilterButtonInfoArgs()
                : base(button) {
            }
        }
        protected class DeleteFilterButtonPainter : SkinEditorButtonPainter {
            public DeleteFilterButtonPainter(ISkinProvider provider)
                : base(provider) {
            }
            /// <summary>
            /// Uses the filter-panel button element from the common skin. When that skin has no
            /// such element, it falls back to the editors' clear button element.
            /// </summary>
            protected override SkinElement GetSkinElement(EditorButtonObjectInfoArgs e, ButtonPredefines kind) {
                return CommonSkins.GetSkin(Provider)[CommonSkins.SkinFilterPanelButton] ?? EditorsSkins.GetSkin(Provider)[EditorsSkins.SkinClearButton];
            }
            /// <summary>
            /// Draws only the inner button painter, using the argument object produced by
            /// GetButtonInfoArgs.
            /// </summary>
            protected override void DrawButton(ObjectInfoArgs e) {
                ObjectPainter.DrawObject(e.Cache, ButtonPainter, GetButtonInfoArgs(e));
            }
        }
        /// <summary>
        /// Every instance is built around one shared static MRUButton.
        /// </summary>
        protected class MRUButtonInfoArgs : EditorButtonObjectInfoArgs {
            static readonly EditorButton button = new MRUButton();
            public MRUButtonInfoArgs()
                : base(button) {
            }
        }
        protected class MRUButtonPainter : SkinEditorButtonPainter {
            public MRUButtonPainter(ISkinProvider provider)
                : base(provider) {
            }
            /// <summary>
            /// Prefers the grid skin's filter-panel combo button element. When the grid skin lacks
            /// it, it falls back to the editors' combo button.
            /// </summary>
            protected override SkinElement GetSkinElement(EditorButtonObjectInfoArgs e, ButtonPredefines kind) {
                Skin editorSkins = EditorsSkins.GetSkin(Provider);
                return GridSkins.GetSkin(Provider)[GridSkins.SkinGridFilterPanelComboButton] ?? editorSkins[EditorsSkins.SkinComboButton];
            }
            protected override void DrawButton(ObjectInfoArgs e) {
                ObjectPainter.DrawObject(e.Cache, ButtonPainter, GetButtonInfoArgs(e));
            }
        }
        protected abstract partial class BaseCompositeElementPainter : FilterElementPainter {
            /// <summary>
            /// The border is drawn before the children, so the children paint on top of it.
            /// </summary>
            public override void DrawObject(ObjectInfoArgs e) {
                CompositeElementInfoArgs compArgs = e as CompositeElementInfoArgs;
                DrawBorder(compArgs);
                DrawChildren(compArgs);
            }
            public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
                return CalcChildren(e as CompositeElementInfoArgs);
            }
            /// <summary>
            /// Starts from the skin minimum (at least MinContentSize), adds each child's minimum
            /// width and keeps the largest height. For example, a start of 0x15 with children of
            /// 40x13 and 16x18 gives 56x18 before margins. Each child gets the cache only while it
            /// is measured, and the finally block clears it even if measuring throws.
            /// </summary>
            public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
                CompositeElementInfoArgs compArgs = e as CompositeElementInfoArgs;
                Size minSize = GetMinSize(e, CommonSkins.SkinFilterPanelElement, MinContentSize);
                foreach(FilterElementInfoArgs child in compArgs.Children) {
                    child.Cache = compArgs.Cache;
                    child.RightToLeft = compArgs.RightToLeft;
                    try {
                        Size childMinSize = child.CreatePainter().CalcObjectMinBounds(child).Size;
                        minSize.Width += childMinSize.Width;
                        minSize.Height = Math.Max(childMinSize.Height, minSize.Height);
                    } finally {
                        child.Cache = null;
                    }
                }
                return CalcBoundsByClientRectangle(compArgs, new Rectangle(Point.Empty, minSize));
            }
            /// <summary>
            /// A composite with AlignChildrenWithMargins turned off gets no margin. Every other
            /// element takes its margin from the background skin element, passing DefaultPadding
            /// along.
            /// </summary>
            protected override Padding GetClientMargin(FilterElementInfoArgs args) {
                CompositeElementInfoArgs composite = args as CompositeElementInfoArgs;
                if(composite != null && !composite.AlignChildrenWithMargins)
                    return Padding.Empty;
                return GetAlignChildrenMargin(args);
            }
            protected virtual Padding GetAlignChildrenMargin(FilterElementInfoArgs args) {
                return GetMargin(args, GetBackgroundSkinElementName(), DefaultPadding);
            }
            /// <summary>
            /// The default content height is 15. It feeds MinContentSize, whose width is 0 so that
            /// only the children decide the width.
            /// </summary>
            protected virtual int MinContentHeight {
                get { return 15; }
            }
            protected virtual Padding DefaultPadding {
                get { return new Padding(2, 1, 2, 1); }
            }
            protected virtual Size MinContentSize {
                get { return new Size(0, MinContentHeight); }
            }
            /// <summary>
            /// Places non-button children left to right from the client left edge, each one
            /// vertically centred. A button child is only measured here: its width is recorded,
            /// with the last button winding, and ButtonElementPainter positions it later. With
            /// Bounds (0, 0, 200, 30) and margin (2, 1, 2, 1), the client area is (2, 1, 196, 28).
            /// Children of 40x15 and 30x15 then sit at x = 2 and x = 42, with y = 1 + (28 - 15) / 2
            /// = 7.
            /// </summary>
            protected Rectangle CalcChildren(ObjectInfoArgs e) {
                CompositeElementInfoArgs compArgs = e as CompositeElementInfoArgs;
                Padding clientMargin = GetClientMargin(compArgs);
                Rectangle clientBounds = new Rectangle(
                    compArgs.Bounds.Left + clientMargin.Left,
                    compArgs.Bounds.Top + clientMargin.Top,
                    compArgs.Bounds.Width - clientMargin.Horizontal,
                    compArgs.Bounds.Height - clientMargin.Vertical
                    );
                int left = clientBounds.X;
                int buttonWidth = 0;
                int width = 0;
                int height = GetMinSize(e, CommonSkins.SkinFilterPanelElement, MinContentSize).Height;
                foreach(FilterElementInfoArgs child in compArgs.Children) {
                    child.Cache = compArgs.Cache;
                    child.RightToLeft = compArgs.RightToLeft;
                    try {
                        ObjectPainter childPainter = child.CreatePainter();
                        Size childSize = childPainter.CalcObjectMinBounds(child).Size;
                        if(child is ButtonElementInfoArgs)
                            buttonWidth = childSize.Width;
                        else {
                            child.Bounds = new Rectangle(left, clientBounds.Top + (clientBounds.Height - childSize.Height) / 2, childSize.Width, childSize.Height);
                            left += childSize.Width;
                            width += childSize.Width;
                        }
                        // Non-button children are mirrored within the client area. The composite's
                        // own rectangles are mirrored later against the full Bounds.
                        if(compArgs.RightToLeft)
                            child.Bounds = UpdateRTL(child.Bounds, clientBounds);
                        height = Math.Max(childSize.Height, height);
                    } finally {
                        child.Cache = null;
                    }
                }
                // Continuing the example with a 16-wide button and a height of 15, the combined
                // rectangle is (2, 7, 86, 15), covering the content plus the button.
                Rectangle buttonBounds = new Rectangle(
                    clientBounds.Left,
                    clientBounds.Top + (clientBounds.Height - height) / 2,
                    width + buttonWidth,
                    height
                    );
                // Content covers only the non-button children, here (2, 7, 70, 15).
                compArgs.Content = new Rectangle(
                    clientBounds.Left,
                    clientBounds.Top + (clientBounds.Height - height) / 2,
                    width,
                    height
                    );
                // Border is Content grown by the margin on each side, here (0, 6, 74, 17). Its
                // right edge, 74, is where the button is placed.
                compArgs.Border = new Rectangle(
                    compArgs.Content.Left - clientMargin.Left,
                    compArgs.Content.Top - clientMargin.Top,
                    compArgs.Content.Width + clientMargin.Horizontal,
                    compArgs.Content.Height + clientMargin.Vertical);
                // The hit box runs from the client left edge across the content, the left margin
                // and the button, here (2, 7, 88, 15), so the button area also counts as part of
                // the element.
                compArgs.HitBox = new Rectangle(
                    clientBounds.Left,
                    compArgs.Content.Top,
                    width + clientMargin.Left + buttonWidth,
                    height
                    );
                if(compArgs.RightToLeft) {
                    buttonBounds = UpdateRTL(buttonBounds, compArgs.Bounds);
                    compArgs.Content = UpdateRTL(compArgs.Content, compArgs.Bounds);
                    compArgs.Border = UpdateRTL(compArgs.Border, compArgs.Bounds);
                    compArgs.HitBox = UpdateRTL(compArgs.HitBox, compArgs.Bounds);
                }
                // Returns the combined content-plus-button rectangle, expanded by this element's
                // margins.
                return CalcBoundsByClientRectangle(compArgs, buttonBounds);
            }
        }
    }
}
