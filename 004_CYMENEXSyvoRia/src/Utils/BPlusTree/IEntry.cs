/*
 * Declares a B+ tree entry that exposes a settable key of type TK.
 */
namespace CYMENEX.SyvoRia.Utils.BPlusTree {
	public interface IEntry<TK, TV> {
		TK Key { get; set; }
	}
}
