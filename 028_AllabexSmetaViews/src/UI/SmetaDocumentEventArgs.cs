/*
 * Carries a document link plus optional context for document events: only DocLink is set by the
 * constructor, so every other property, HostContainer included, stays 0, false or null until
 * assigned.
 */
namespace Allabex.Smeta.Views.UI
{
    using Core.Collections;
    using Core.Views.Abstract.HostContainer;
    using System;
    using System.Collections.Specialized;
    using System.Diagnostics;

    [Serializable]
    public class SmetaDocumentEventArgs : EventArgs
    {
        public IHostContainer HostContainer { get; set; }

        [DebuggerStepThrough]
        public SmetaDocumentEventArgs(int docLink)
        {
            this.DocLink = docLink;
        }

        public int DocLink { get; set; }

        public int ProvodLink { get; set; }

        public int OperationLink { get; set; }

        public int DepLink { get; set; }

        public int DepLinkNastr { get; set; }

        public bool IsReadOnly { get; set; }

        public string Comment { get; set; }

        public string ObjPrint { get; set; }

        public string ViewCode { get; set; }

        public string ModeDg { get; set; }

        public int СhangeSvodCb { get; set; }

        /// <summary>
        /// OrderedDictionary keeps entries in insertion order and can be read by key or by index.
        /// </summary>
        public OrderedDictionary OrderedDictionary { get; set; }

        public SerializableStringDictionary ParamValues { get; set; }
    }
}
