/*
 * Attribute carrying one read-only flag, Allow; the parameterless constructor sets it to true.
 */
using System;

namespace CYMENEX.Utils.Design
{
    public class RefreshRelatedImagePropertyAttribute : Attribute
    {
		public RefreshRelatedImagePropertyAttribute() : this(true) { }
        public RefreshRelatedImagePropertyAttribute(bool allow)
        {
            Allow = allow;
        }

        public bool Allow
        {
            get;
        }
    }
}
