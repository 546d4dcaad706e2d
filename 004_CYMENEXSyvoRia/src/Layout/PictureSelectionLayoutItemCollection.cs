/*
 * A plain list of picture selection layout items that adds no members.
 */
using CYMENEX.Drawing;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    #region PictureSelectionLayoutItemCollection
    public class PictureSelectionLayoutItemCollection : List<PictureSelectionLayoutItem> {
    }
    #endregion
}
