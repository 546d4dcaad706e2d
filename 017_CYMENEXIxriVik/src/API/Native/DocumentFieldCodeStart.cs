/*
 * Provides the markers for a field's structure: the start of its code, the end of its code and the
 * end of its result. Each marker reports its own Type and calls the visitor overload for its
 * class. Only the code-start marker keeps the model Field, exposed internally so code in the same
 * assembly can reach the field from the marker.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
    public class DocumentFieldCodeStart : DocumentElementBase {
        internal DocumentFieldCodeStart(int position, Field field)
            : base(position) {
            Field = field;
        }

        public override DocumentElementType Type { get { return DocumentElementType.FieldCodeStart; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }

        /// <summary>
        /// Get-only, so the field reference is set once in the constructor.
        /// </summary>
        internal Field Field { get; }
    }

    public class DocumentFieldCodeEnd : DocumentElementBase {
        protected internal DocumentFieldCodeEnd(int position)
            : base(position) {
        }

        public override DocumentElementType Type { get { return DocumentElementType.FieldCodeEnd; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

    public class DocumentFieldResultEnd : DocumentElementBase {
        protected internal DocumentFieldResultEnd(int position)
            : base(position) {
        }

        public override DocumentElementType Type { get { return DocumentElementType.FieldResultEnd; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

}
