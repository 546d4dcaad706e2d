/*
 * Keep-lines-together reuses the keep-with-next rollback rules unchanged.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	public class MainDocumentKeepLinesTogetherStrategy : MainDocumentKeepWithNextStrategy {
		public MainDocumentKeepLinesTogetherStrategy(PageController pageController) : base(pageController) { }
	}
}
