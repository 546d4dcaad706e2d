/*
 * Chooses the data context used for chart binding. With at least one calculated field it creates a
 * ChartDataContext, which browses data with CustomDataBrowser. Otherwise the flag picks a plain
 * DataContextBase (true) or a DataContext (false).
 */
using CYMENEX.Data.Browsing;
using CYMENEX.XtraReports.Native.Data;
using System.Collections.Generic;
using System.Linq; 
using CYMENEX.XtraReports.Native;
#pragma warning disable 612, 618

namespace CYMENEX.Charts.Native {
    public class ChartDataContext : XRDataContextBase {
        public static DataContextBase CreateActualInstance(IEnumerable<ICalculatedField> calculatedFields, bool createDataContextBase = true) {
            if(calculatedFields != null && calculatedFields.Any())
                return new ChartDataContext(calculatedFields);
            if(createDataContextBase)
                return new DataContextBase();
            return new DataContext();
        }
        public ChartDataContext(IEnumerable<ICalculatedField> calculatedFields)
            : base(calculatedFields) {
        }
        protected override DataBrowser CreateDataBrowserInternal(DataPair data) {
            // SuppressListFilling is passed to each browser this context creates.
            return new CustomDataBrowser(data.Source, SuppressListFilling);
        }
    }
}
