/*
 * Base of the positioned document elements: it stores the position passed at construction,
 * unchanged afterwards, and leaves Type and visitor dispatch to subclasses.
 */
namespace CYMENEX.IxriVik.API.Native {
    public abstract class DocumentElementBase : IDocumentElement {
        readonly int position;

        protected DocumentElementBase(int position) {
            this.position = position;
        }

        public abstract DocumentElementType Type { get; }

        public int Position {
            get { return position; }
        }

        public abstract void Accept(IDocumentVisitor visitor);
    }
}
