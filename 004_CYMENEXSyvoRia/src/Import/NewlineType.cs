/*
 * Line break kinds for import; MsDos and Unix are aliases of CrLf and Lf, while Auto and AnyCrLf
 * take negative values outside the concrete kinds 0 to 5.
 */
namespace CYMENEX.SyvoRia.Import
{
    public enum NewlineType
    {
        CrLf        = 0,
        Lf          = 1,
        Cr          = 2,
        LfCr        = 3,
        VerticalTab = 4,
        FormFeed    = 5,
        MsDos       = CrLf,
        Unix        = Lf,
        Auto        = -1,
        AnyCrLf     = -2,
    }
}
