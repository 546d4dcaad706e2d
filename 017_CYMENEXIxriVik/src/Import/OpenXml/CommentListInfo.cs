/*
 * Holds the comment id and paragraph id recorded for one comment; both can be set freely.
 */
#region Using Directives
using CYMENEX.IxriVik.Model;
#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class CommentListInfo {
		string id;
		int paraId;
		#region Properties
		public string Id { get { return id; } set { id = value; } }
		public int ParaId { get { return paraId; } set { paraId = value; } }
		#endregion
	}
}
