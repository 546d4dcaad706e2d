/*
 * Table sources, numbered Worksheet 0 through QueryTable 3.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableType
	public enum TableType { Worksheet, SharePoint, Xml, QueryTable }
	#endregion
}
