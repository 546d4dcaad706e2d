/*
 * Declares a collection of abstract numbering lists that can be indexed by position or id and can
 * create lists from a numbering type or style.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IAbstractNumberingListCollection : INumberingListCollectionBase<IAbstractNumberingList, AbstractNumberingListIndex>, IEnumerable<IAbstractNumberingList> {
        IAbstractNumberingList Create(NumberingType type);
        IAbstractNumberingList Create(INumberingStyle style);
    }
}
