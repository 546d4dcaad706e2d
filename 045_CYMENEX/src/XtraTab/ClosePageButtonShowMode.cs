/*
 * Where close buttons appear: in the control header, in page headers, or in combinations of both.
 */
namespace CYMENEX.XtraTab {
    public enum ClosePageButtonShowMode {
        Default,
        InTabControlHeader,
        InAllTabPageHeaders,
        InActiveTabPageHeader,
        InAllTabPagesAndTabControlHeader,
        InActiveTabPageAndTabControlHeader,		
        InActiveTabPageHeaderAndOnMouseHover
    }
}
