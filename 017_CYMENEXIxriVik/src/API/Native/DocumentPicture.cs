/*
 * Represents a picture element that, unlike the inline picture, holds only its position and a URI
 * string with no size. It reports Picture as its Type and dispatches to its visitor overload.
 */
using System;

namespace CYMENEX.IxriVik.API.Native
{
    public class DocumentPicture : DocumentElementBase
    {
        private readonly String uri;

        protected internal DocumentPicture(int position, String uri)
            : base(position)
        {
            this.uri = uri;
        }

        public override DocumentElementType Type { get { return DocumentElementType.Picture; } }

        public String Uri { get { return uri; } }

        public override void Accept(IDocumentVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

}
