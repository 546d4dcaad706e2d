/*
 * Represents a picture placed inline at a position. It carries the picture's actual size as a
 * System.Drawing.Size and a URI string, reports InlinePicture as its Type and dispatches to the
 * visitor's matching overload.
 */
using System;
using System.Drawing;

namespace CYMENEX.IxriVik.API.Native {
    public class DocumentInlinePicture : DocumentElementBase {
        Size actualSize;
        readonly String uri;

        protected internal DocumentInlinePicture(int position, Size actualSize, String uri)
            : base(position) {
            this.actualSize = actualSize;
            this.uri = uri;
        }

        public override DocumentElementType Type { get { return DocumentElementType.InlinePicture; } }

        public Size ActualSize { get { return actualSize; } }
 
        public String Uri { get { return uri; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

}
