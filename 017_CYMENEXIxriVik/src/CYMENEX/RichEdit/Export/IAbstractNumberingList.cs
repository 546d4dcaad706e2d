/*
 * Declares an abstract numbering list for export, with template code, nsid, style links, an
 * index-typed id and its list levels.
 */
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IAbstractNumberingList {
        int TemplateCode { get; set; }
        INumberingStyle StyleDefinition { get; set; }
        INumberingStyle StyleReference { get; set; }
        int Nsid { get; set; }

        AbstractNumberingListIndex Id { get; }
        IEnumerable<IListLevel> Levels { get; }
    }
}
