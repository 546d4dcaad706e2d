/*
 * Reads Sankey links from a data source by walking each row. It pulls the source and target values
 * and an optional numeric weight from data members named by the provider. A row becomes a link
 * only when its weight is positive. The base binding procedure creates the reader and browsers
 * from the containers defined here. Process then walks the list, restoring the browser position
 * afterwards.
 */
using CYMENEX.Charts.Native;
using CYMENEX.Data.Browsing;
using System.Collections.Generic;

namespace CYMENEX.Charts.Sankey.Native {
    public class SankeyBindingProcedure : BindingProcedure {
        readonly ISankeyDataSourceProvider dataProvider;
        /// <summary>
        /// The base procedure is given the provider's data source with an empty data member, so
        /// rows come straight from the source list.
        /// </summary>
        public SankeyBindingProcedure(ISankeyDataSourceProvider dataProvider)
            : base(null, dataProvider.DataSource, string.Empty, null) {
            this.dataProvider = dataProvider;
        }
        object GetValue(IDataMemberContainer container) {
            return container.IsEmpty ? null : container.BoxedValue;
        }
        /// <summary>
        /// Returns false when no weight member is configured or the row's weight is empty. In that
        /// case the caller builds a link without an explicit weight.
        /// </summary>
        bool TryGetWeightDataMember(RowDataReader dataReader, out double value) {
            if(!string.IsNullOrEmpty(dataProvider.WeightDataMember)) {
                var container = dataReader.AdditionalContainers[dataProvider.WeightDataMember] as IDataMemberContainer<double>;
                if(!container.IsEmpty) {
                    value = container.Value;
                    return true;
                }
            }
            value = 0;
            return false;
        }
        ISankeyLink CreateLink(object source, object target, object tag) {
            return new NativeLink(source, target, tag);
        }
        ISankeyLink CreateLink(object source, object target, double weight, object tag) {
            return new NativeLink(source, target, weight, tag);
        }
        /// <summary>
        /// Container order is significant: Process reads index 0 as the source and index 1 as the
        /// target.
        /// </summary>
        protected override List<IDataMemberContainer> CreateDataMemberContainers() {
            List<IDataMemberContainer> containers = new List<IDataMemberContainer>();
            containers.Add(new ObjectDataMemberContainer(dataProvider.SourceDataMember, false, false));
            containers.Add(new ObjectDataMemberContainer(dataProvider.TargetDataMember, false, false));
            return containers;
        }
        protected override Dictionary<string, IDataMemberContainer> CreateAdditionalDataMemberContainers() {
            Dictionary<string, IDataMemberContainer> additionalContainers = new Dictionary<string, IDataMemberContainer>();
            string weightDataMember = dataProvider.WeightDataMember;
            if(!string.IsNullOrEmpty(weightDataMember))
                additionalContainers.Add(dataProvider.WeightDataMember, new ValueNumericDataMemberContainer(dataProvider.WeightDataMember, true));
            // With no weight member configured, null is returned rather than an empty dictionary.
            return additionalContainers.Count == 0 ? null : additionalContainers;
        }

        public ICollection<ISankeyLink> Process() {
            List<ISankeyLink> links = new List<ISankeyLink>();
            RowDataReader dataReader = CreateDataReader();
            if(dataReader != null) {
                DataBrowser listBrowser = BindingHelperCore.CreateListBrowser(BindingEnvironment, string.Empty);
                if(listBrowser != null && dataReader.CreateBrowsers(BindingEnvironment)) {
                    // The list browser's current position is saved here and restored after the
                    // loop, so iterating rows does not move the caller's current record.
                    int position = listBrowser.Position;
                    for(int i = 0; i < listBrowser.Count; i++) {
                        listBrowser.Position = i;
                        if(dataReader.Read()) {
                            object source = GetValue(dataReader.DataMemberContainers[0]);
                            object target = GetValue(dataReader.DataMemberContainers[1]);
                            double weight;
                            ISankeyLink link;
                            if(TryGetWeightDataMember(dataReader, out weight))
                                link = CreateLink(source, target, weight, listBrowser.Current);
                            else
                                link = CreateLink(source, target, listBrowser.Current);
                            // Links whose weight is zero or negative, whether read from data or
                            // defaulted, are left out of the result.
                            if(link.Weight > 0)
                                links.Add(link);
                        }
                    }
                    listBrowser.Position = position;
                }
            }
            return links;
        }
    }
}
