/*
 * Counted store of BorderLineBoxCollection items with add and fetch by index.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region IBorders
	public interface IBorders {
		void Add(BorderLineBoxCollection item);
		int Count { get; }
		BorderLineBoxCollection GetByIndex(int index);
	}
	#endregion
}
