/*
 * Enumerates Arabic letters by name, then special forms such as LamAlif, Hamza and Kashida, an
 * Undefined value, and finally diacritic marks from Fatha to Wasla.
 */
namespace CYMENEX.IxriVik.Unicode
{
    public enum ArabicLetter
    {
        /// <summary>
        /// None comes first, so it is the enum's default value 0.
        /// </summary>
        None,
        Alif,
        Ba,
        Ta,
        Tha,
        Jim,
        Ha,
        Ho,
        Del,
        Thel,
        Ro,
        Zey,
        Sin,
        Shin,
        Sod,
        Dod,
        To,
        Zo,
        Yayn,
        Gayn,
        Fa,
        Kof,
        Kaf,
        Lam,
        Mim,
        Nun,
        Ga,
        Waw,
        Ya,
        TaMarbuta,
        AlifMaksura,
        LamAlif,
        Hamza,
        Kashida,
        Undefined,
        Fatha,
        Kasra,
        Damma,
        TanvinFatha,
        TanvinKasra,
        TanvinDamma,
        Sukun,
        Shadda,
        Madda,
        Wasla
    }
}
