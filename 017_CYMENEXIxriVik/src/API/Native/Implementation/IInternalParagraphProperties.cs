/*
 * Declares an internal contract that exposes a nullable, settable DivId on paragraph properties.
 */
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
    #region IInternalParagraphProperties
    interface IInternalParagraphProperties {
        int? DivId { get; set; }
    }
    #endregion
}
