/*
 * Marks the start of a range carrying an edit permission and records the group and user name given
 * for it. Both strings are stored as passed, with no null check, and the marker dispatches to its
 * own visitor overload.
 */
namespace CYMENEX.IxriVik.API.Native {
    public class DocumentRangePermissionStart : DocumentElementBase {
        readonly string group;
        readonly string userName;

        protected internal DocumentRangePermissionStart(int position, string group, string userName)
            : base(position) {
            this.group = group;
            this.userName = userName;
        }

        public override DocumentElementType Type { get { return DocumentElementType.RangePermissionStart; } }

        public string Group { get { return group; } }

        public string UserName { get { return userName; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

}
