/*
 * Value holder pairing an item id with an operation byte and error flag.
 */
namespace CYMENEX.SyvoRia.Model {
	public struct PivotCacheFieldName {
		public int ItemId { get; set; }
		public byte OperationType { get; set; }
		public bool ErrName { get; set; }
	}
}
