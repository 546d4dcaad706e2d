/*
 * Adds no members of its own, passing a GraphicsCache and PaintEventArgs unchanged to
 * BasePaintEventArgs.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils
{
  public class XtraPaintEventArgs : BasePaintEventArgs
  {
    public XtraPaintEventArgs(GraphicsCache cache, PaintEventArgs e)
      : base(cache, e)
    {
    }
  }
}
