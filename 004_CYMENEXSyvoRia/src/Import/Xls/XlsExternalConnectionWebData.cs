/*
 * Holds web query data: a URL followed by a POST body, each stored as a DConnStringSequence and
 * mapped to Connection.WebProperties. Write and GetSize cover the same two strings in the same
 * order as Read.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;

	public class XlsExternalConnectionWebData : IXlsExternalConnectionData
	{
		string url;
		string post;

		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		public string Post
		{
			get { return post; }
			set { post = value; }
		}

		public void Read(XlReader reader)
		{
			url = DConnStringSequence.FromStream(reader);
			post = DConnStringSequence.FromStream(reader);
		}

		public void ApplyContent(Connection connection)
		{
			// WebProperties must already exist; it is not created here.
			connection.WebProperties.URL = url;
			connection.WebProperties.WebPost = post;
		}

		public void Write(BinaryWriter writer)
		{
			DConnStringSequence.Write(writer, url);
			DConnStringSequence.Write(writer, post);
		}

		public int GetSize()
		{
			// A null or empty string costs the 2 bytes of its zero count.
			return DConnStringSequence.GetSize(url) + DConnStringSequence.GetSize(post);
		}

		public void SetFromConnection(Connection connection)
		{
			this.url = connection.WebProperties.URL;
			this.post = connection.WebProperties.WebPost;
		}
	}
}
