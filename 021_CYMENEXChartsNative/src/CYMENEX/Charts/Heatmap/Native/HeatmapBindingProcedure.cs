/*
 * Reads heatmap items from a bound data source. The constructor passes the provider's data source
 * to the base binding procedure. CreateDataMemberContainers declares three columns in a fixed
 * order: X argument, Y argument, then color value. Process moves the list browser row by row and
 * reads those columns by position. It builds one item per row whose arguments are both set and
 * tracks the range of color values.
 */
using System.Collections.Generic;
using CYMENEX.Charts.Heatmap;
using CYMENEX.Charts.Native;
using CYMENEX.Data.Browsing;

namespace CYMENEX.Charts.Heatmap.Native {
    public class HeatmapBindingProcedure : BindingProcedure {
        private readonly IHeatmapDataSourceProvider dataSourceProvider;
        public HeatmapBindingProcedure(IHeatmapDataSourceProvider dataSourceProvider) : base(null, dataSourceProvider.DataSource, string.Empty, null) {
            this.dataSourceProvider = dataSourceProvider;
        }
        public IList<HeatmapItem> Process(out MinMaxValues valueRange) {
            List<HeatmapItem> items = new List<HeatmapItem>();
            RowDataReader dataReader = CreateDataReader();
            // Starts empty and stays empty if no reader or browser can be created; in that case an
            // empty list is returned.
            valueRange = MinMaxValues.Empty;
            if(dataReader != null) {
                DataBrowser listBrowser = BindingHelperCore.CreateListBrowser(BindingEnvironment, "");
                if(listBrowser != null && dataReader.CreateBrowsers(BindingEnvironment))
                    for(int i = 0; i < listBrowser.Count; i++) {
                        listBrowser.Position = i;
                        if(dataReader.Read()) {
                            // Indexes 0, 1 and 2 follow the order set in
                            // CreateDataMemberContainers.
                            object xArgument = dataReader.DataMemberContainers[0].BoxedValue;
                            object yArgument = dataReader.DataMemberContainers[1].BoxedValue;
                            object value = dataReader.DataMemberContainers[2].BoxedValue;
                            // The value joins the range before the argument check, so rows dropped
                            // for a null argument still widen the color range.
                            valueRange.Union(ObjectToDoubleConverter.ObjectToDouble(value));
                            if(xArgument != null && yArgument != null)
                                items.Add(new HeatmapItem(xArgument, yArgument, value, listBrowser.Current));
                        }
                    }
            }
            return items;
        }
        protected override Dictionary<string, IDataMemberContainer> CreateAdditionalDataMemberContainers() {
            return null;
        }
        protected override List<IDataMemberContainer> CreateDataMemberContainers() {
            List<IDataMemberContainer> containers = new List<IDataMemberContainer>();
            containers.Add(new ObjectDataMemberContainer(dataSourceProvider.XArgumentDataMember, false, false));
            containers.Add(new ObjectDataMemberContainer(dataSourceProvider.YArgumentDataMember, false, false));
            containers.Add(new ObjectDataMemberContainer(dataSourceProvider.ColorDataMember, true));
            return containers;
        }
    }
}
