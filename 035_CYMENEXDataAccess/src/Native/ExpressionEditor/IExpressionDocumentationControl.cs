/*
 * Declares the documentation panel of the expression editor. It is initialized with function info
 * and a lookup of items grouped by string key. It shows a selected item and raises an event when
 * an element is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Data.Controls;
using CYMENEX.Data.Filtering;

namespace CYMENEX.DataAccess.Native.ExpressionEditor
{
    public interface IExpressionDocumentationControl
    {
        void SetSelectedItem(ItemInfoBase item);
        void Initialize(IEnumerable<FunctionInfo> functions, ILookup<string,ItemInfoBase> items);

        event EventHandler<IntelliElementSelectedEventArgs> ElementSelected;
    }

}
