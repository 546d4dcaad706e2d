/*
 * Marks where a range permission ends in the document walk, carrying that permission's group and
 * user name so a visitor can tell which permission closes here.
 */
using System;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentRangePermissionEnd
	public class DocumentRangePermissionEnd : DocumentElementBase {
		readonly string group;
		readonly string userName;
		protected internal DocumentRangePermissionEnd(int position, string group, string userName) : base(position) {
			this.group = group;
			this.userName = userName;
		}
		public override DocumentElementType Type { get { return DocumentElementType.RangePermissionEnd; } }
		public string Group { get { return group; } }
		public string UserName { get { return userName; } }
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
