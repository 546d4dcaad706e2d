/*
 * Array formula range data that also links cells into a chain through next row and column
 * positions plus start and end flags.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public interface IXlsArrayFormulaData : IXlsRangeFormulaData {
		int NextCellOnChainRow { get; set; }
		int NextCellOnChainColumn { get; set; }
		bool IsStartOfChain { get; set; }
		bool IsEndOfChain { get; set; }
		bool IsArrayFormulaNext { get; set; }
	}
}
