/*
 * Compatibility modes with explicit numbers; 0 means not specified, and the others skip 13.
 */
namespace CYMENEX.IxriVik.Model {
	#region WordCompatibilityMode
	public enum WordCompatibilityMode {
		ModeNotSpecified = 0,
		Word2003 = 11,
		Word2007 = 12,
		Word2010 = 14,
		Word2013 = 15
	}
	#endregion
}
