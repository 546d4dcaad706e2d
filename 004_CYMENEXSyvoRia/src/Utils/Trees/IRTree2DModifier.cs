/*
 * Declares callbacks that test rectangles for needed modification, rewrite entries and report a
 * global area.
 */
namespace CYMENEX.SyvoRia.Utils.Trees {
	public interface IRTree2DModifier<T> {
		bool NeedModification(Rectangle node);
		bool NeedFullModification(Rectangle node);
		Entry<T> ModifyNode(Entry<T> node);
		Rectangle GetGlobalArea();
	}
}
