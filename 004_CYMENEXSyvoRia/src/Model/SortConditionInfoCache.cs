/*
 * Supplies the default entry for a cache of unique sort condition infos.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model
{
    public class SortConditionInfoCache : UniqueItemsCache<SortConditionInfo>
    {
        public const int DefaultDifferentialFormatIndex = -1;

        public SortConditionInfoCache(IDocumentModelUnitConverter unitConverter)
            : base(unitConverter)
        {
        }
        /// <summary>
        /// The default sorts by value in ascending order with no icon set; IconId and
        /// DifferentialFormatIndex both take the -1 constant.
        /// </summary>
        protected override SortConditionInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter)
        {
            SortConditionInfo result = new SortConditionInfo();
            result.SortBy = SortBy.Value;
            result.IconSet = IconSetType.None;
            result.Descending = false;
            result.IconId = DefaultDifferentialFormatIndex;
            result.DifferentialFormatIndex = DefaultDifferentialFormatIndex;
            return result;
        }
    }
}
