/*
 * Builds the visual element tree that the filter panel uses to show criteria: binary and group
 * operator tokens, function calls, groups, In lists, names and properties. Leaf elements hold the
 * text or image to show and hand back a shared static painter from CreatePainter. Composite
 * elements list their parts in display order through Children, adding space, comma and operator
 * separators, and they flatten nested aggregate and values elements. Operator and function text
 * comes from an ILocalaizableCriteriaToStringProcessorOpNamesSource, and property text comes from
 * IDisplayNamesSource, both taken from the service provider passed to constructors. GetOrigin
 * reports the property a subtree refers to. A group whose operands all share one origin trims the
 * margins between them.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors
{
    public partial class FilterPanel : IFilterCriteriaBindingAware, INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IDisposable
    {
        protected partial class BinaryElementInfoArgs : CompositeElementInfoArgs
        {
            /// <summary>
            /// The origin is taken from the left operand, so a comparison counts as referring to
            /// the property on its left side. With no left operand there is no origin, and null is
            /// returned.
            /// </summary>
            protected internal override string GetOrigin()
            {
                if (left == null)
                {
                    return null;
                }
                return left.GetOrigin();
            }
        }
        protected class BinaryOperatorTypeElementInfoArgs : FilterElementInfoArgs
        {
            private readonly BinaryOperatorType operatorType;
            /// <summary>
            /// Resolved once in the constructor. Operator reads text through it each time it is
            /// asked.
            /// </summary>
            private readonly ILocalaizableCriteriaToStringProcessorOpNamesSource namesSource;
            /// <summary>
            /// Stays null until the ImageOptions getter first runs. After that the same instance is
            /// returned for every later call.
            /// </summary>
            private ImageOptions imageOptions;
            public BinaryOperatorTypeElementInfoArgs(IServiceProvider serviceProvider, BinaryOperator binary) : base(serviceProvider)
            {
                operatorType = binary.OperatorType;
                namesSource = GetService<ILocalaizableCriteriaToStringProcessorOpNamesSource>(serviceProvider);
            }
            public BinaryOperatorTypeElementInfoArgs(IServiceProvider serviceProvider, BinaryOperatorType binaryOperatorType) : base(serviceProvider)
            {
                operatorType = binaryOperatorType;
                namesSource = GetService<ILocalaizableCriteriaToStringProcessorOpNamesSource>(serviceProvider);
            }
            public string Operator
            {
                // Not cached, so the text reflects whatever the names source returns at the moment
                // of painting.
                get { return namesSource.GetString(operatorType); }
            }
            public override bool IsInteractive
            {
                get { return true; }
            }
            public bool IsComparison
            {
                get
                {
                    // True only for Equal, NotEqual, Greater, Less, LessOrEqual and
                    // GreaterOrEqual. Any other operator type, such as Like, gives false.
                    return operatorType == BinaryOperatorType.Equal || operatorType == BinaryOperatorType.NotEqual
                        || operatorType == BinaryOperatorType.Greater || operatorType == BinaryOperatorType.Less
                        || operatorType == BinaryOperatorType.LessOrEqual || operatorType == BinaryOperatorType.GreaterOrEqual;
                }
            }
            public int GlyphIndex
            {
                // Right-to-left layouts use a separate index mapping. For example, Greater gives 3
                // under RightToLeft and its own enum value otherwise.
                get { return RightToLeft ? BinaryOperatorTypeElementPainter.GetGlyphIndexRTL(operatorType) : BinaryOperatorTypeElementPainter.GetGlyphIndex(operatorType); }
            }
            public ImageOptions ImageOptions
            {
                get
                {
                    if (imageOptions == null)
                    {
                        // The 16 by 16 SVG is looked up by the clause name that GetClauseType
                        // produces for this operator.
                        imageOptions = new ImageOptions
                        {
                            SvgImageSize = new System.Drawing.Size(16, 16),
                            SvgImage = FilterControl.GetClauseSvgImageByType(BinaryOperatorTypeElementPainter.GetClauseType(operatorType))
                        };
                    }
                    return imageOptions;
                }
            }
            protected virtual bool UseGlyphsForBinaryOperatorType
            {
                // Compact display forces glyph-style rendering even when
                // UseGlyphsForBinaryOperatorType is off.
                get { return DisplayOptions.UseGlyphsForBinaryOperatorType || DisplayOptions.Compact; }
            }

            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter()
            {
                // The painter is chosen in a fixed order: the glyph painter if a glyph exists at
                // GlyphIndex, then the image painter if an image resolved, and otherwise text.
                // When glyphs are not requested, text is always used.
                if (UseGlyphsForBinaryOperatorType)
                {
                    if (BinaryOperatorTypeElementPainter.HasGlyph(this))
                    {
                        return BinaryOperatorTypeElementPainter.Glyph;
                    }
                    if (ImageOptions.HasImage)
                    {
                        return BinaryOperatorTypeElementPainter.Image;
                    }
                }
                return BinaryOperatorTypeElementPainter.Text;
            }
        }
        protected class BinaryOperatorTypeElementPainter
        {
            /// <summary>
            /// These painters are shared static instances, so they keep no per-element state and
            /// read everything from the element passed in.
            /// </summary>
            public static readonly FilterElementPainter Glyph = new GlyphPainter();
            public static readonly FilterElementPainter Image = new ImagePainter();
            public static readonly FilterElementPainter Text = new TextPainter();
            protected class GlyphPainter : GlyphElementPainter
            {
                public GlyphPainter() : base(6)
                {
                }

                protected override int GetGlyphIndex(FilterElementInfoArgs args)
                {
                    // The index, including its right-to-left variant, is decided by the element,
                    // so this painter never checks direction itself.
                    return ((BinaryOperatorTypeElementInfoArgs)args).GlyphIndex;
                }

                protected override string GetBackgroundSkinElementName()
                {
                    return CommonSkins.SkinFilterPanelComparisonGlyph;
                }
            }
            public static bool HasGlyph(BinaryOperatorTypeElementInfoArgs args)
            {
                // CreatePainter calls this before choosing the glyph painter, so an operator
                // without a glyph falls through to the image or text painter.
                return ((GlyphElementPainter)Glyph).HasGlyph(args, args.GlyphIndex);
            }
            protected class ImagePainter : ImageElementPainter
            {
                protected override ImageOptions GetImageOptions(FilterElementInfoArgs args)
                {
                    return ((BinaryOperatorTypeElementInfoArgs)args).ImageOptions;
                }

                protected override string GetBackgroundSkinElementName()
                {
                    return CommonSkins.SkinFilterPanelComparisonGlyph;
                }
            }
            protected class TextPainter : TextElementPainter
            {
                protected override string GetText(FilterElementInfoArgs args)
                {
                    // Single spaces on both sides keep the operator word visually apart from the
                    // operands next to it.
                    return " " + ((BinaryOperatorTypeElementInfoArgs)args).Operator + " ";
                }

                public override void DrawObject(ObjectInfoArgs e)
                {
                    BinaryOperatorTypeElementInfoArgs args = e as BinaryOperatorTypeElementInfoArgs;
                    // Foreground colour and font come from the same skin element as the glyph
                    // background, with a separate colour for the hot state. They are applied
                    // before the base class draws the text.
                    ApplyForeColorAndFont(args, CommonSkins.SkinFilterPanelComparisonGlyph, NameColor, NameColorHot);
                    base.DrawObject(e);
                }
            }
            public static int GetGlyphIndex(BinaryOperatorType type)
            {
                // Only LessOrEqual (5) and GreaterOrEqual (4) are remapped. Every other type is
                // cast to its numeric enum value.
                switch (type)
                {
                    case BinaryOperatorType.LessOrEqual:
                        return 5;
                    case BinaryOperatorType.GreaterOrEqual:
                        return 4;
                    default:
                        return (int)type;
                }
            }
            public static int GetGlyphIndexRTL(BinaryOperatorType type)
            {
                // Only Greater (3) and Less (2) differ here. Every other type is cast to its
                // numeric enum value, as in the left-to-right mapping.
                switch (type)
                {
                    case BinaryOperatorType.Greater:
                        return 3;
                    case BinaryOperatorType.Less:
                        return 2;
                    default:
                        return (int)type;
                }
            }
            public static string GetClauseType(BinaryOperatorType type)
            {
                // The returned name picks the clause SVG for ImageOptions. Types outside the six
                // comparisons get string.Empty.
                switch (type)
                {
                    case BinaryOperatorType.Equal:
                        return "Equals";
                    case BinaryOperatorType.NotEqual:
                        return "DoesNotEqual";
                    case BinaryOperatorType.Greater:
                        return "Greater";
                    case BinaryOperatorType.Less:
                        return "Less";
                    case BinaryOperatorType.LessOrEqual:
                        return "LessOrEqual";
                    case BinaryOperatorType.GreaterOrEqual:
                        return "GreaterOrEqual";
                    default:
                        return string.Empty;
                }
            }
        }
        protected class FunctionElementInfoArgs : CompositeElementInfoArgs
        {
            private readonly FilterElementInfoArgs property;
            private readonly FilterElementInfoArgs propertySpace;
            private readonly FilterElementInfoArgs name;
            private readonly FilterElementInfoArgs valuesSpace;
            private readonly FilterElementInfoArgs values;
            private readonly FilterElementInfoArgs deleteButton;
            /// <summary>
            /// Set when the function is shown as a value rather than as a removable condition. It
            /// blocks the delete button and affects AlignChildrenWithMargins.
            /// </summary>
            private readonly bool isValueLikeFunction;
            public FunctionElementInfoArgs(IServiceProvider serviceProvider, FunctionOperator function, FilterElementInfoArgs[] operands) : base(serviceProvider, function)
            {
                // This is the starting guess. The custom-function branch recomputes it from the
                // values that remain after the name and property operands are skipped.
                bool emptyValues = operands.Length == 0;
                FilterElementInfoArgs[] functionValues = null;
                // For custom functions a property is only looked for at operands[1], and values
                // start right after whatever precedes them. Example: with operands [a, Prop, v],
                // property is Prop and the values are [v]; with operands [a, v1, v2] where v1 is
                // not a property, the values are [v1, v2].
                if (function.OperatorType == FunctionOperatorType.Custom)
                {
                    property = operands.Length > 1 ? operands[1] as PropertyElementInfoArgs : null;
                    if (property != null)
                    {
                        propertySpace = new SpaceElementInfoArgs();
                    }
                    // A custom function that is binary-compatible with Like shows the Like
                    // operator's localized name instead of its own display name.
                    if (LikeCustomFunction.IsBinaryCompatibleLikeFunction(function))
                    {
                        name = new NameElementInfoArgs(serviceProvider, x => x.GetString(BinaryOperatorType.Like));
                    }
                    else
                    {
                        // The name is resolved here, outside the lambda, so the closure captures a
                        // string rather than the function operator.
                        string functionName = FilterControl.GetCustomFunctionName(function);
                        name = new NameElementInfoArgs(serviceProvider, x => FilterControl.GetCustomFunctionDisplayName(functionName));
                    }
                    functionValues = GetFunctionValues(operands, property != null ? 2 : 1, out isValueLikeFunction);
                    emptyValues = functionValues == null || functionValues.Length == 0;
                }
                else
                {
                    if (!emptyValues)
                    {
                        // Operand 0 counts as the subject if it is a plain property or an
                        // aggregate. Anything else leaves property null and stays in the values.
                        FilterElementInfoArgs args = operands[0] as PropertyElementInfoArgs;
                        if (args == null)
                            args = operands[0] as AggregateElementInfoArgs;
                        property = args;
                    }
                    if (property != null)
                    {
                        propertySpace = new SpaceElementInfoArgs();
                    }
                    if (!emptyValues)
                    {
                        functionValues = GetFunctionValues(operands, property != null ? 1 : 0, out isValueLikeFunction);
                        // A two-argument IsNull is shown as "left ?? right". It is marked
                        // value-like, so no delete button is added. The "??" name survives because
                        // the null-coalescing assignment below only runs when name is still null.
                        if (function.OperatorType == FunctionOperatorType.IsNull && functionValues.Length != 0)
                        {
                            isValueLikeFunction = true;
                            name = new SeparatorNameElementInfoArgs(serviceProvider, x => "??");
                        }
                    }
                    name = name ?? new NameElementInfoArgs(serviceProvider, x => x.GetString(function.OperatorType));
                }
                // The values element and its leading space exist only when at least one operand
                // remains after the property is split off.
                if (functionValues != null && functionValues.Length != 0)
                {
                    values = ValuesElementInfoArgs.Create(serviceProvider, functionValues);
                    valuesSpace = new SpaceElementInfoArgs();
                }
                // A delete button appears only for a function that has operands and is not
                // value-like. Parameterless functions and value-like ones cannot be removed on
                // their own.
                if (!emptyValues && !isValueLikeFunction)
                {
                    deleteButton = new DeleteButtonElementInfoArgs(this);
                }
            }
            /// <summary>
            /// The string-function form always has a property, a values element and a delete
            /// button. The operator argument is cast through object to CriteriaOperator for the
            /// base constructor.
            /// </summary>
            public FunctionElementInfoArgs(IServiceProvider serviceProvider, IStringFunctionsOperator functions, PropertyElementInfoArgs property, ValuesElementInfoArgs values) : base(serviceProvider, (CriteriaOperator)(object)functions)
            {
                this.property = property;
                propertySpace = new SpaceElementInfoArgs();
                name = new NameElementInfoArgs(serviceProvider, x => x.GetString(functions.Type));
                this.values = values;
                valuesSpace = new SpaceElementInfoArgs();
                deleteButton = new DeleteButtonElementInfoArgs(this);
            }
            public sealed override IEnumerable<FilterElementInfoArgs> Children
            {
                get
                {
                    // Compact mode hides a plain property but never an aggregate. An aggregate is
                    // emitted after the name, so it stays visible in both modes.
                    if (property is PropertyElementInfoArgs && !this.IsCompact)
                    {
                        yield return property;
                        yield return propertySpace;
                    }
                    yield return name;
                    if (property is AggregateElementInfoArgs)
                    {
                        yield return propertySpace;
                        // Flatten expands a nested aggregate into its own children, so they take
                        // part directly in this element's layout.
                        foreach (FilterElementInfoArgs item in CompositeElementInfoArgs.Flatten<AggregateElementInfoArgs>(property))
                        {
                            yield return item;
                        }
                    }
                    if (values != null)
                    {
                        yield return valuesSpace;
                        // The values are flattened too. For example, a values element holding two
                        // constants yields those items here instead of one composite child.
                        foreach (FilterElementInfoArgs item in CompositeElementInfoArgs.Flatten<AggregateElementInfoArgs>(values))
                        {
                            yield return item;
                        }
                    }
                    if (deleteButton != null)
                    {
                        yield return deleteButton;
                    }
                }
            }
            protected internal override bool AlignChildrenWithMargins
            {
                // Margins are aligned when there is a subject property, or when there are values
                // and the function is not shown as a value.
                get { return property != null || (values != null && !isValueLikeFunction); }
            }
            protected internal override string GetOrigin()
            {
                // The origin comes from the property, and it is null when the function has no
                // subject. This lets groups compare function conditions by the property they test.
                if (property == null)
                {
                    return null;
                }
                return property.GetOrigin();
            }
            static FilterElementInfoArgs[] GetFunctionValues(FilterElementInfoArgs[] operands, int valuesOffset, out bool isValueLikeFunction)
            {
                // Copies the operands from valuesOffset onward. Example: 3 operands with an offset
                // of 1 produce a 2-element array holding operands[1] and operands[2].
                FilterElementInfoArgs[] values = new FilterElementInfoArgs[operands.Length - valuesOffset];
                Array.Copy(operands, valuesOffset, values, 0, values.Length);
                // Only the first value is inspected. When that value is a bare function, the
                // copied array is also changed in place.
                isValueLikeFunction = values.Length != 0 && EnsureValueLikeFunction(operands[valuesOffset], values);
                return values;
            }
            static bool EnsureValueLikeFunction(FilterElementInfoArgs candidate, FilterElementInfoArgs[] values)
            {
                FunctionElementInfoArgs function = candidate as FunctionElementInfoArgs;
                // A nested function with neither a property nor values, such as a parameterless
                // function, is reduced to its name element. The outer function is then treated as
                // a value.
                if (function != null && function.property == null && function.values == null)
                {
                    values[0] = function.name;
                    return true;
                }
                return false;
            }
        }
        protected class GroupElementInfoArgs : CompositeElementInfoArgs
        {
            private readonly FilterElementInfoArgs[] operands;
            /// <summary>
            /// Computed only when there are at least two operands. A single-operand group keeps the
            /// default of false.
            /// </summary>
            private readonly bool groupBorderVisible;
            public GroupElementInfoArgs(IServiceProvider serviceProvider, GroupOperator group, FilterElementInfoArgs[] operands, GroupOperator parentGroup)
            {
                if (operands.Length > 1)
                {
                    groupBorderVisible = CalcGroupBorderVisible(group, parentGroup);
                    // Operators are placed between operands. Example: 3 operands give 5 slots:
                    // op0, And, op1, And, op2.
                    this.operands = new FilterElementInfoArgs[operands.Length * 2 - 1];
                    string origin = operands[0].GetOrigin();
                    for (int i = 0, j = 0; i < this.operands.Length; ++i)
                    {
                        if (i % 2 == 0)
                        {
                            // Once any operand's origin differs, origin becomes null. It then
                            // stays null, unless a later operand also has a null origin.
                            origin = string.Equals(operands[j].GetOrigin(), origin) ? origin : null;
                            this.operands[i] = operands[j++];
                        }
                        else
                        {
                            // Each operator token gets the operand just before it, so it can tell
                            // whether that operand is a nested group and allow for that group's
                            // border.
                            this.operands[i] = new GroupOperatorTypeElementInfoArgs(serviceProvider, group, this.operands[i - 1]);
                        }
                    }
                    if (origin != null)
                    {
                        // When every operand refers to the same origin, the inner margins are
                        // trimmed: the first operand loses its right margin, middle operands lose
                        // both, and the last loses its left. The conditions then sit close
                        // together, as in Price > 5 And Price < 10.
                        operands[0].TrimMargins(FilterElementInfoArgs.Margins.Right);
                        for (int i = 1; i < operands.Length - 1; ++i)
                        {
                            operands[i].TrimMargins(FilterElementInfoArgs.Margins.Left | FilterElementInfoArgs.Margins.Right);
                        }
                        operands[operands.Length - 1].TrimMargins(FilterElementInfoArgs.Margins.Left);
                    }
                }
                else
                {
                    // With zero or one operand, no operator tokens are added and the array is used
                    // as given.
                    this.operands = operands;
                }
            }
            protected virtual bool CalcGroupBorderVisible(GroupOperator group, GroupOperator parentGroup)
            {
                // A border is never shown for a top-level group or when the parent holds only this
                // group. Otherwise it is shown only when the operator types differ. Example: an
                // And group inside an Or group gets a border.
                if (parentGroup.ReferenceEqualsNull() || parentGroup.Operands.Count == 1)
                {
                    return false;
                }
                return parentGroup.OperatorType != group.OperatorType;
            }
            public sealed override IEnumerable<FilterElementInfoArgs> Children
            {
                get { return operands; }
            }
            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter()
            {
                return GroupElementPainter.Instance;
            }
            protected internal override string GetOrigin()
            {
                // Returns null for an empty group. Otherwise it returns the origin of the first
                // element, provided every odd-position element reports that same origin; any
                // mismatch gives null.
                if (operands.Length == 0)
                {
                    return null;
                }
                string origin = operands[0].GetOrigin();
                for (int i = 0; i < operands.Length; ++i)
                {
                    if (i % 2 == 1 && !string.Equals(operands[i].GetOrigin(), origin))
                    {
                        return null;
                    }
                }
                return origin;
            }
            protected internal override bool Stateless
            {
                get { return true; }
            }
            protected internal override bool AlignChildrenWithMargins
            {
                get
                {
                    return groupBorderVisible;
                }
            }
        }
        protected class GroupOperatorTypeElementInfoArgs : FilterElementInfoArgs
        {
            private readonly GroupOperatorType operatorType;
            private readonly ILocalaizableCriteriaToStringProcessorOpNamesSource namesSource;
            private ImageOptions imageOptions;

            public GroupOperatorTypeElementInfoArgs(IServiceProvider serviceProvider, GroupOperator group, FilterElementInfoArgs prevArgs) : base(serviceProvider)
            {
                operatorType = group.OperatorType;
                namesSource = GetService<ILocalaizableCriteriaToStringProcessorOpNamesSource>(serviceProvider);
                this.Group = prevArgs as GroupElementInfoArgs;
                // Only an operator that follows a nested group with a visible border needs extra
                // room. TextPainter.GetClientMargin reads this flag.
                this.TakeVisibleGroupMarginsIntoAccount = this.Group != null && this.Group.AlignChildrenWithMargins;
            }
            public string Operator
            {
                get { return namesSource.GetString(operatorType); }
            }
            public ImageOptions ImageOptions
            {
                get
                {
                    if (imageOptions == null)
                    {
                        imageOptions = new ImageOptions
                        {
                            SvgImageSize = new System.Drawing.Size(16, 16),
                            SvgImage = FilterControl.GetGroupSvgImageByType(GroupOperatorTypeElementPainter.GetClauseType(operatorType))
                        };
                    }
                    return imageOptions;
                }
            }
            protected virtual bool UseGlyphsForGroupOperatorType
            {
                // As with binary operators, Compact forces the image style regardless of the group
                // option.
                get { return DisplayOptions.UseGlyphsForGroupOperatorType || DisplayOptions.Compact; }
            }
            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter()
            {
                // Unlike binary operators, there is no glyph check here. Glyph mode always goes
                // straight to the image painter.
                if (UseGlyphsForGroupOperatorType)
                {
                    return GroupOperatorTypeElementPainter.Image;
                }
                return GroupOperatorTypeElementPainter.Text;
            }
            public bool TakeVisibleGroupMarginsIntoAccount { get; private set; }
            public GroupElementInfoArgs Group { get; private set; }
        }
        protected class GroupOperatorTypeElementPainter
        {
            public static readonly FilterElementPainter Image = new ImagePainter();
            public static readonly FilterElementPainter Text = new TextPainter();
            protected class ImagePainter : ImageElementPainter
            {
                protected override ImageOptions GetImageOptions(FilterElementInfoArgs args)
                {
                    return ((GroupOperatorTypeElementInfoArgs)args).ImageOptions;
                }
            }
            protected class TextPainter : TextElementPainter
            {
                protected override string GetText(FilterElementInfoArgs args)
                {
                    return ((GroupOperatorTypeElementInfoArgs)args).Operator;
                }
                protected override string GetBackgroundSkinElementName()
                {
                    return CommonSkins.SkinFilterPanelGlyph;
                }
                protected override Padding GetClientMargin(FilterElementInfoArgs args)
                {
                    GroupOperatorTypeElementInfoArgs operatorArgs = args as GroupOperatorTypeElementInfoArgs;
                    // The skin margin is used, falling back to 3 pixels left and right when the
                    // skin supplies none.
                    Padding padding = GetMargin(operatorArgs, GetBackgroundSkinElementName(), new Padding(3, 0, 3, 0));
                    if (operatorArgs.TakeVisibleGroupMarginsIntoAccount)
                    {
                        // The width is the minimum bounds of the preceding group, measured with
                        // the default delete button. It goes on the left in left-to-right layouts
                        // and on the right in right-to-left ones, so the operator text clears the
                        // group's border area.
                        int width = CalcElementMinBounds(operatorArgs.Group, DeleteButtonElementInfoArgs.Default).Width;
                        if (!args.RightToLeft)
                        {
                            padding.Left += width;
                        }
                        else
                        {
                            padding.Right += width;
                        }
                    }
                    return padding;
                }
                public override void DrawObject(ObjectInfoArgs e)
                {
                    GroupOperatorTypeElementInfoArgs args = e as GroupOperatorTypeElementInfoArgs;
                    // The text is drawn directly into the content rectangle instead of through the
                    // base DrawObject, using only the normal name colour with no hot variant.
                    ApplyForeColorAndFont(args, GetBackgroundSkinElementName(), NameColor);
                    args.Appearance.DrawString(e.Cache, GetText(args), args.Content);
                }
            }

            public static string GetClauseType(GroupOperatorType type)
            {
                // Any operator type other than And maps to "Or".
                if (type != GroupOperatorType.And)
                {
                    return "Or";
                }
                return "And";
            }
        }
        protected class InElementInfoArgs : CompositeElementInfoArgs
        {
            private readonly FilterElementInfoArgs property;
            private readonly FilterElementInfoArgs name;
            private readonly FilterElementInfoArgs values;
            private readonly FilterElementInfoArgs deleteButton;
            public InElementInfoArgs(IServiceProvider serviceProvider, InOperator @in, FilterElementInfoArgs property, FilterElementInfoArgs[] values) : base(serviceProvider, @in)
            {
                this.property = property;
                // The localized "in" word is shown as a separator element between the property and
                // the value list.
                name = new SeparatorNameElementInfoArgs(serviceProvider, x => x.GetInString());
                this.values = ValuesElementInfoArgs.Create(serviceProvider, values);
                deleteButton = new DeleteButtonElementInfoArgs(this);
            }
            protected sealed override bool IsCompact
            {
                // Compact mode applies only when the subject is not an aggregate. An aggregate
                // subject always keeps the full layout.
                get { return base.IsCompact && !(property is AggregateElementInfoArgs); }
            }
            public sealed override IEnumerable<FilterElementInfoArgs> Children
            {
                get
                {
                    // Compact mode drops the property and the "in" word and shows just the values
                    // and the delete button.
                    if (!IsCompact)
                    {
                        foreach (FilterElementInfoArgs item in CompositeElementInfoArgs.Flatten<AggregateElementInfoArgs>(property))
                        {
                            yield return item;
                        }
                        yield return name;
                    }
                    yield return values;
                    yield return deleteButton;
                }
            }
            protected internal override string GetOrigin()
            {
                // The origin is taken straight from the property, so groups compare In conditions
                // by their subject.
                return property.GetOrigin();
            }
        }
        protected class NameElementInfoArgs : FilterElementInfoArgs
        {
            private readonly ILocalaizableCriteriaToStringProcessorOpNamesSource namesSource;
            /// <summary>
            /// The delegate is run on every Name read, so the displayed text follows the names
            /// source at painting time rather than at construction.
            /// </summary>
            private readonly Func<ILocalaizableCriteriaToStringProcessorOpNamesSource, string> getName;
            public NameElementInfoArgs(IServiceProvider serviceProvider, Func<ILocalaizableCriteriaToStringProcessorOpNamesSource, string> getName) : base(serviceProvider)
            {
                namesSource = GetService<ILocalaizableCriteriaToStringProcessorOpNamesSource>(serviceProvider);
                this.getName = getName;
            }
            public string Name
            {
                get { return getName(namesSource); }
            }
            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter()
            {
                return NameElementPainter.Instance;
            }
        }
        protected class NameElementPainter : TextElementPainter
        {
            public static readonly NameElementPainter Instance = new NameElementPainter();
            private NameElementPainter()
            {
            }
            protected override string GetText(FilterElementInfoArgs args)
            {
                return ((NameElementInfoArgs)args).Name;
            }
            protected sealed override bool ShouldDrawBackground
            {
                get { return true; }
            }
            protected override string GetBackgroundSkinElementName()
            {
                return CommonSkins.SkinFilterPanelName;
            }
            public override void DrawObject(ObjectInfoArgs e)
            {
                // The property colour is not used here; name text is drawn with NameColor over the
                // name skin background.
                ApplyForeColorAndFont((NameElementInfoArgs)e, NameColor);
                base.DrawObject(e);
            }
        }
        protected class NamesElementInfoArgs : CompositeElementInfoArgs
        {
            private readonly FilterElementInfoArgs[] namesAndSeparators;
            public NamesElementInfoArgs(IServiceProvider serviceProvider, ICollection<FunctionOperatorType> functions)
            {
                // The slots interleave names and commas. Example: 3 functions give 5 slots, name,
                // comma, name, comma, name. An empty collection makes the length -1, and the array
                // allocation throws.
                namesAndSeparators = new FilterElementInfoArgs[functions.Count * 2 - 1];
                FillNamesAndSeparators(serviceProvider, functions, (x, type) => x.GetString(type));
            }
            public NamesElementInfoArgs(IServiceProvider serviceProvider, ICollection<string> functions)
            {
                namesAndSeparators = new FilterElementInfoArgs[functions.Count * 2 - 1];
                FillNamesAndSeparators(serviceProvider, functions, (x, type) => type);
            }
            private void FillNamesAndSeparators<T>(IServiceProvider serviceProvider, ICollection<T> functions, Func<ILocalaizableCriteriaToStringProcessorOpNamesSource, T, string> getName)
            {
                using (IEnumerator<T> enumerator = functions.GetEnumerator())
                {
                    for (int i = 0; i < namesAndSeparators.Length; ++i)
                    {
                        if (i % 2 == 0)
                        {
                            // If the enumerator yields fewer items than Count reported, the
                            // missing name throws InvalidOperationException.
                            if (enumerator.MoveNext())
                            {
                                // A fresh local is captured on each pass, so each name lambda
                                // keeps its own item instead of sharing the last one.
                                T type = enumerator.Current;
                                namesAndSeparators[i] = new NameElementInfoArgs(serviceProvider, x => getName(x, type));
                            }
                            else
                            {
                                throw new InvalidOperationException();
                            }
                        }
                        else
                        {
                            namesAndSeparators[i] = new CommaElementInfoArgs();
                        }
                    }
                }
            }
            public sealed override IEnumerable<FilterElementInfoArgs> Children
            {
                get { return namesAndSeparators; }
            }
            protected internal override bool AlignChildrenWithMargins
            {
                // Names and commas are never aligned with margins, so the list stays packed as one
                // run of text.
                get { return false; }
            }
        }
        protected class PropertyElementInfoArgs : FilterElementInfoArgs
        {
            private readonly string propertyName;
            public PropertyElementInfoArgs(IServiceProvider serviceProvider, OperandProperty property, string fullPath = null) : base(serviceProvider)
            {
                var namesSource = GetService<IDisplayNamesSource>(serviceProvider);
                // The display name is resolved once here from the operand and the optional full
                // path. Later changes to the names source are not reflected.
                propertyName = namesSource.GetName(property, fullPath);
            }
            public string Property
            {
                get { return propertyName; }
            }
            protected internal override string GetOrigin()
            {
                // The displayed name doubles as the origin. Two conditions therefore count as the
                // same subject exactly when their display names match.
                return propertyName;
            }
            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter()
            {
                return PropertyElementPainter.Instance;
            }
        }
        protected class PropertyElementPainter : TextElementPainter
        {
            public static readonly PropertyElementPainter Instance = new PropertyElementPainter();
            private PropertyElementPainter()
            {
            }
            protected override string GetText(FilterElementInfoArgs args)
            {
                return ((PropertyElementInfoArgs)args).Property;
            }
            protected sealed override bool ShouldDrawBackground
            {
                get { return true; }
            }
            protected override string GetBackgroundSkinElementName()
            {
                return CommonSkins.SkinFilterPanelProperty;
            }
            public override void DrawObject(ObjectInfoArgs e)
            {
                // Property text uses PropertyColor over the property skin background.
                ApplyForeColorAndFont((PropertyElementInfoArgs)e, PropertyColor);
                base.DrawObject(e);
            }
        }
        protected class SeparatorElementInfoArgs : FilterElementInfoArgs
        {
            public SeparatorElementInfoArgs(string separator)
            {
                Separator = separator;
            }
            public string Separator { get; private set; }
            public override CYMENEX.Utils.Drawing.ObjectPainter CreatePainter()
            {
                // Every separator, including spaces and the "??" name, shares the word-separator
                // painter.
                return SeparatorElementPainter.Word;
            }
        }
        protected partial class SpaceElementInfoArgs : SeparatorElementInfoArgs
        {
            /// <summary>
            /// Defaults to a single space character. The function, In and group layouts rely on it
            /// to put gaps between parts.
            /// </summary>
            public SpaceElementInfoArgs(string space = " ") : base(space)
            {
            }
        }
    }
}
