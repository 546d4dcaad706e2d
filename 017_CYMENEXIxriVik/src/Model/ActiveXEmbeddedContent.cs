/*
 * Base for ActiveX content held as bytes taken from a stream at construction; subclasses supply
 * the persistence type and visitor dispatch.
 */
using System.IO;
namespace CYMENEX.IxriVik.Model {
	public abstract class ActiveXEmbeddedContent : IActiveXContent {
		public abstract PersistenceType PersistenceType { get; }
		public abstract void Accept(IActiveXContentVisitor visitor);
		protected ActiveXEmbeddedContent(Stream stream, bool leaveOpen) {
			RawData = EmbeddedDataExtractor.GetRawData(stream, leaveOpen);
		}
		public byte[] RawData { get; private set; }
	}
}
