/*
 * Mutable bag of inputs for a header print calculation: the scheduler control, page area, view
 * part, the two header text lines, the time interval, the layout and font scaling options. Each
 * property only stores and returns its field, with no checks. Until a caller sets them, the values
 * are the fields' type defaults, such as null strings, an empty rectangle, 0 and false.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Printing.Native {
	public class HeaderPrintInfoCalculatorParameters {
		private SchedulerControl control;
		private Rectangle pageBounds;
		private ViewPart viewPart;
		private string firstLineText;
		private string secondLineText;
		private TimeInterval interval; 
		private PageLayout layout;
		/// <summary>
		/// Factor applied to the second line's text size; its default is 0, so callers are expected
		/// to set it.
		/// </summary>
		private float secondLineTextSizeMultiplier;
		private bool autoScaleHeadingsFont;
		public SchedulerControl Control { get { return control; } set { control = value; } }
		public Rectangle PageBounds { get { return pageBounds; } set { pageBounds = value; } }
		public ViewPart ViewPart { get { return viewPart; } set { viewPart = value; } }
		public string FirstLineText { get { return firstLineText; } set { firstLineText = value; } }
		public string SecondLineText { get { return secondLineText; } set { secondLineText = value; } }
		public TimeInterval Interval { get { return interval; } set { interval = value; } }
		public PageLayout Layout { get { return layout; } set { layout = value; } }
		public float SecondLineTextSizeMultiplier { get { return secondLineTextSizeMultiplier; } set { secondLineTextSizeMultiplier = value; } }
		public bool AutoScaleHeadingsFont { get { return autoScaleHeadingsFont; } set { autoScaleHeadingsFont = value; } }
	}
}
