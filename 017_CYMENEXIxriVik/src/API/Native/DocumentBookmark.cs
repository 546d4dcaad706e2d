/*
 * Defines the paired markers that report where a named bookmark begins and ends. Both keep their
 * name and position in shared base storage. Each marker reports its own Type and calls the
 * visitor's matching Visit overload, so a visitor meets the two ends as separate elements.
 */
namespace CYMENEX.IxriVik.API.Native {
    public abstract class DocumentBookmark : DocumentElementBase {
        /// <summary>
        /// The name is stored as given, with no null or empty check.
        /// </summary>
        readonly string name;

        protected DocumentBookmark(int position, string name)
            : base(position) {
            this.name = name;
        }

        public string Name { get { return name; } }
    }

    public class DocumentBookmarkStart : DocumentBookmark {
        protected internal DocumentBookmarkStart(int position, string name)
            : base(position, name) {
        }

        public override DocumentElementType Type { get { return DocumentElementType.BookmarkStart; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

    public class DocumentBookmarkEnd : DocumentBookmark {
        protected internal DocumentBookmarkEnd(int position, string name)
            : base(position, name) {
        }

        public override DocumentElementType Type { get { return DocumentElementType.BookmarkEnd; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

}
