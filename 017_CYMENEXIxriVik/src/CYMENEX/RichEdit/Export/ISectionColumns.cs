/*
 * Declares resettable section column layout: column count, per-column info, separator line,
 * equal-width flag and spacing.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {

    public interface ISectionColumns : IResettable {
        int ColumnCount { get; set; }
        ICollection<ColumnInfo> Columns { get; set; }
        bool DrawVerticalSeparator { get; set; }
        bool EqualWidthColumns { get; set; }
        int Space { get; set; }
    }
}
