/*
 * Declares a concrete numbering list that points to its abstract list, has an index-typed id and
 * carries override levels.
 */
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.RichEdit.Export.Infrastructure;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface INumberingList {
        IEnumerable<IOverrideListLevel> Levels { get; }

        IAbstractNumberingList AbstractNumberingList { get; }
        NumberingListIndex Id { get; }
    }
}
