/*
 * Series lines collection, plus a flag telling whether series lines apply.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
    public interface ISupportsSeriesLines {
        bool IsSeriesLinesApplicable { get; }

        SeriesLinesCollection SeriesLines { get; }
    }
}
