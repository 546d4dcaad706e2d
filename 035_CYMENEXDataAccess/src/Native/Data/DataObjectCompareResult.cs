/*
 * Gives the three possible results of a comparison: Equal (0), EqualExceptForAliases (1) and
 * NotEqual (2).
 */
using CYMENEX.Data;
namespace CYMENEX.DataAccess.Native.Data {
	public enum DataObjectCompareResult {
		Equal,
		EqualExceptForAliases,
		NotEqual
	}
}
