/*
 * Exposes hyperlink start and end markers that read anchor, address, target, tooltip and visited
 * state from a HyperlinkInfo held by the base. Start and end differ only in the Type they report
 * and the Visit overload they call, so a visitor can tell where the linked range opens and closes.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
    public abstract class DocumentHyperlink : DocumentElementBase {
        /// <summary>
        /// Each property reads from this object on every access rather than caching the values.
        /// </summary>
        private readonly HyperlinkInfo info;

        protected DocumentHyperlink(int position, HyperlinkInfo info)
            : base(position) {
            this.info = info;
        }
        public string Anchor { get { return info.Anchor; } }
        
        public string NavigateUri { get { return info.NavigateUri; } } 
        
        public string Target { get { return info.Target; } }
        
        public string ToolTip { get { return info.ToolTip; } }
        
        public bool Visited { get { return info.Visited; } }
    }

    public class DocumentHyperlinkStart : DocumentHyperlink
    {
        protected internal DocumentHyperlinkStart(int position, HyperlinkInfo info)
            : base (position, info)
        {
        }
        
        public override DocumentElementType Type { get { return DocumentElementType.HyperlinkStart; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }
    }

    public class DocumentHyperlinkEnd : DocumentHyperlink
    {
        protected internal DocumentHyperlinkEnd(int position, HyperlinkInfo info)
            : base(position, info)
        {
        }

        public override DocumentElementType Type { get { return DocumentElementType.HyperlinkEnd; } }

        public override void Accept(IDocumentVisitor visitor) {
            visitor.Visit(this);
        }

    }

}
