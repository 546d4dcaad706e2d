/*
 * Holds spreadsheet metadata. The strings, MDX and future feature storage area parts are kept as
 * raw XML text. The cell and value metadata, the metadata types and the future metadata are kept
 * as parsed collections. Each block is a list of records, and each record pairs a type index with
 * a value index.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public class Metadata {
		public string MetadataStringsXml { get; set; }
		/// <summary>
		/// The cell and value collections are created once and cannot be replaced, unlike
		/// MetadataTypes and FutureMetadataCollection, which have setters.
		/// </summary>
		public BlockContainsMetadata CellMetadata { get; } = new BlockContainsMetadata();
		public BlockContainsMetadata ValueMetadata { get; } = new BlockContainsMetadata();
		public MetadataTypes MetadataTypes { get; set; } = new MetadataTypes();
		public FutureMetadataCollection FutureMetadataCollection { get; set; } = new FutureMetadataCollection();
		public string MdxMetadataXml { get; set; }
		public string FutureFeatureDataStorageAreaXml { get; set; }
	}
	#region BlockContainsMetadata
	public class BlockContainsMetadata : CYMENEX.Office.SimpleCollection<MetadataBlock> {
	}
	#endregion
	#region MetadataBlock
	public class MetadataBlock : CYMENEX.Office.SimpleCollection<MetadataRecord> {
	}
	#endregion
	#region MetadataRecord
	public class MetadataRecord {
		public int TypeIndex { get; set; }
		public int ValueIndex { get; set; }
	}
	#endregion
	#region MetadataCollection
	public class MetadataTypes : CYMENEX.Office.SimpleCollection<MetadataType> {
	}
	#endregion
}
