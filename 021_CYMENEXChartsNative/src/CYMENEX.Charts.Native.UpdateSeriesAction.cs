/*
 * Targets a series with SeriesActionType flags. The series is set once, while AddActionType ORs
 * more flags into the type, and no flag can be removed afterwards.
 */
namespace CYMENEX.Charts.Native {
    class UpdateSeriesAction : ISeriesUpdateAction {
        readonly ISeriesBase series;
        SeriesActionType updateType;

        public ISeriesBase Series { get { return series; } }
        public SeriesActionType UpdateType { get { return updateType; } }

        ISeriesBase ISeriesUpdateAction.Series { get { return Series; } }

        public UpdateSeriesAction(ISeriesBase series, SeriesActionType updateType) {
            this.series = series;
            this.updateType = updateType;
        }

        public void AddActionType(SeriesActionType actionType) {
            updateType |= actionType;
        }
    }
}
