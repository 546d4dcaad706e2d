/*
 * Represents a selector as a list of elements and computes its specificity lazily, caching the
 * result until InvalidateSpecifity resets it. After Elements changes, InvalidateSpecifity must be
 * called or the cached value stays.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace CYMENEX.IxriVik.Import.Html {
    public class Selector {
        List<SelectorElement> elements;
        /// <summary>
        /// -1 marks the cached specificity as not yet computed, because any computed value is zero
        /// or more.
        /// </summary>
        int specificity = -1;

        public Selector() {
            elements = new List<SelectorElement>();
        }
        #region Properties
        public List<SelectorElement> Elements { get { return elements; } set { elements = value; } }
        public int Specifity {
            get {
                if(specificity == -1)
                    specificity = CalculateSpecifityCore(specificity);
                return specificity;
            }
        }
        #endregion
        public void InvalidateSpecifity() {
            specificity = -1;
        }
        /// <summary>
        /// Counts ids, then attributes plus pseudo-classes plus classes, then named elements across
        /// all simple selectors, caps the first two at 255 so each fits its byte, and packs them at
        /// bits 16, 8 and 0. For example, one id, two classes and one name give
        /// (1&lt;&lt;16)+(2&lt;&lt;8)+1 = 66049.
        /// </summary>
        protected virtual int CalculateSpecifityCore(int specificity) {
            int n = elements.Count;
            int idSpecificity = 0;
            int otherSpecificity = 0;
            int elementSpecificity = 0;
            for(int i = 0; i < n; i++) {
                SimpleSelector currentSelector = elements[i].SimpleSelector;
                if(!String.IsNullOrEmpty(currentSelector.Id))
                    idSpecificity++;
                otherSpecificity += currentSelector.SelectorAttributes.Count;
                otherSpecificity += currentSelector.PseudoClasses.Count;
                otherSpecificity += currentSelector.Classes.Count;
                if(!String.IsNullOrEmpty(currentSelector.Name))
                    elementSpecificity++;
            }
            idSpecificity = Math.Min(255, idSpecificity);
            otherSpecificity = Math.Min(255, otherSpecificity);
            elementSpecificity = Math.Min(2555, elementSpecificity);
            return (idSpecificity << 16) + (otherSpecificity << 8) + elementSpecificity;
        }
    }
}
