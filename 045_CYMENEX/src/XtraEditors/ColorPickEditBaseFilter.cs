/*
 * Hides ShowColorDialog, ButtonsStyle, Buttons and EditMask from both the method and the property
 * checks, and leaves every other name to the ControlFilter base rules.
 */
using CYMENEX.Utils;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
    public class ColorPickEditBaseFilter : ControlFilter {
        private List<string> hiddenNames;

        public ColorPickEditBaseFilter() : base() {
            hiddenNames = CreateHiddenNameList();
        }

        /// <summary>
        /// Called from the constructor, so an override runs before any subclass constructor body.
        /// </summary>
        protected virtual List<string> CreateHiddenNameList() {
            return new List<string>() { "ShowColorDialog", "ButtonsStyle", "Buttons", "EditMask" };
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
