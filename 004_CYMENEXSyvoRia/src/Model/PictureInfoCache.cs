/*
 * Supplies a unique-items cache for PictureInfo whose default entry enables relative resize and
 * has an empty macro.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model
{

    public class PictureInfoCache : UniqueItemsCache<PictureInfo>
    {
        public PictureInfoCache(IDocumentModelUnitConverter converter)
            : base(converter)
        {
        }

        /// <summary>
        /// The cache's base class uses this item as its default entry.
        /// </summary>
        protected override PictureInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter)
        {
            PictureInfo picutreInfo = new PictureInfo();
            picutreInfo.PreferRelativeResize = true;
            picutreInfo.Macro = "";
            return picutreInfo;
        }
    }
}
