/*
 * Counted store of BorderLineBox items with add and fetch by index.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region IBorderLineBoxes
	public interface IBorderLineBoxes {
		int Count { get; }
		void Add(BorderLineBox item);
		BorderLineBox GetBox(int boxIndex);
	}
	#endregion
}
