/*
 * Keeps unique ModelShapeInfo items for shapes; the default item is a non-text-box shape whose
 * text is locked.
 */
using CYMENEX.Drawing;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
    public class ModelShapeInfoCache : UniqueItemsCache<ModelShapeInfo> {
        public ModelShapeInfoCache(IDocumentModelUnitConverter converter) : base(converter) {
        }
        protected override ModelShapeInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
            ModelShapeInfo result = new ModelShapeInfo();
            result.TextBoxMode = false;
            result.LocksText = true;
            return result;
        }
    }
}
