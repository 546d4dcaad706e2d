/*
 * Declares a context button subclass that adds nothing beyond a parameterless constructor.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils
{
    public class OverflowContextButton : ContextButton
    {
        public OverflowContextButton()
        {
        }
    }
}
