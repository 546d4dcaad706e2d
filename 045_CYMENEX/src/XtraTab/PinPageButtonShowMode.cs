/*
 * Where pin buttons appear on tab page headers.
 */
namespace CYMENEX.XtraTab {
    public enum PinPageButtonShowMode {
        Default,
        InAllTabPageHeaders,
        InActiveTabPageHeader,
        InActiveTabPageHeaderAndOnMouseHover
    }
}
