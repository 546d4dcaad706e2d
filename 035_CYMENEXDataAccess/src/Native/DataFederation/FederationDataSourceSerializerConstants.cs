/*
 * Groups eleven string constants with the XML_ prefix for the federation data source. Since they
 * are const, their values are copied into calling code at compile time. If a value changes, the
 * callers must be rebuilt to see it.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	public static class FederationDataSourceSerializerConstants {
		public const string XML_FederationDataSource = "FederationDataSource";
		public const string XML_Sources = "Sources";
		public const string XML_Queries = "Queries";
		public const string XML_Relations = "Relations";
		public const string XML_KeyColumns = "KeyColumns";
		public const string XML_Views = "Views";
		public const string XML_Fields = "Fields";
		public const string XML_SubNodes = "SubNodes";
		public const string XML_Expressions = "Expressions";
		public const string XML_UnionElements = "UnionElements";
		public const string XML_TransformationRules = "TransformationRules";
	}
}
