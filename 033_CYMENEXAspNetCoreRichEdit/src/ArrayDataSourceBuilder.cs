/*
 * Collects the settings for a client-side array store. Each Data overload turns its input into a
 * form the serializer can write and stores it under the "data" key, so the last call wins. Key
 * hands field names to the base class, and FormatStoreFactory wraps the final argument text in the
 * store constructor call. Every setter returns the builder so calls can be chained.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit
{
    public class ArrayDataSourceBuilder : StoreDataSourceBuilder
    {
        public ArrayDataSourceBuilder(SettingsOwnerContext context) : base(context)
        {
        }

        public ArrayDataSourceBuilder Key(params string[] key)
        {
            SetKey(key);
            return this;
        }

        private ArrayDataSourceBuilder SetDataCore(IEnumerable data)
        {
            StoreOptions["data"] = data;
            return this;
        }

        public ArrayDataSourceBuilder Data(IEnumerable data)
        {
            return SetDataCore(data);
        }

        public ArrayDataSourceBuilder Data(IDictionary data) {
            // Each key becomes its own single-entry dictionary: a map with a→1 and b→2 becomes two
            // items, {a:1} and {b:2}. An empty map gives an empty list.
            IList<Dictionary<object, object>> dataCollection = new List<Dictionary<object, object>>();
            foreach (object key in data.Keys) {
                Dictionary<object, object> dictKeyValue = new Dictionary<object, object>();
                dictKeyValue.Add(key, data[key]);
                dataCollection.Add(dictKeyValue);
            }
            return SetDataCore(dataCollection);
        }

        public ArrayDataSourceBuilder Data(DataTable data)
        {
            IList<Dictionary<object, object>> dataCollection = new List<Dictionary<object, object>>();
            foreach (DataRow dr in data.Rows) {
                Dictionary<object, object> dict = new Dictionary<object, object>();
                for (int i = 0; i < data.Columns.Count; i++)
                {
                    // Cells are stored by column name as strings, so a numeric 5 becomes "5" and
                    // the column types are lost.
                    dict.Add(data.Columns[i].ColumnName, dr.ItemArray[i].ToString());
                }
                dataCollection.Add(dict);
            }
            return SetDataCore(dataCollection);
        }

        public ArrayDataSourceBuilder Data(JS data)
        {
            // The script fragment is stored as is, and its own converter later writes it unquoted.
            StoreOptions["data"] = data;
            return this;
        }

        protected override string FormatStoreFactory(string args)
        {
            return "new CYMENEX.data.ArrayStore(" + args + ")";
        }
    }
}
