/*
 * One parameterless action per page-numbering setting of a section.
 */
namespace CYMENEX.IxriVik.Native {
	public interface IPageNumberingActions {
		void ChapterHeaderStyleAction();
		void ChapterSeparatorAction();
		void NumberingFormatAction();
		void FirstPageNumberAction();
	}
}
