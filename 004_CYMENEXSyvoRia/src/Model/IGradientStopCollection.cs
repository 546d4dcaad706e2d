/*
 * Gradient stops addressed by info index. GetInfo takes a GradientStopInfoCache to read a stop,
 * and clones come plain, between document caches, or between document models.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IGradientStopCollection (interface)
	public interface IGradientStopCollection {
		int GetInfoIndex(int index);
		int Count { get; }
		GradientStopInfo GetInfo(GradientStopInfoCache cache, int index);
		IGradientStopCollection Clone();
		IGradientStopCollection Clone(DocumentCache targetCache, DocumentCache sourceCache);
		IGradientStopCollection Clone(DocumentModel targetModel, DocumentModel sourceModel);
		bool EqualsByColor(object obj, DocumentModel documentModel);
	}
	#endregion
}
