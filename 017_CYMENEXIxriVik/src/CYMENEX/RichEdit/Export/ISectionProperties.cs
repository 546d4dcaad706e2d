/*
 * Groups the section's margins, columns, page, general settings, page numbering and line
 * numbering, each read-only and marked UseCopier, under one resettable object.
 */
using CYMENEX.Data;
using CYMENEX.IxriVik.Model;
using CYMENEX.RichEdit.Export.Infrastructure;

namespace CYMENEX.RichEdit.Export {

    public interface ISectionProperties : IResettable {
        [UseCopier]
        ISectionMargins Margins { get; }
        [UseCopier]
        ISectionColumns Columns { get; }
        [UseCopier]
        ISectionPage Page { get; }
        [UseCopier]
        ISectionGeneralSettings GeneralSettings { get; }
        [UseCopier]
        ISectionPageNumbering PageNumbering { get; }
        [UseCopier]
        ISectionLineNumbering LineNumbering { get; }

    }
}
