/*
 * Gives chart binding code one place to reach a data source through a data context. A caller may
 * supply the context, which is then used as-is and never disposed here. Otherwise, the constructor
 * wraps each calculated field in CalculatedFieldData tied to the data source and builds a context
 * with ChartDataContext.CreateActualInstance, and Dispose clears and releases that owned context.
 * Display-name lookups check these calculated fields before asking the context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;
using CYMENEX.XtraReports.Native;
#pragma warning disable 612, 618

namespace CYMENEX.Charts.Native {
    public class BindingEnvironment : IDisposable {
        /// <summary>
        /// Stays null when a data context is supplied, so calculated-field lookups then find
        /// nothing.
        /// </summary>
        readonly List<CalculatedFieldData> contextFields;
        readonly object globalDataSource;
        DataContextBase actualDataContext;
        public DataContextBase DataContext { get { return actualDataContext; } }
        public object DataSource { get { return globalDataSource; } }
        public BindingEnvironment(object dataSource, IEnumerable<ICalculatedField> calculatedFields) 
            : this((DataContextBase)null, dataSource, calculatedFields) {}
        public BindingEnvironment(DataContextBase dataContext, object dataSource) : this(dataContext, dataSource, null) {}
        /// <summary>
        /// Passes true for createDataContextBase, so a plain DataContextBase is built when there
        /// are no calculated fields.
        /// </summary>
        public BindingEnvironment(DataContextBase dataContext, object dataSource, IEnumerable<ICalculatedField> calculatedFields)
            : this(dataContext, dataSource, calculatedFields, true) {

        }
        readonly bool shouldDisposeDataContext = false;
        public BindingEnvironment(DataContextBase dataContext, object dataSource, IEnumerable<ICalculatedField> calculatedFields, bool createDataContextBase) {
            globalDataSource = dataSource;
            actualDataContext = dataContext;
            if(dataContext == null) {
                contextFields = new List<CalculatedFieldData>();
                if(calculatedFields != null) {
                    // The foreach casts each item to IChartCalculatedField, so any other
                    // ICalculatedField in the sequence throws InvalidCastException.
                    foreach(IChartCalculatedField field in calculatedFields)
                        contextFields.Add(new CalculatedFieldData(field, dataSource));
                }
                actualDataContext = ChartDataContext.CreateActualInstance(contextFields, createDataContextBase);
                shouldDisposeDataContext = true;
            }
        }
        void IDisposable.Dispose() {
            if (shouldDisposeDataContext) {
                actualDataContext.Clear();
                actualDataContext.Dispose();
                // After disposal the owned context is null, so the other members cannot be used
                // afterwards.
                actualDataContext = null;
            }
        }
        ICalculatedField GetCalculatedField(string dataMember) {
            return contextFields?.FirstOrDefault(x => x.Name == dataMember);
        }
        public DataBrowser GetDataBrowser(string dataMember, bool suppressException) {
            return actualDataContext.GetDataBrowser(DataSource, dataMember, suppressException);
        }
        public string GetDataMemberDisplayName(string dataMember) {
            ICalculatedField calculatedField = GetCalculatedField(dataMember);
            if(calculatedField != null)
                return calculatedField.DisplayName;
            // Only a DataContext can supply display names; a DataContextBase that is not a
            // DataContext yields null here.
            DataContext dataContext = actualDataContext as DataContext;
            return dataContext?.GetDataMemberDisplayName(DataSource, dataMember);
        }
        public string GetDataMemberDisplayName(string dataMemberPrefix, string dataMember) {
            ICalculatedField calculatedField = GetCalculatedField(dataMember);
            if(calculatedField != null)
                return calculatedField.DisplayName;
            DataContext dataContext = actualDataContext as DataContext;
            return dataContext?.GetDataMemberDisplayName(DataSource, dataMemberPrefix, dataMember);
        }
        public System.ComponentModel.PropertyDescriptorCollection GetItemProperties(string dataMember) {
            return actualDataContext.GetItemProperties(DataSource, dataMember);
        }
        public System.ComponentModel.PropertyDescriptorCollection GetListItemProperties(string dataMember) {
            return actualDataContext.GetListItemProperties(DataSource, dataMember);
        }
    }
}
