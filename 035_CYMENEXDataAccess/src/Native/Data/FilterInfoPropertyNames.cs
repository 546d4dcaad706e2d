/*
 * Holds three string constants, Filter, TableName and FilterString, so every use of them shares
 * one spelling.
 */
namespace CYMENEX.DataAccess.Native.Data {
	internal static class FilterInfoPropertyNames {
		public const string XmlFilter = "Filter";
		public const string XmlTableName = "TableName";
		public const string XmlFilterString = "FilterString";
	}
}
