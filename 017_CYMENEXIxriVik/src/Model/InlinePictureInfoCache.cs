/*
 * Keeps unique InlinePictureInfo values for a document, and its default item is a picture 15 twips
 * square, converted to model units.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.ImageFormats;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Model
{
	#region InlinePictureInfoCache
	public class InlinePictureInfoCache : UniqueItemsCache<InlinePictureInfo>
	{
		public InlinePictureInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter)
		{
		}
		protected override InlinePictureInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter)
		{
			InlinePictureInfo info = new InlinePictureInfo();
			// The same value is used for both sides so the default item is square.
			int defaultSize = unitConverter.TwipsToModelUnits(15); 
			info.ActualSize = new Size(defaultSize, defaultSize);
			return info;
		}
	}
	#endregion
}
