/*
 * The same byte-backed ActiveX content as the storage variant, but it reports stream-init
 * persistence and dispatches through its own visitor overload.
 */
using System.IO;
namespace CYMENEX.IxriVik.Model {
	public class StreamInitActiveXContent : ActiveXEmbeddedContent {
		public StreamInitActiveXContent(Stream stream, bool leaveOpen)
			: base(stream, leaveOpen) {
		}
		public override PersistenceType PersistenceType { get { return PersistenceType.PersistStreamInit; } }
		public override void Accept(IActiveXContentVisitor visitor) {
			visitor.Visit(this);
		}
	}
}
