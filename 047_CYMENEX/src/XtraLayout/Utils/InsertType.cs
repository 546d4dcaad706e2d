/*
 * Gives the side to insert on and whether insertion goes after or before.
 */
namespace CYMENEX.XtraLayout.Utils {
	public enum InsertType { Left, Right, Top, Bottom }
	public enum InsertLocation { After, Before }
}
