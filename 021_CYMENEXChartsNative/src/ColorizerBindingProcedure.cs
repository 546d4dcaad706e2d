/*
 * Fills a data-source colorizer's key-to-color table from bound data. PopulateColorizer walks
 * every row of the list named by the colorizer's key member. It reads two values per row through
 * the containers from CreateDataMemberContainers: the key first, then the color.
 */
using CYMENEX.Data.Browsing;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class ColorizerBindingProcedure : BindingProcedure {
        readonly IDataSourceColorizer colorizer;
        public ColorizerBindingProcedure(IDataSourceColorizer colorizer, DataContextBase dataContext, object dataSource, string dataMember, IEnumerable<CYMENEX.XtraReports.Native.ICalculatedField> calculatedFields) : base(dataContext, dataSource, dataMember, calculatedFields) {
            this.colorizer = colorizer;
        }
        public void PopulateColorizer() {
            var container = CreateDataReader();
            if(container == null)
                return;
            var currentBrowser = BindingHelperCore.CreateListBrowser(this.BindingEnvironment, BindingHelperCore.ConvertToActualDataMember(this.DataMember, this.colorizer.SeriesKeyMember));
            // Stops without changes when no browser for the key member exists or the containers
            // cannot bind.
            if(currentBrowser == null || !container.CreateBrowsers(this.BindingEnvironment))
                return;
            int savedPosition = currentBrowser.Position;
            // Setting Position selects the row that the containers read, and the original position
            // is restored afterwards. Null keys are skipped, and for a repeated key the first
            // row's color stays.
            for(int i = 0; i < currentBrowser.Count; i++) {
                currentBrowser.Position = i;
                if(!container.Read())
                    continue;
                object key = container.DataMemberContainers[0].BoxedValue;
                if(key != null && !colorizer.IsColorMappingContainsKey(key)) {
                    object value = container.DataMemberContainers[1].BoxedValue;
                    colorizer.AddColorMappingElement(key, value);
                }
            }
            currentBrowser.Position = savedPosition;
        }
        protected override List<IDataMemberContainer> CreateDataMemberContainers() {
            List<IDataMemberContainer> result = new List<IDataMemberContainer>();
            result.Add(new ObjectDataMemberContainer(BindingHelperCore.ConvertToActualDataMember(this.DataMember, colorizer.SeriesKeyMember), false));
            result.Add(new ObjectDataMemberContainer(BindingHelperCore.ConvertToActualDataMember(this.DataMember, colorizer.SeriesColorMember), false));
            return result;
        }
        protected override Dictionary<string, IDataMemberContainer> CreateAdditionalDataMemberContainers() {
            // No members beyond key and color are read.
            return null;
        } 
    }
}
