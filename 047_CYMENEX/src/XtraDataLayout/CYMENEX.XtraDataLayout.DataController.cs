/*
 * Builds the column list for a layout: the controller's own columns first, then, when collection
 * properties are asked for and the relation list is a ListDataControllerHelper, that helper's
 * detail columns, leaving out those backed by a relation property descriptor.
 */
using System.Xml.Serialization;
using CYMENEX.Data;
using CYMENEX.Data.Helpers;
using CYMENEX.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.XtraDataLayout {
    public class DataController : ListSourceDataController {
        public DataColumnInfoCollection GetLayoutColumns(bool getCollectionProperties) {
            var res = new DataColumnInfoCollection();
            foreach (DataColumnInfo item in Columns)
                res.Add(item);
            if (!getCollectionProperties)
                return res;
            // Each missing link in this chain returns only the controller's own columns, never
            // null.
            if (Helper == null)
                return res;
            if (Helper.RelationList == null)
                return res;
            var rlHelper = Helper.RelationList as ListDataControllerHelper;
            if (rlHelper == null)
                return res;
            foreach (DataColumnInfo item in rlHelper.DetailColumns) {
                // The comparison is on the runtime type's simple name, so a descriptor of another
                // type name, even a subclass, is still added.
                if (item.PropertyDescriptor != null && item.PropertyDescriptor.GetType().Name == "DataRelationPropertyDescriptor") continue;
                res.Add(item);
            }
            return res;
        }
    }
}
