/*
 * Contract for producing a chart preview string, with a check to call before generating it.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public interface IChartImageCreator {
        bool IsImageGenerationAvailable(Chart chart);
        string CreateChartImage(Chart chart);
    }
}
