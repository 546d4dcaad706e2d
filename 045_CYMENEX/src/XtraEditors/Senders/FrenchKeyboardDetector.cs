/*
 * Reports whether the culture of the current input language has one of four listed LCID values; a
 * culture that cannot be resolved counts as no match.
 */
namespace CYMENEX.XtraEditors.Senders
{
    using System.Windows.Forms;

    public class FrenchKeyboardDetector
    {
        public static bool IsFrenchKeyboard
        {
            get
            {
                var culture = InputLanguage.CurrentInputLanguage.GetCultureIfExists();
                if (culture == null)
                {
                    return false;
                }
                // Any LCID outside the four cases returns false.
                switch (culture.LCID)
                {
                    case 1036:
                    case 2060:
                    case 5132:
                    case 6156:
                        return true;
                    default:
                        return false;
                }
            }
        }
    }
}
