/*
 * Copies a HashSet data source into a new List of objects so the base controller gets an indexable
 * list; every other source, including null, falls through to the base implementation.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia {
    class SpreadsheetDataController : CYMENEX.Office.OfficeDataController {
        protected override IList GetListSource() {
            if (DataSource != null) {
                Type type = DataSource.GetType();
                if (type.IsGenericType) {
                    // Only a constructed HashSet<T> matches here; a non-generic subclass of
                    // HashSet<T> fails IsGenericType and goes to the base.
                    if (type.GetGenericTypeDefinition() == typeof(HashSet<>)) {
                        List<object> list = new List<object>();
                        foreach (var o in (IEnumerable)DataSource) {
                            list.Add(o);
                        }
                        return list;
                    }
                }
            }
            return base.GetListSource();
        }
    }
}
