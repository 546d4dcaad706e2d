/*
 * Handles the between child of a paragraph's borders element, using the base border destination's
 * constructor unchanged and differing from its siblings only in where the border is stored.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml
{
    #region ParagraphBetweenBorderDestination
    public class ParagraphBetweenBorderDestination : ParagraphBorderDestination
    {
        public ParagraphBetweenBorderDestination(WordProcessingMLBaseImporter importer, IParagraphProperties paragraphProperties)
            : base(importer, paragraphProperties)
        {
        }

        protected override void AssignBorder(IParagraphProperties paragraphProperties, IBorderInfo border)
        {
            // The assignment replaces the empty BorderInfo that ParagraphBordersDestination put in
            // BetweenBorder.
            paragraphProperties.BetweenBorder = border;
        }
    }
    #endregion
}
