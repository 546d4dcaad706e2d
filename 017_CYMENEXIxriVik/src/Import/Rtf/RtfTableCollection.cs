/*
 * A list of RTF tables whose First and Last return null instead of throwing when the list is
 * empty.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Import.Rtf {
    #region RtfTableCollection

    public class RtfTableCollection : List<CYMENEX.IxriVik.Import.Rtf.Tables.RtfTable> {
        /// <summary>
        /// Copies the given tables in enumeration order.
        /// </summary>
        public RtfTableCollection(IEnumerable<CYMENEX.IxriVik.Import.Rtf.Tables.RtfTable> tables)
            : base(tables) {
        }
        public RtfTableCollection() {
        }

        public CYMENEX.IxriVik.Import.Rtf.Tables.RtfTable First {
            get { return Count > 0 ? this[0] : null; }
        }
        public CYMENEX.IxriVik.Import.Rtf.Tables.RtfTable Last {
            get { return Count > 0 ? this[Count - 1] : null; }
        }
    }
    #endregion
}
