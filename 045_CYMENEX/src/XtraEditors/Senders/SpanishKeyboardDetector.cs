/*
 * Reports whether the culture of the current input language has one of twenty-two listed LCID
 * values; a culture that cannot be resolved counts as no match.
 */
namespace CYMENEX.XtraEditors.Senders
{
    using System.Windows.Forms;

    public class SpanishKeyboardDetector
    {
        public static bool IsSpanishKeyboard
        {
            get
            {
                // GetCultureIfExists returns null instead of throwing when the culture cannot be
                // found.
                var culture = InputLanguage.CurrentInputLanguage.GetCultureIfExists();
                if (culture == null)
                {
                    return false;
                }
                // The listed values run from 1034 to 22538 in steps of 1024, and any other LCID
                // returns false.
                switch (culture.LCID)
                {
                    case 1034:
                    case 2058:
                    case 3082:
                    case 4106:
                    case 5130:
                    case 6154:
                    case 7178:
                    case 8202:
                    case 9226:
                    case 10250:
                    case 11274:
                    case 12298:
                    case 13322:
                    case 14346:
                    case 15370:
                    case 16394:
                    case 17418:
                    case 18442:
                    case 19466:
                    case 20490:
                    case 21514:
                    case 22538:
                        return true;
                    default:
                        return false;
                }
            }
        }
    }
}
