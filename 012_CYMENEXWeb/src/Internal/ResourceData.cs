/*
 * Describes resources that are identified by a string Key, which ToString also returns. A file
 * resource uses its URL as the key, and a script resource passes the JavaScript content type to
 * its base. A binary resource reads its embedded stream whole into a byte array and then writes
 * those bytes to an output stream.
 */
using System.IO;
using System.Reflection;
using System.Web;

namespace CYMENEX.Web.Internal
{
	public abstract class ResourceData
	{
		public override string ToString() {
			return Key;
		}

		public abstract string Key { get; }
	}
	public class FileResourceData : ResourceData {
		public FileResourceData(string url) {
			Url = url;
		}
		public string Url { get; private set; }
		public override string Key { get { return Url; } }
	}
	public class ScriptResourceData : StringResourceData {
		public ScriptResourceData(int id, Assembly assembly, string name, bool performSubstitution) : base(id, assembly, name, "text/javascript", performSubstitution) { }
    }
	public class BinaryResourceData : EmbeddedResourceData {
		public BinaryResourceData(int id, System.Reflection.Assembly assembly, string name, string contentType) : base(id, assembly, name, contentType) { }
		protected override object GetRawContent() {
			byte[] result = new byte[0];
			Stream resourceStream = null;
			try {
				resourceStream = GetResourceStream();
				if(resourceStream != null) {
					// One Read call fills an array sized to the stream's Length, and the stream is
					// closed in finally even if reading throws; a null stream leaves an empty
					// array.
					result = new byte[resourceStream.Length];
					resourceStream.Read(result, 0, (int)resourceStream.Length);
				}
			} finally {
				if(resourceStream != null)
					resourceStream.Close();
			}
			return result;
		}
		public override void WriteContent(Stream stream) {
			byte[] array = RawContent as byte[];
			// A missing or zero-length array writes nothing.
			if(array != null && array.Length != 0)
				stream.Write(array, 0, array.Length);
		}
	}
}
