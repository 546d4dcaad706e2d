/*
 * Hides TextEditStyle, ChangeMask, Buttons and ButtonsStyle from both the method and the property
 * checks, and defers every other name to ControlFilter.
 */
using CYMENEX.Utils;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
    public class TimeSpanEditFilter : ControlFilter {
        private List<string> hiddenNames;

        public TimeSpanEditFilter() : base() {
            hiddenNames = CreateHiddenNameList();
        }

        /// <summary>
        /// Called from the constructor, so an override runs before any subclass constructor body.
        /// </summary>
        protected virtual List<string> CreateHiddenNameList() {
            return new List<string>() { "TextEditStyle", "ChangeMask", "Buttons", "ButtonsStyle" };
        }

        public override bool FilterMethod(string methodName, object actionMethodItem) {
            // The same list screens method names here and property names below, with exact,
            // case-sensitive matching.
            if (hiddenNames.Contains(methodName)) return false;
            return base.FilterMethod(methodName, actionMethodItem);
        }

        public override bool FilterProperty(MemberDescriptor pd) {
            if (hiddenNames.Contains(pd.Name)) return false;
            return base.FilterProperty(pd);
        }
    }
}
