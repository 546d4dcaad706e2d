/*
 * Declares the numbering list collection, which creates a list bound to a given abstract numbering
 * list.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface INumberingListCollection : INumberingListCollectionBase<INumberingList, NumberingListIndex>, IEnumerable<INumberingList> {
        INumberingList Create(IAbstractNumberingList abstractNumberingList);
    }
}
