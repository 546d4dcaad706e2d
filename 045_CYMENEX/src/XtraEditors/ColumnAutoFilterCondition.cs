/*
 * Conditions offered for automatic column filters, including two compatibility variants.
 */
namespace CYMENEX.XtraEditors {
	public enum ColumnAutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual,
		Greater, GreaterOrEqual, Less, LessOrEqual, NotLike, CompatibilityLike, CompatibilityContains }
}
