/*
 * Footer variant of the shared header/footer collection, keyed by FooterIndex.
 */
#region Using Directives

using CYMENEX.Utils;

#endregion

namespace CYMENEX.IxriVik.Model {
	#region FooterCollection
	public class FooterCollection : HeaderFooterCollectionBase<SectionFooter, FooterIndex> {
		public FooterCollection() {
		}
	}
	#endregion
}
