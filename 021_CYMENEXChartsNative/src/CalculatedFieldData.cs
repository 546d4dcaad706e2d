/*
 * Adapts a chart calculated field to the ICalculatedField and IDataColumnInfo shapes that
 * data-browsing code expects. Most members forward to the wrapped field. The data source is
 * resolved in a fixed order, and the column list is built on each request by browsing that
 * source's item properties.
 */
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;
using CYMENEX.XtraReports.Native;
using CYMENEX.XtraReports.UI;
#pragma warning disable 612, 618


namespace CYMENEX.Charts.Native {
    public class CalculatedFieldData : ICalculatedField, IChartCalculatedField, IDataColumnInfo {
        private readonly IChartCalculatedField initialField;
        private readonly object dataSource;

        /// <summary>
        /// Order of precedence: the field's own DataSource, then the source given at construction,
        /// then the field's OwnerDataSource.
        /// </summary>
        private object ActualDataSource { get { return (initialField.DataSource ?? dataSource) ?? initialField.OwnerDataSource; } }
        public string Name { get { return initialField.Name; } }
        public string Expression { get { return initialField.Expression; } }

        public CalculatedFieldData(IChartCalculatedField field)
            : this(field, null) {
        }
        public CalculatedFieldData(IChartCalculatedField initialField, object dataSource) {
            this.initialField = initialField;
            this.dataSource = dataSource;
        }

        #region ICalculatedField Members 
        string ICalculatedField.DisplayName { get { return initialField.DisplayName; } }
        string ICalculatedField.Expression { get { return initialField.Expression; } }
        FieldType ICalculatedField.FieldType { get { return initialField.FieldType; } }
        string ICalculatedField.DataMember { get { return initialField.DataMember; } }
        object ICalculatedField.DataSource { get { return ActualDataSource; } }
        object IChartCalculatedField.OwnerDataSource { get { return initialField.OwnerDataSource; } }
        IChartCalculatedField IChartCalculatedField.PlatformInstance { get { return initialField.PlatformInstance; } }
        #endregion
        #region IDataColumnInfo
        /// <summary>
        /// A new list is built on every read, so each access browses the data source again.
        /// </summary>
        List<IDataColumnInfo> IDataColumnInfo.Columns { get { return GetDataColumnInfos(); } }
        string IDataColumnInfo.UnboundExpression { get { return initialField.Expression; } }
        string IDataColumnInfo.Caption { get { return initialField.DisplayName; } }
        string IDataColumnInfo.FieldName { get { return initialField.Name; } }
        string IDataColumnInfo.Name { get { return initialField.Name; } }
        System.Type IDataColumnInfo.FieldType { get { return FieldTypeConverter.ToType(initialField.FieldType); } }
        /// <summary>
        /// No data controller is linked to this column info; it always reports null.
        /// </summary>
        DataControllerBase IDataColumnInfo.Controller { get { return null as DataControllerBase; } }
        #endregion
        List<IDataColumnInfo> GetDataColumnInfos() {
            var result = new List<IDataColumnInfo>();
            foreach (var property in GetDataSourceFields())
                result.Add(new DataColumnInfo(property, true));
            return result;
        }

        /// <summary>
        /// As an iterator, nothing runs until enumeration starts. The temporary context lives until
        /// enumeration ends or the enumerator is disposed. Browsing suppresses exceptions, and a
        /// null browser yields no fields.
        /// </summary>
        public IEnumerable<System.ComponentModel.PropertyDescriptor> GetDataSourceFields() {
            using(DataContextBase context = new DataContextBase()) {
                DataBrowser browser = context.GetDataBrowser(ActualDataSource, initialField.DataMember, true);
                if(browser != null) {
                    var properties = browser.GetItemProperties();
                    foreach(System.ComponentModel.PropertyDescriptor property in properties) {
                        // Generic property types are skipped, including Nullable ones: an int?
                        // property has one generic argument and is left out, while an int property
                        // is kept.
                        if(property.PropertyType.GetGenericArguments().Length != 0)
                            continue;
                        yield return property;
                    }
                }
            }
        }

    }
}
