/*
 * An attribute holding one column name; it can be applied more than once to a class or property.
 * The parameterless form stores an empty string. A null passed to the other constructor is kept as
 * null.
 */
using System;

namespace CYMENEX.Utils {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class SearchColumnAttribute : Attribute {
        readonly string nameCore;
        public SearchColumnAttribute() {
            this.nameCore = string.Empty;
        }
        public SearchColumnAttribute(string name) {
            this.nameCore = name;
        }
        public string Name { get { return nameCore; } }
    }
}
