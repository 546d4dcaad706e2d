/*
 * Tracks a picture's width and height while the dialog edits them, and reports each as a
 * percentage of a base size. The base is the cropped original size when relative resize is on, and
 * otherwise the size the picture had when the dialog opened. ActualizeOriginalValues recomputes
 * the base whenever that flag changes. With the aspect ratio locked, changing one dimension moves
 * the other to the same percentage of its own base.
 */
namespace CYMENEX.SyvoRia.Forms {
	public class PictureMeasurementsCalculator {
		readonly float originalHeight;
		readonly float originalWidth;
		float actualOriginalHeigth;
		float actualOriginalWidth;
		readonly float heightAtStart;
		readonly float widthAtStart;
		float currentHeight;
		float currentWidth;
		readonly float cropLeft;
		readonly float cropRight;
		readonly float cropTop;
		readonly float cropBottom;
		bool lockAspectRatio;
		bool relativeResize;
		public PictureMeasurementsCalculator(IFormatPictureViewInfo info) {
			originalHeight = info.OriginalHeight;
			originalWidth = info.OriginalWidth;
			heightAtStart = info.Height;
			widthAtStart = info.Width;
			currentHeight = info.Height;
			currentWidth = info.Width;
			cropLeft = info.CropLeft;
			cropRight = info.CropRight;
			cropTop = info.CropTop;
			cropBottom = info.CropBottom;
			lockAspectRatio = info.LockAspectRatio;
			relativeResize = info.RelativeResize;
			ActualizeOriginalValues();
		}
		float OriginalHeightCropped { get { return originalHeight - cropTop - cropBottom; } }
		float OriginalWidthCropped { get { return originalWidth - cropLeft - cropRight; } }
		/// <summary>
		/// Percentage = 100 * current / base, so a 150 height on a 200 base gives 75. A zero base
		/// yields Infinity or NaN from float division.
		/// </summary>
		public float HeightInPercents { get { return CalculatePercentage(currentHeight, actualOriginalHeigth); } }
		public float WidthInPercents { get { return CalculatePercentage(currentWidth, actualOriginalWidth); } }
		public float Height {
			get { return currentHeight; }
			set {
				currentHeight = value;
				// Width becomes the same percentage of its own base: height 100 on a base of 200
				// is 50 percent, so a width base of 300 gives 150.
				if (lockAspectRatio)
					currentWidth = CalculateSize(actualOriginalWidth, HeightInPercents);
			}
		}
		public float Width {
			get { return currentWidth; }
			set {
				currentWidth = value;
				if (lockAspectRatio)
					currentHeight = CalculateSize(actualOriginalHeigth, WidthInPercents);
			}
		}
		public bool LockAspectRatio {
			get { return lockAspectRatio; }
			set {
				lockAspectRatio = value;
			}	
		}
		public bool RelativeResize {
			get { return relativeResize; }
			set {
				relativeResize = value;
				ActualizeOriginalValues();
			}
		}
		/// <summary>
		/// Adds the percentage difference instead of assigning. At 75 percent of a 200 base, asking
		/// for 100 adds 200 * 25 / 100 = 50, giving 200. Width moves by its own difference, so both
		/// end at the requested percentage.
		/// </summary>
		public void SetHeightInPercents(int newValue) {
			currentHeight += CalculateSize(actualOriginalHeigth, newValue - HeightInPercents);
			if (lockAspectRatio)
				currentWidth += CalculateSize(actualOriginalWidth, newValue - WidthInPercents);
		}
		public void SetWidthInPercents(int newValue) {
			currentWidth += CalculateSize(actualOriginalWidth, newValue - WidthInPercents);
			if (lockAspectRatio)
				currentHeight += CalculateSize(actualOriginalHeigth, newValue - HeightInPercents);
		}
		float CalculateSize(float originalValue, float percentDifference) {
			return originalValue * percentDifference / 100;
		}
		float CalculatePercentage(float currentValue, float originalValue) {
			return 100 * currentValue / originalValue;
		}
		/// <summary>
		/// Sets the cropped original size whatever the base is, so with relative resize off the
		/// percentages may differ from 100.
		/// </summary>
		public void Reset() {
			currentHeight = OriginalHeightCropped;
			currentWidth = OriginalWidthCropped;
		}
		void ActualizeOriginalValues() {
			if (relativeResize) {
				actualOriginalHeigth = OriginalHeightCropped;
				actualOriginalWidth = OriginalWidthCropped;
			}
			else {
				actualOriginalHeigth = heightAtStart;
				actualOriginalWidth = widthAtStart;
			}
		}
	}
}
