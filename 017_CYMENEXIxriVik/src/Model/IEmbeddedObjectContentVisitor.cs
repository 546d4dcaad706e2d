/*
 * Declares a visitor distinguishing OLE objects from ActiveX embedded content.
 */
namespace CYMENEX.IxriVik.Model {
	public interface IEmbeddedObjectContentVisitor {
		void Visit(IOleObject oleObject);
		void Visit(IActiveX activeX);
	}
}
