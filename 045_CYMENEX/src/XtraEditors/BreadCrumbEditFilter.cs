/*
 * Hides Items, Text and DropDownRows from both the method and the property checks, and leaves
 * every other name to the ButtonEditFilter base rules.
 */
using CYMENEX.Utils;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
    public class BreadCrumbEditFilter : ButtonEditFilter{
        private List<string> hiddenProperties;

        public BreadCrumbEditFilter() : base() {
            hiddenProperties = CreateHiddenPropetiesList();
        }

        /// <summary>
        /// Called from the constructor, so an override runs before any subclass constructor body.
        /// </summary>
        protected virtual List<string> CreateHiddenPropetiesList() {
            return new List<string>() { "Items", "Text", "DropDownRows" };
        }

        public override bool FilterMethod(string methodName, object actionMethodItem) {
            // List.Contains is an exact, case-sensitive match, so names differing only in case
            // pass through to the base check.
            if (hiddenProperties.Contains(methodName)) return false;
            return base.FilterMethod(methodName, actionMethodItem);
        }

        public override bool FilterProperty(MemberDescriptor pd) {
            if (hiddenProperties.Contains(pd.Name)) return false;
            return base.FilterProperty(pd);
        }
    }
}
