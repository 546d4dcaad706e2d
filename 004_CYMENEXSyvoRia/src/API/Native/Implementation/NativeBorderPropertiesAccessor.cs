/*
 * Two implementations of IBorderPropertiesAccessor supply the owner to batch updates on and the
 * border info to read and write. BorderStylePropertiesAccessor returns one fixed owner and one
 * border info for both the read-only and read-write roles. BorderActualPropertiesAccessor resolves
 * everything from an IFormatBaseAccessor on each call, so reads and writes may reach different
 * format objects. It also exposes the actual border info.
 */
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    #region BorderStylePropertiesAccessor

    public class BorderStylePropertiesAccessor : IBorderPropertiesAccessor
    {
        readonly IBatchUpdateable owner;
        readonly IBorderInfo borderInfo;

        public BorderStylePropertiesAccessor(IBatchUpdateable owner, IBorderInfo borderInfo)
        {

            this.owner = owner;
            this.borderInfo = borderInfo;
        }

        public IBatchUpdateable ReadOnlyOwner
        {
            get { return owner; }
        }

        /// <summary>
        /// The read-only and read-write views are the same object here, so a write is seen at once
        /// by any reader.
        /// </summary>
        public IBatchUpdateable ReadWriteOwner
        {
            get { return owner; }
        }

        public IBorderInfo ReadOnlyBorderInfo
        {
            get { return borderInfo; }
        }

        public IBorderInfo ReadWriteBorderInfo
        {
            get { return borderInfo; }
        }
    }
    #endregion

    #region BorderActualPropertiesAccessor
    public class BorderActualPropertiesAccessor : IBorderPropertiesAccessor
    {
        readonly IFormatBaseAccessor formatBaseAccessor;

        public BorderActualPropertiesAccessor(IFormatBaseAccessor formatBaseAccessor)
        {
            this.formatBaseAccessor = formatBaseAccessor;
        }
 
        public IBatchUpdateable ReadOnlyOwner
        {
            get { return formatBaseAccessor.ReadOnlyFormat; }
        }
 
        public IBatchUpdateable ReadWriteOwner
        {
            get { return formatBaseAccessor.ReadWriteFormat; }
        }

        public IBorderInfo ReadOnlyBorderInfo
        {
            // The read-only format must also implement IFormatBase; otherwise this cast throws
            // InvalidCastException.
            get { return ((IFormatBase)formatBaseAccessor.ReadOnlyFormat).Border; }

        }

        public IBorderInfo ReadWriteBorderInfo
        {
            get { return ((IFormatBase)formatBaseAccessor.ReadWriteFormat).Border; }
        }

        public IActualBorderInfo ReadOnlyActualBorderInfo
        {
            // Taken from the read-only format cast to IActualFormat, which that format must
            // implement.
            get { return ((IActualFormat)formatBaseAccessor.ReadOnlyFormat).ActualBorder; }

        }
    }

    #endregion
}
