/*
 * Builds the event data that lists which global custom filter functions are offered for one
 * property. Each constructor passes the property name, the property type and onlyUnary: false to
 * the base class. It then passes the same values to a separate base-class instance, which goes to
 * FilterControlHelpers together with either the clause node or the annotation attributes. The
 * helper returns function names, and PopulateCustomFunctions copies them into the inherited
 * customFunctions collection. Handlers can then prune that collection with Remove or Clear.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Utils;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraEditors.Filtering
{
    public class CustomFunctionEventArgs : CYMENEX.Data.Filtering.CustomFunctionEventArgs
    {
        /// <summary>
        /// The node itself must be non-null. A node without a Property yields a null name and a
        /// null type.
        /// </summary>
        public CustomFunctionEventArgs(ClauseNode node) : base(node.Property?.Name, node.Property?.Type, onlyUnary: false)
            => this.Initialize(node, new CYMENEX.Data.Filtering.CustomFunctionEventArgs(node.Property?.Name, node.Property?.Type, onlyUnary: false));

        protected CustomFunctionEventArgs(string propertyName, Type propertyType, AnnotationAttributes annotationAttributes, bool onlyUnary = false) : base(propertyName, propertyType, onlyUnary)
            => this.Initialize(annotationAttributes, new CYMENEX.Data.Filtering.CustomFunctionEventArgs(propertyName, propertyType, onlyUnary));

        protected void Initialize(AnnotationAttributes annotationAttributes, CYMENEX.Data.Filtering.CustomFunctionEventArgs args)
            => PopulateCustomFunctions(FilterControlHelpers.GetAvailableGlobalCustomFunctions(annotationAttributes, args));

        protected void Initialize(ClauseNode node, CYMENEX.Data.Filtering.CustomFunctionEventArgs args)
            => PopulateCustomFunctions(FilterControlHelpers.GetAvailableGlobalCustomFunctions(node, args));

        /// <summary>
        /// A null or empty result leaves the current contents untouched. Any other result replaces
        /// them completely: for example, existing {A} followed by a result of {B, C} gives {B, C}.
        /// </summary>
        private void PopulateCustomFunctions(IReadOnlyCollection<string> functions)
        {
            if (functions == null || functions.Count <= 0)
                return;
            if (this.customFunctions.Count > 0)
                this.customFunctions.Clear();
            this.customFunctions.UnionWith(functions);
        }
        public bool Remove(string functionName) => this.customFunctions.Remove(functionName);
        public void Clear() => this.customFunctions.Clear();
        /// <summary>
        /// This is true unless the base was constructed with onlyUnary set. Both constructors here
        /// default that flag to false.
        /// </summary>
        public bool IsFilterEditor => !this.onlyUnary;

    }
}
