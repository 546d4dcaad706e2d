/*
 * Keys for filter panel separator strings and the empty-filter text.
 */
namespace CYMENEX.XtraEditors {
	public enum FilterPanelLocalizerStringId { FromSeparator, ToSeparator, AndSeparator, CommaSeparator, DotSeparator, EmptyFilterText }
}
