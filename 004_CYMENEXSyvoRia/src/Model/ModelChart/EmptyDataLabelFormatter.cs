/*
 * Data label formatter that returns empty text for every point, so labels show no text.
 */
using CYMENEX.Charts.Model;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class EmptyDataLabelFormatter : IDataLabelFormatter {
        public string GetDataLabelText(LabelPointData pointData) {
            return string.Empty;
        }
    }
}
