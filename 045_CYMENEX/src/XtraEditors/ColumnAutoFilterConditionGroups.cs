/*
 * Fixed sets of auto-filter conditions offered for different kinds of column, ranging from every
 * condition down to plain equality. Several names share one array: LOOKUP is the SIMPLE instance
 * and NUMERIC, DATE and TIME are all the COMPARABLE instance, so writing into any of them changes
 * the others.
 */
using System;
using System.Linq;

namespace CYMENEX.XtraEditors
{
    internal sealed class ColumnAutoFilterConditionGroups
    {
        static internal readonly ColumnAutoFilterCondition[] EMPTY = EmptyArray<ColumnAutoFilterCondition>.Instance;

        /// <summary>
        /// Enum.GetValues returns every declared condition; this array is used only to build
        /// NONDEFAULT, which drops Default.
        /// </summary>
        static readonly ColumnAutoFilterCondition[] ALL = (ColumnAutoFilterCondition[])Enum.GetValues(typeof(ColumnAutoFilterCondition));
        static internal readonly ColumnAutoFilterCondition[] NONDEFAULT = ALL.Where(c => c != ColumnAutoFilterCondition.Default).ToArray();

        static internal readonly ColumnAutoFilterCondition[] SIMPLE = new[] { ColumnAutoFilterCondition.Equals, ColumnAutoFilterCondition.DoesNotEqual };
        static internal readonly ColumnAutoFilterCondition[] COMPARABLE = new[] { ColumnAutoFilterCondition.Equals, ColumnAutoFilterCondition.DoesNotEqual, ColumnAutoFilterCondition.Greater, ColumnAutoFilterCondition.GreaterOrEqual, ColumnAutoFilterCondition.Less, ColumnAutoFilterCondition.LessOrEqual };
        /// <summary>
        /// Text columns get twelve conditions: equality, containment, Like, prefix, suffix and the
        /// four orderings.
        /// </summary>
        static internal readonly ColumnAutoFilterCondition[] TEXT = new[] { ColumnAutoFilterCondition.Equals, ColumnAutoFilterCondition.DoesNotEqual, ColumnAutoFilterCondition.Contains, ColumnAutoFilterCondition.DoesNotContain, ColumnAutoFilterCondition.Like, ColumnAutoFilterCondition.NotLike, ColumnAutoFilterCondition.BeginsWith, ColumnAutoFilterCondition.EndsWith, ColumnAutoFilterCondition.Greater, ColumnAutoFilterCondition.GreaterOrEqual, ColumnAutoFilterCondition.Less, ColumnAutoFilterCondition.LessOrEqual };
        /// <summary>
        /// Keeps the six equality, containment, prefix and suffix conditions, without Like or any
        /// ordering.
        /// </summary>
        static internal readonly ColumnAutoFilterCondition[] TOKEN = new[] { ColumnAutoFilterCondition.Equals, ColumnAutoFilterCondition.DoesNotEqual, ColumnAutoFilterCondition.Contains, ColumnAutoFilterCondition.DoesNotContain, ColumnAutoFilterCondition.BeginsWith, ColumnAutoFilterCondition.EndsWith };

        static internal readonly ColumnAutoFilterCondition[] LOOKUP = SIMPLE;
        static internal readonly ColumnAutoFilterCondition[] NUMERIC = COMPARABLE;
        static internal readonly ColumnAutoFilterCondition[] DATE = COMPARABLE;
        static internal readonly ColumnAutoFilterCondition[] TIME = COMPARABLE;
    }
}
