/*
 * Indexes comment records two ways, by paragraph id and by comment id; a lookup by paragraph id
 * returns null when nothing matches.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CommentListInfoCollection
	public class CommentListInfoCollection {
		readonly Dictionary<int, CommentListInfo> mapParaId = new Dictionary<int, CommentListInfo>();
		Dictionary<string, CommentListInfo> mapId = new Dictionary<string, CommentListInfo>();
		internal Dictionary<string, CommentListInfo> MapId { get { return mapId; } set { mapId = value; } }
		/// <summary>
		/// A repeated paragraph id replaces the older entry. A repeated or null Id makes
		/// Dictionary.Add throw, and by then the paragraph-id entry is already written.
		/// </summary>
		public void Add(CommentListInfo info) {
			mapParaId[info.ParaId] = info;
			mapId.Add(info.Id, info);
		}
		public CommentListInfo FindByParaId(int paraId) {
			CommentListInfo result;
			return mapParaId.TryGetValue(paraId, out result) ? result : null;
		}										   
	}
	#endregion
}
