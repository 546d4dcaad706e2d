/*
 * Builds the header and footer layout for one printed page of a sheet. CalculateHeaderFooter
 * returns null early when all six header and footer strings are empty. Otherwise it gets the
 * bounds from the PageInfoCalculator, parses each string with one shared parser, and attaches a
 * picture box to every left, center or right part whose parser flag reports a picture. Picture
 * sizes and crops are converted from model units to layout units and multiplied by the scale
 * factor, which is kept only when the sheet's header/footer options scale with the document.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class HeaderFooterCalculator
{
	private readonly InternalSheetBase sheet;
	private readonly SubstituteFontBuilder substituteFontBuilder;
	private readonly float scaleFactor;

	public HeaderFooterCalculator(InternalSheetBase sheet, float scaleFactor, SubstituteFontBuilder substituteFontBuilder)
	{
		this.sheet = sheet;
		this.scaleFactor = (sheet.Properties.HeaderFooter.ScaleWithDoc) ? scaleFactor : 1.0f;
		this.substituteFontBuilder = substituteFontBuilder;
	}


	#region Properties

	DocumentModel DocumentModel { get { return sheet.Workbook; } }

	#endregion

	public HeaderFooterLayout CalculateHeaderFooter(PageInfoCalculator calculator, PageInfo pageInfo)
	{
		Model.HeaderFooterOptions options = sheet.Properties.HeaderFooter;
		if (!ShouldCalculateHeaderFooter(options))
			return null;
		Rectangle bounds = calculator.CalculateHeaderFooterBounds(pageInfo, options.AlignWithMargins);
		return CalculateHeaderFooterCore(options, bounds);
	}

	private bool ShouldCalculateHeaderFooter(Model.HeaderFooterOptions headerFooter)
	{
		return !(string.IsNullOrEmpty(headerFooter.FirstHeader) && string.IsNullOrEmpty(headerFooter.EvenHeader)
			&& string.IsNullOrEmpty(headerFooter.OddHeader) && string.IsNullOrEmpty(headerFooter.FirstFooter)
			&& string.IsNullOrEmpty(headerFooter.EvenFooter) && string.IsNullOrEmpty(headerFooter.OddFooter));
	}

	private HeaderFooterLayout CalculateHeaderFooterCore(Model.HeaderFooterOptions options, Rectangle bounds)
	{
		// One tag provider and one parser serve all six strings, and the result is null only when
		// every parsed item is null or empty.
		IHeaderFooterFormatTagProvider formatTagProvider = new HeaderFooterFormatTagProvider(sheet);
		HeaderFooterParser parser = new HeaderFooterParser(DocumentModel, formatTagProvider, substituteFontBuilder);
		HFPictureCollection pictures = options.Pictures;
		HeaderFooterLayoutItem firstHeader = CalculateHeaderFooterLayoutItem(options.FirstHeader, parser, HeaderFooterLayoutItemType.FirstHeader, pictures);
		HeaderFooterLayoutItem firstFooter = CalculateHeaderFooterLayoutItem(options.FirstFooter, parser, HeaderFooterLayoutItemType.FirstFooter, pictures);
		HeaderFooterLayoutItem evenHeader = CalculateHeaderFooterLayoutItem(options.EvenHeader, parser, HeaderFooterLayoutItemType.EvenHeader, pictures);
		HeaderFooterLayoutItem evenFooter = CalculateHeaderFooterLayoutItem(options.EvenFooter, parser, HeaderFooterLayoutItemType.EvenFooter, pictures);
		HeaderFooterLayoutItem oddHeader = CalculateHeaderFooterLayoutItem(options.OddHeader, parser, HeaderFooterLayoutItemType.OddHeader, pictures);
		HeaderFooterLayoutItem oddFooter = CalculateHeaderFooterLayoutItem(options.OddFooter, parser, HeaderFooterLayoutItemType.OddFooter, pictures);
		if (firstHeader == null && firstFooter == null && evenHeader == null && evenFooter == null && oddHeader == null && oddFooter == null)
			return null;
		else
			return new HeaderFooterLayout(bounds, options, firstHeader, firstFooter, evenHeader, evenFooter, oddHeader, oddFooter);
	}

	private HeaderFooterLayoutItem CalculateHeaderFooterLayoutItem(string content, HeaderFooterParser parser, HeaderFooterLayoutItemType type, HFPictureCollection pictures)
	{
		// The parser's picture flags are read straight after this Parse call and before the next
		// string is parsed with the same parser.
		HeaderFooterLayoutItem result = parser.Parse(content);
		if (result == null)
			return null;
		if (parser.LeftPartHasPicture)
			CalculateHeaderFooterPictureBox(result.Left, type, pictures);
		if (parser.CenterPartHasPicture)
			CalculateHeaderFooterPictureBox(result.Center, type, pictures);
		if (parser.RightPartHasPicture)
			CalculateHeaderFooterPictureBox(result.Right, type, pictures);
		// Emptiness is checked only after the picture boxes are attached, and an empty item
		// becomes null.
		return result.IsEmpty ? null : result;
	}

	private void CalculateHeaderFooterPictureBox(HeaderFooterLayoutItemPart item, HeaderFooterLayoutItemType type, HFPictureCollection pictures)
	{
		HeaderFooterType hfType = GetHeaderFooterType(type, item.Section);
		HFPicture picture = pictures[hfType];
		// When no picture is stored for the combined type, PictureBox stays unset.
		if (picture != null)
		{
			// The displayed size uses only the sheet scale factor, while the crop offsets in
			// ApplyCrop also use the picture's own width and height scale factors.
			float width = ConvertModelUnitsToLayoutUnits(picture.Width) * scaleFactor;
			float height = ConvertModelUnitsToLayoutUnits(picture.Height) * scaleFactor;
			SizeF imageSize = new SizeF(width, height);
			RectangleF unversalBounds = CalculateImageBounds(picture, imageSize);
			item.PictureBox = new HeaderFooterPictureBox(imageSize, unversalBounds, picture);
		}
	}

	private HeaderFooterType GetHeaderFooterType(HeaderFooterLayoutItemType type, HeaderFooterSection section)
	{
		// The cast binds to the item type, and the section value times six is then added: an item
		// type value of 2 in a section value of 1 gives 2 + 6 = 8.
		return (HeaderFooterType)(int)type + ((int)section * 6);
	}

	private RectangleF CalculateImageBounds(HFPicture picture, SizeF imageSize)
	{
		return ApplyCrop(picture, new RectangleF(PointF.Empty, imageSize));
	}

	/// <summary>
	/// Crops grow the bounds outward rather than shrinking them. Left and top crops move the origin
	/// into negative values and add the same amount to the size, right and bottom crops only add to
	/// the size, and zero crops are skipped. Example: a size of 100 by 50 with a left crop that
	/// converts and scales to 10 gives X = -10 and a width of 110.
	/// </summary>
	private RectangleF ApplyCrop(HFPicture picture, RectangleF imageBounds)
	{
		float widthScaleFactor = picture.WidthScaleFactor * scaleFactor;
		float heightScaleFactor = picture.HeightScaleFactor * scaleFactor;
		if (picture.CropLeft != 0)
		{
			float newBoundsWidth = ConvertModelUnitsToLayoutUnits(picture.CropLeft) * widthScaleFactor;
			imageBounds.X -= newBoundsWidth;
			imageBounds.Width += newBoundsWidth;
		}
		if (picture.CropRight != 0)
			imageBounds.Width += ConvertModelUnitsToLayoutUnits(picture.CropRight) * widthScaleFactor;
		if (picture.CropTop != 0)
		{
			float newBoundsHeight = ConvertModelUnitsToLayoutUnits(picture.CropTop) * heightScaleFactor;
			imageBounds.Y -= newBoundsHeight;
			imageBounds.Height += newBoundsHeight;
		}
		if (picture.CropBottom != 0)
			imageBounds.Height += ConvertModelUnitsToLayoutUnits(picture.CropBottom) * heightScaleFactor;
		return imageBounds;
	}

	private float ConvertModelUnitsToLayoutUnits(float valueInModelUnits)
	{
		return DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(valueInModelUnits);
	}
}
