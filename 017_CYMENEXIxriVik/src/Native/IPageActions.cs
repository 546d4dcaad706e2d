/*
 * One parameterless action per page setting: height, orientation, paper kind and width.
 */
namespace CYMENEX.IxriVik.Native {
	public interface IPageActions {
		void HeightAction();
		void LandscapeAction();
		void PaperKindAction();
		void WidthAction();
	}
}
