/*
 * ActiveX content whose bytes come from a stream; it reports storage persistence and dispatches
 * itself to the visitor's matching overload.
 */
using System.IO;
namespace CYMENEX.IxriVik.Model {
	public class StorageActiveXContent : ActiveXEmbeddedContent {
		public StorageActiveXContent(Stream stream, bool leaveOpen)
			: base(stream, leaveOpen) {
		}
		public override PersistenceType PersistenceType { get { return PersistenceType.PersistStorage; } }
		public override void Accept(IActiveXContentVisitor visitor) {
			visitor.Visit(this);
		}
	}
}
