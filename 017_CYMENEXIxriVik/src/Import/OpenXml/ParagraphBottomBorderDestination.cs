/*
 * Handles the bottom child of a paragraph's borders element, using the base border destination's
 * constructor and differing only in the property that receives the border.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml
{
    #region ParagraphBottomBorderDestination
    public class ParagraphBottomBorderDestination : ParagraphBorderDestination
    {
        public ParagraphBottomBorderDestination(WordProcessingMLBaseImporter importer, IParagraphProperties paragraphProperties)
            : base(importer, paragraphProperties)
        {
        }

        protected override void AssignBorder(IParagraphProperties paragraphProperties, IBorderInfo border)
        {
            // Replaces the empty BorderInfo that ParagraphBordersDestination put in BottomBorder.
            paragraphProperties.BottomBorder = border;
        }
    }
    #endregion

}
