/*
 * Declares a numbering style collection that creates a named style bound to a numbering list.
 */
using System.Collections.Generic;

namespace CYMENEX.RichEdit.Export {
    public interface INumberingStyleCollection : IStyleCollectionBase<INumberingStyle>, IEnumerable<INumberingStyle> {
        INumberingStyle Create(string name, INumberingList numberingList);
    }
}
