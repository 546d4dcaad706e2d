/*
 * Describes the start and end markers of a comment: elements that carry the comment's name, author
 * and date along with a position, and that let callers read the comment's own text through a
 * DocumentIterator. The public abstract start and end classes fix Type and visitor dispatch. The
 * internal Impl classes build themselves from a model Comment: the start takes its position from
 * the comment's Start and the end from its End. Both keep the comment's content PieceTable and a
 * UnitConverter so that GetIterator can walk the whole comment body.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.API.Internal;

namespace CYMENEX.IxriVik.API.Native {
    public abstract class DocumentCommentElement : DocumentElementBase {
        readonly string name;
        readonly string author;
        readonly DateTime date;

        protected DocumentCommentElement(int position, string name, string author, DateTime date)
            : base(position) {
            this.name = name;
            this.author = author;
            this.date = date;
        }

        public string Name { get { return name; } }
        
        public string Author { get { return author; } }

        public DateTime Date { get { return date; } }

        /// <summary>
        /// Iterates over the comment's own content rather than the main document; the
        /// implementations shown pass visibleTextOnly to the iterator unchanged.
        /// </summary>
        public abstract DocumentIterator GetIterator(bool visibleTextOnly = false);
    }

    public abstract class DocumentCommentStart : DocumentCommentElement {
        protected DocumentCommentStart(int position, string name, string author, DateTime date)
            : base(position, name, author, date) {
        }
        public override DocumentElementType Type { get { return DocumentElementType.CommentStart; } }
        
        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

    internal class DocumentCommentStartImpl : DocumentCommentStart {
        readonly PieceTable commentContent;
        readonly UnitConverter unitConverter;
        /// <summary>
        /// The model log position is converted to a plain int so this element exposes the same int
        /// positions as the other elements.
        /// </summary>
        internal DocumentCommentStartImpl(Comment comment, UnitConverter unitConverter)
            : base(((IConvertToInt<DocumentLogPosition>)comment.Start).ToInt(), comment.Name, comment.Author, comment.Date) {
            this.commentContent = comment.Content.PieceTable;
            this.unitConverter = unitConverter;
        }

        public override DocumentIterator GetIterator(bool visibleTextOnly = false) {
            // The length runs from the content's start to the end of its last paragraph: the last
            // paragraph's offset from zero plus its length. For example, a last paragraph at 12
            // with length 5 gives 17, so the iterator starts at 0 with length 17.
            int length = commentContent.Paragraphs.Last.LogPosition - Model.DocumentLogPosition.Zero + commentContent.Paragraphs.Last.Length;
            return new DocumentIterator(commentContent, unitConverter, 0, length, visibleTextOnly);
        }
    }

    public abstract class DocumentCommentEnd : DocumentCommentElement {
        protected DocumentCommentEnd(int position, string name, string author, DateTime date)
            : base(position, name, author, date) {
        }
        public override DocumentElementType Type { get { return DocumentElementType.CommentEnd; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

    internal class DocumentCommentEndImpl : DocumentCommentEnd {
        readonly PieceTable commentContent;
        readonly UnitConverter unitConverter;
        internal DocumentCommentEndImpl(Comment comment, UnitConverter unitConverter)
            : base(((IConvertToInt<DocumentLogPosition>)comment.End).ToInt(), comment.Name, comment.Author, comment.Date) {
            this.commentContent = comment.Content.PieceTable;
            this.unitConverter = unitConverter;
        }

        public override DocumentIterator GetIterator(bool visibleTextOnly = false) {
            // Uses the same whole-content range as the start marker, so both ends of a comment
            // give iterators over identical text.
            int length = commentContent.Paragraphs.Last.LogPosition - Model.DocumentLogPosition.Zero + commentContent.Paragraphs.Last.Length;
            return new DocumentIterator(commentContent, unitConverter, 0, length, visibleTextOnly);
        }
    }

}
