/*
 * Internal list level combining character, shading and paragraph properties with a font cache
 * index.
 */
namespace CYMENEX.IxriVik.Model {
	internal interface IInternalListLevel : IListLevel, ICharacterProperties, IShadingProperties, IParagraphProperties {
		int FontCacheIndex { get; }
	}
}
